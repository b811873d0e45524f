using GalsaDex.Framework.Imaging.ImageProcessing.Factories;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement;

namespace GalsaDex.Framework.Imaging.ImageProcessing
{
	/// <summary>
	/// Executes a series of connected nodes, links and image processing operations sequentially starting at the start node and traversing the workflow until there are no valid links.
	/// <para>Requires Windows 98, Windows 2000 or later, or Windows NT 4.0 or later.</para>
	/// </summary>
	public class ImageProcessingWorkFlow : WorkFlow, IImageProcessingWorkFlow, IWorkFlow
	{
		/// <summary>        
		/// Default Constructor for an ImageProcessingWorkFlow.
		/// </summary>
		/// <param name="variableStore">An instance of an object implementing the <see cref="IVariableCollection"/> interface which is used to specify the sequence.</param>
		public ImageProcessingWorkFlow(IVariableCollection variableStore) : base(variableStore)
		{
		}

		/// <summary>
		/// Load a workflow from an XML file at the specified file path.
		/// <para>The operations and link rules which make up this image processing workflow must be valid</para>
		/// <para>And be accessible in the current executing Assembly</para>
		/// </summary>
		/// <param name="filePath">The path to an XML file containing a serialized representation of an ImageProcessingWorkFlow.</param>
		public new void LoadXml(string filePath)
		{
			// The image-processing factories are supplied so type names in the XML resolve to
			// image operations and link rules.
			this.LoadXml(filePath, new ImageProcessingOperationFactory(), new ImageProcessingLinkRuleFactory());
		}

		/// <summary>
		/// Deserialize an XML string containing the serialized representation of an ImageProcessingWorkFlow into the ImageProcessingWorkFlow.
		/// <para>The operations and link rules which make up this image processing workflow must be valid</para>
		/// <para>And be accessible in the current executing Assembly</para>
		/// </summary>
		/// <param name="xml">An XML string containing the serialized representation of an ImageProcessingWorkFlow</param>
		public new void Deserialize(string xml)
		{
			// The same factories as LoadXml, so a string and a file deserialise the same way.
			this.Deserialize(xml, new ImageProcessingOperationFactory(), new ImageProcessingLinkRuleFactory());
		}
	}
}
