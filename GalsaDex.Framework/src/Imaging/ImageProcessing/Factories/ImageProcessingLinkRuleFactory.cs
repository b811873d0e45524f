using System;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.Imaging.ImageProcessing.Factories
{
	/// <summary>
	/// The <see cref="ImageProcessingLinkRuleFactory"/> is responsible for creating link rules when importing from XML.
	/// </summary>
	public class ImageProcessingLinkRuleFactory : ILinkRuleFactory
	{
		/// <summary>
		/// Default constructor for <see cref="ImageProcessingLinkRuleFactory"/>
		/// </summary>
		public ImageProcessingLinkRuleFactory()
		{
		}

		/// <summary>
		/// This interface method will construct any supported image processing link rule and returns it as an <see cref="ILinkRule"/>.
		/// </summary>
		/// <param name="linkRuleType">The type name of the image processing link rule to construct.</param>
		/// <returns>An <see cref="ILinkRule"/> to the constructed image processing link rule.</returns>
		public ILinkRule Create(string linkRuleType)
		{
			Type linkRule;

			// The lookup ignores case and throws if the type cannot be found, rather than
			// returning null.
			linkRule = Type.GetType(linkRuleType, true, true);

			return this.Create(linkRule);
		}

		/// <summary>
		/// This interface method will construct any supported image processing link rule and returns it as an <see cref="ILinkRule"/>.
		/// </summary>
		/// <param name="linkRuleType">The <see cref="Type"/> of the image processing link rule to construct.</param>
		/// <returns>An <see cref="ILinkRule"/> to the constructed image processing link rule.</returns>
		public ILinkRule Create(Type linkRuleType)
		{
			// The type must have a public parameterless constructor and implement ILinkRule,
			// otherwise this throws.
			return (ILinkRule)Activator.CreateInstance(linkRuleType);
		}
	}
}
