/*
 * Marks the start of a pipeline: Apply only announces "Pipeline Started" and reports full
 * progress, IsValid always returns true, and the other lifecycle and dispose methods do nothing.
 * Name, Description and CategoryPath are fixed strings.
 */
using System;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Common.Types;

namespace GalsaDex.Framework.WorkFlowManagement
{
	/// <summary>
	/// Summary description for StartOperation.
	/// </summary>
	[Serializable()]
	public class StartOperation : Operation,IWorkFlowProcessor,IStartOperation
	{
		public StartOperation() : base() {}


		public void Initialise()
		{
			
		}


		public bool IsValid()
		{
			return true;
		}
		
		public void PreProcessing()
		{

		}
		public void Apply()
		{
			MessageChanged("Pipeline Started");
			// 100 is a multiple of ten, so subscribers always receive this report.
			PercentageChanged(100);
		}

		public void PostProcessing()
		{
		}

		public void AddCustomVariables()
		{
		
		}

		#region IOperation Members
		
		public string Name
		{
			get{return "Start";}
		}
		public string Description
		{
			get{return "Used to mark the start of a pipeline";}
		}
		public string CategoryPath
		{
			get{return "Terminators";}
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
		}

		#endregion

	}
}
