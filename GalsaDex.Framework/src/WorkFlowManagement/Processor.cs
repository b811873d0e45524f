/*
 * Abstract link between Operation and specific processors such as ImageProcessor; it adds only a
 * parameterless constructor, so all behaviour comes from Operation.
 */
using System;
using System.Xml.Serialization;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

using GalsaDex.Framework.Common;
using GalsaDex.Framework.Common.Types;

namespace GalsaDex.Framework.WorkFlowManagement
{
	/// <summary>
	/// Summary description for Processor.
	/// </summary>
	[Serializable()]
	public abstract class Processor : Operation
	{
		
		#region Public Declarations
		public Processor() : base() {}
		#endregion



	
	}
}
