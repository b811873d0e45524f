using System;
using GalsaDex.Framework.Interfaces.Common.Delegates;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Applications.ImageGenius.Interfaces
{
	/// <summary>
	/// A workflow with the flow chart that draws it, saved together as an .igpf file.
	/// </summary>
	public interface IPipeline
	{
		event InformationMessageChangedHandler WorkFlowItemInformationMessageChanged;
		event PercentProcessedChangedHandler WorkFlowItemPercentProcessedChanged;
		event EventHandler PipelineChanged;

		string Name { get; set; }
		string Description { get; set; }
		string FilePath { get; set; }
		IFlowChart FlowChart { get; }
		IWorkFlow WorkFlow { get; }
		/// <summary>
		/// Setting it raises PipelineChanged.
		/// </summary>
		bool HasUnsavedChanges { get; set; }

		/// <summary>
		/// The selected flow chart items with their operations and the lines between them, as XML.
		/// </summary>
		string SerializeSelectedItems();
		/// <summary>
		/// Adds copies of the items in XML made by SerializeSelectedItems, selected and offset from
		/// the originals.
		/// </summary>
		void AddPipelineFragment(string xml);
	}
}
