/*
 * Pairs a flow chart with the image-processing workflow it draws, and reads and writes both to one
 * XML file. The constructor forwards the message and progress events of every workflow item,
 * including items added later, through the pipeline's own events. When the chart is written, the
 * pipeline serves as the tag serializer, so each chart item's tag becomes a reference by Uid to
 * its workflow item. Load must therefore rebuild the workflow before the chart, because those
 * references are resolved against WorkFlow.Items. SerializeSelectedItems and AddPipelineFragment
 * copy a selection as a fragment, give the pasted operations new Uids and link them as the copied
 * lines do.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;
using GalsaDex.Framework.Controls.UserControls;
using GalsaDex.Framework.Imaging.ImageProcessing;
using GalsaDex.Framework.Imaging.ImageProcessing.Factories;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Common.Delegates;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Applications.ImageGenius.Interfaces;

namespace GalsaDex.Applications.ImageGenius
{
	/// <summary>
	/// An .igpf file is a Pipeline element (Name, Description) holding a FlowChart element with the
	/// chart's items and lines, and the workflow's own XML. Each chart item's Tag element names the
	/// Uid of the workflow item it draws.
	/// </summary>
	public class Pipeline : IPipeline, IFlowChartTagSerializer
	{
		/// <summary>
		/// Backing field for HasUnsavedChanges, whose setter raises PipelineChanged on every
		/// assignment, even when the value does not change.
		/// </summary>
		private bool _hasUnsavedChanges;

		public event InformationMessageChangedHandler WorkFlowItemInformationMessageChanged;
		public event PercentProcessedChangedHandler WorkFlowItemPercentProcessedChanged;
		public event EventHandler PipelineChanged;

		/// <summary>
		/// FilePath starts empty and is set only by Load or by a caller.
		/// </summary>
		public Pipeline(string name, string description, IFlowChart flowChart, IWorkFlow workFlow)
		{
			Name = name;
			Description = description;
			FlowChart = flowChart;
			WorkFlow = workFlow;
			FilePath = "";
			// Items already in the workflow are hooked here, and items added later are hooked by
			// the WorkFlowItemAdded handler below.
			foreach (IWorkFlowItem item in workFlow.Items)
				AddItemEvents(item);
			// The handler is anonymous, so it cannot be unsubscribed from the workflow later.
			workFlow.WorkFlowItemAdded += delegate(object sender, IWorkFlowItemAddedArgs e) { AddItemEvents(e.Item); };
		}

		public string Name { get; set; }
		public string Description { get; set; }
		public string FilePath { get; set; }
		public IFlowChart FlowChart { get; private set; }
		public IWorkFlow WorkFlow { get; private set; }

		public bool HasUnsavedChanges
		{
			get { return _hasUnsavedChanges; }
			set
			{
				_hasUnsavedChanges = value;
				if (PipelineChanged != null)
					PipelineChanged(this, EventArgs.Empty);
			}
		}

		private void AddItemEvents(IWorkFlowItem item)
		{
			// The sender passed on is the workflow item that raised the event, not the pipeline.
			item.InformationMessageChanged += delegate(object sender, IInformationMessageChangedArgs e)
			{
				if (WorkFlowItemInformationMessageChanged != null)
					WorkFlowItemInformationMessageChanged(sender, e);
			};
			item.PercentProcessedChanged += delegate(object sender, IPercentProcessedChangedArgs e)
			{
				if (WorkFlowItemPercentProcessedChanged != null)
					WorkFlowItemPercentProcessedChanged(sender, e);
			};
		}

		#region Files

		public void Save(string filePath)
		{
			XmlTextWriter writer = new XmlTextWriter(filePath, System.Text.Encoding.UTF8);
			writer.Formatting = Formatting.Indented;
			writer.WriteStartElement("Pipeline");
			writer.WriteAttributeString("Name", Name);
			writer.WriteAttributeString("Description", Description);
			// Items and lines are copied into lists because WriteFlowChart takes IList, which
			// SerializeSelectedItems fills with a selection instead.
			List<IFlowChartItem> items = new List<IFlowChartItem>();
			foreach (IFlowChartItem item in FlowChart.Items)
				items.Add(item);
			List<IFlowChartLine> lines = new List<IFlowChartLine>();
			foreach (IFlowChartLine line in FlowChart.Lines)
				lines.Add(line);
			WriteFlowChart(writer, items, lines);
			// The workflow's XML is written after FlowChart, inside Pipeline, and Load finds it
			// there with SelectSingleNode("WorkFlow").
			WorkFlow.Serialize(writer);
			writer.WriteEndElement();
			writer.Close();
		}

		private void WriteFlowChart(XmlTextWriter writer, IList<IFlowChartItem> items, IList<IFlowChartLine> lines)
		{
			writer.WriteStartElement("FlowChart");
			// Passing this as the tag serializer routes each item's Tag through Serialize below.
			foreach (IFlowChartItem item in items)
				item.Serialize(writer, this);
			foreach (IFlowChartLine line in lines)
				line.Serialize(writer, this);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Reads a pipeline written by Save; its workflow shares the variable store given.
		/// </summary>
		public static Pipeline Load(string filePath, IVariableCollection variableStore)
		{
			XmlDocument document = new XmlDocument();
			// With no resolver, external DTDs and entities named in the file are not fetched.
			document.XmlResolver = null;
			document.Load(filePath);
			XmlElement root = document.DocumentElement;
			// The workflow is built first because reading the chart resolves each Tag's Uid
			// against WorkFlow.Items.
			ImageProcessingWorkFlow workFlow = new ImageProcessingWorkFlow(variableStore);
			workFlow.Deserialize(root.SelectSingleNode("WorkFlow").OuterXml);
			Pipeline pipeline = new Pipeline(root.GetAttribute("Name"), root.GetAttribute("Description"), new FlowChart(), workFlow);
			// A null map selects load mode, which keeps the saved Uids and StartItem, and the
			// empty offset leaves positions unchanged.
			pipeline.ReadFlowChart((XmlElement)root.SelectSingleNode("FlowChart"), null, Point.Empty);
			pipeline.FilePath = filePath;
			return pipeline;
		}

		/// <summary>
		/// Adds the chart's items and lines; with a uid map the items get new Uids (and the map the
		/// old ones), are moved by the offset and selected.
		/// </summary>
		private void ReadFlowChart(XmlElement flowChart, Dictionary<Guid, IFlowChartItem> copies, Point offset)
		{
			// Maps each saved item Uid to the item created for it, so that lines, which name saved
			// Uids, can be reattached.
			Dictionary<Guid, IFlowChartItem> items = copies ?? new Dictionary<Guid, IFlowChartItem>();
			foreach (XmlElement element in flowChart.SelectNodes("FlowChartItem"))
			{
				// For example, a saved position of X=40, Y=80 with a 10x10 offset becomes 50,90.
				Point location = new Point(int.Parse(element.GetAttribute("X")) + offset.X, int.Parse(element.GetAttribute("Y")) + offset.Y);
				FlowChartItemType type = (FlowChartItemType)Enum.Parse(typeof(FlowChartItemType), element.GetAttribute("ItemType"));
				IFlowChartItem item = new FlowChartItem(element.GetAttribute("Text"), location, int.Parse(element.GetAttribute("Width")), int.Parse(element.GetAttribute("Height")), type);
				item.Disabled = bool.Parse(element.GetAttribute("Disabled"));
				XmlNode tag = element.SelectSingleNode("Tag");
				// An item saved without a Tag element ends up with no workflow item, because
				// Serialize writes a Tag only for IWorkFlowItem tags.
				if (tag != null)
					item.Tag = Deserialize(tag.OuterXml);
				// When loading, the item takes its saved identity. When pasting, the item keeps
				// the Uid it was constructed with and is selected, and AddPipelineFragment relies
				// on that selection to find the copies.
				if (copies == null)
				{
					item.Uid = new Guid(element.GetAttribute("Uid"));
					item.StartItem = bool.Parse(element.GetAttribute("StartItem"));
				}
				else
					item.Selected = true;
				// The map is keyed by the saved Uid in both modes, so pasted lines resolve to the
				// new items.
				items[new Guid(element.GetAttribute("Uid"))] = item;
				FlowChart.Items.Add(item);
			}
			foreach (XmlElement element in flowChart.SelectNodes("FlowChartLine"))
			{
				IFlowChartItem from = null, to = null;
				// A Uid that is not among the items read leaves that end null, so a line can end
				// up attached at one end or neither.
				items.TryGetValue(ParseUid(element.GetAttribute("FromItem")), out from);
				items.TryGetValue(ParseUid(element.GetAttribute("ToItem")), out to);
				IFlowChartLine line = new FlowChartLine(element.GetAttribute("Text"), from, to, int.Parse(element.GetAttribute("DefaultLength")), FlowChart, int.Parse(element.GetAttribute("IndexFromParent")));
				// Pasted lines keep the Uid they were constructed with, so they do not clash with
				// the lines they were copied from.
				if (copies == null)
					line.Uid = new Guid(element.GetAttribute("Uid"));
				line.FromItemLocked = bool.Parse(element.GetAttribute("FromItemLocked"));
				line.ToItemLocked = bool.Parse(element.GetAttribute("ToItemLocked"));
				FlowChart.Lines.Add(line);
			}
		}

		private static Guid ParseUid(string uid)
		{
			// An empty attribute, written for a line with no item at that end, becomes Guid.Empty,
			// because new Guid("") would throw a FormatException.
			return uid.Length == 0 ? Guid.Empty : new Guid(uid);
		}

		/// <summary>
		/// Reads only the root element's attributes.
		/// </summary>
		public static void ReadNameAndDescription(string filePath, out string name, out string description)
		{
			using (XmlTextReader reader = new XmlTextReader(filePath))
			{
				reader.XmlResolver = null;
				// MoveToContent skips the declaration, comments and whitespace to reach the root
				// element, so nothing past its start tag is read. A missing attribute comes back
				// as null.
				reader.MoveToContent();
				name = reader.GetAttribute("Name");
				description = reader.GetAttribute("Description");
			}
		}

		#endregion

		#region Tag serializer

		public void Serialize(object tag, XmlTextWriter writer)
		{
			// A tag that is not a workflow item writes nothing, so that chart item reloads with no
			// Tag.
			IWorkFlowItem item = tag as IWorkFlowItem;
			if (item != null)
			{
				writer.WriteStartElement("Tag");
				writer.WriteAttributeString("WorkFlowItem", item.Uid.ToString());
				writer.WriteEndElement();
			}
		}

		public object Deserialize(string xml)
		{
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			document.LoadXml(xml);
			// The lookup only works once the workflow's items exist, which is why Load and
			// AddPipelineFragment fill the workflow before reading the chart.
			return WorkFlow.Items.FindByUid(new Guid(document.DocumentElement.GetAttribute("WorkFlowItem")));
		}

		#endregion

		#region Fragments

		public string SerializeSelectedItems()
		{
			IList<IFlowChartItem> selected = FlowChart.SelectedItems;
			List<IFlowChartLine> lines = new List<IFlowChartLine>();
			// A line is kept only if both of its ends are selected. For example, with A and B
			// selected, A→B is copied but B→C is not.
			foreach (IFlowChartLine line in FlowChart.Lines)
				if (selected.Contains(line.FromItem) && selected.Contains(line.ToItem))
					lines.Add(line);
			StringWriter text = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(text);
			writer.WriteStartElement("PipelineFragment");
			WriteFlowChart(writer, selected, lines);
			writer.WriteStartElement("WorkFlowItems");
			// Chart items without a workflow-item tag are copied as chart items only.
			foreach (IFlowChartItem item in selected)
				if (item.Tag is IWorkFlowItem)
					((IWorkFlowItem)item.Tag).Serialize(writer, false);
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.Close();
			return text.ToString();
		}

		/// <summary>
		/// The copies' operations are new workflow items, linked as the lines copied link them.
		/// </summary>
		public void AddPipelineFragment(string xml)
		{
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			document.LoadXml(xml);
			// Deselecting everything first means that, after ReadFlowChart, only the pasted items
			// are selected, and the linking loop below depends on that.
			foreach (IFlowChartItem item in FlowChart.Items)
				item.Selected = false;
			bool firstItem;
			XmlElement flowChart = (XmlElement)document.DocumentElement.SelectSingleNode("FlowChart");
			foreach (XmlElement element in document.DocumentElement.SelectNodes("WorkFlowItems/WorkFlowItem"))
			{
				IWorkFlowItem copy = WorkFlow.DeserializeWorkFlowItem(element, new ImageProcessingOperationFactory(), out firstItem);
				// A new Uid keeps the copy distinct from the item it was copied from, which may
				// still be in the same workflow.
				copy.Uid = Guid.NewGuid();
				WorkFlow.Add(copy);
				// The fragment's Tag attributes are rewritten to the copy's Uid, so Deserialize
				// resolves them to the copy. For example, WorkFlowItem="X" becomes "Y".
				foreach (XmlElement tag in flowChart.SelectNodes("FlowChartItem/Tag[@WorkFlowItem='" + element.GetAttribute("Uid") + "']"))
					tag.SetAttribute("WorkFlowItem", copy.Uid.ToString());
			}
			// A non-null map selects paste mode, and the copies are offset by one grid cell right
			// and down so they do not cover the originals.
			ReadFlowChart(flowChart, new Dictionary<Guid, IFlowChartItem>(), new Point(FlowChart.GridSize.Width, FlowChart.GridSize.Height));
			// Only lines with both ends selected, which are now the pasted lines, are turned into
			// workflow links.
			foreach (IFlowChartLine line in FlowChart.Lines)
				if (line.FromItem != null && line.ToItem != null && line.FromItem.Selected && line.ToItem.Selected)
					WorkFlow.Link((IWorkFlowItem)line.FromItem.Tag, (IWorkFlowItem)line.ToItem.Tag);
			FlowChart.Refresh();
			// Setting this flag also raises PipelineChanged.
			HasUnsavedChanges = true;
		}

		#endregion
	}
}
