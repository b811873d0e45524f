using System;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.Imaging.ImageProcessing.Factories
{
	/// <summary>
	/// The <see cref="ImageProcessingOperationFactory"/> is responsible for creating operations when importing from XML.
	/// </summary>
	public class ImageProcessingOperationFactory : IOperationFactory
	{
		/// <summary>
		/// Constructs the operation of the named type, throwing if the type cannot be found.
		/// </summary>
		/// <param name="operationType">The assembly qualified type name of the operation to construct.</param>
		public IOperation Create(string operationType)
		{
			return this.Create(Type.GetType(operationType, true, true));
		}

		/// <summary>
		/// Constructs the operation through its public parameterless constructor.
		/// </summary>
		/// <param name="operationType">The <see cref="Type"/> of the operation to construct.</param>
		public IOperation Create(Type operationType)
		{
			return (IOperation)Activator.CreateInstance(operationType);
		}
	}
}
