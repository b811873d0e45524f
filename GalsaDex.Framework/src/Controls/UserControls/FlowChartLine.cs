using System;
using System.Drawing;
using System.Xml;

using GalsaDex.Framework.Controls.Events;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Interfaces.Controls.Delegates;

namespace GalsaDex.Framework.Controls.UserControls
{
	/// <summary>
	/// A line from one item of a FlowChart to another. A line with no item at its end hangs
	/// DefaultLength from its item: the first answer of an analyzer down from the bottom, the
	/// second right from the right side, the third left from the left side.
	/// </summary>
	public class FlowChartLine : IFlowChartLine
	{
		public event FlowChartLineItemChangedEventHandler FlowChartLineFromItemChanged;
		public event FlowChartLineItemChangedEventHandler FlowChartLineToItemChanged;
		public event FlowChartLineEventHandler FlowChartLineMoved;
		public event FlowChartLineEventHandler DuplicateFlowChartItemLink;

		private static readonly int[] _startConnectors = { 3, 2, 1 };
		private static readonly Size[] _hangDirections = { new Size(0, 1), new Size(1, 0), new Size(-1, 0) };

		private IFlowChart _flowChart;
		private IFlowChartItem _fromItem;
		private IFlowChartItem _toItem;
		private Point _start;
		private Point _end;

		public FlowChartLine(string text, IFlowChartItem fromItem, IFlowChartItem toItem, IFlowChart flowChart)
			: this(text, fromItem, toItem, 30, flowChart, 0)
		{
		}

		public FlowChartLine(string text, IFlowChartItem fromItem, IFlowChartItem toItem, int length, IFlowChart flowChart)
			: this(text, fromItem, toItem, length, flowChart, 0)
		{
		}

		/// <param name="answerIndex">The index of the analyzer answer the line stands for.</param>
		public FlowChartLine(string text, IFlowChartItem fromItem, IFlowChartItem toItem, int length, IFlowChart flowChart, int answerIndex)
		{
			Text = text;
			_fromItem = fromItem;
			_toItem = toItem;
			DefaultLength = length;
			_flowChart = flowChart;
			IndexFromParent = answerIndex;
		}

		public Guid Uid { get; set; } = Guid.NewGuid();
		public object Tag { get; set; }
		public string Text { get; set; }
		/// <summary>
		/// While true the end is drawn at End, wherever the user drags it.
		/// </summary>
		public bool IsBeingMoved { get; set; }
		public bool Selected { get; set; }
		public bool Highlighted { get; set; }
		public bool FromItemLocked { get; set; }
		public bool ToItemLocked { get; set; }
		public int InternalIndex { get; set; }
		public int Index { get { return InternalIndex; } }
		public int DefaultLength { get; set; }
		public int IndexFromParent { get; set; }

		public Point Start
		{
			get { return _fromItem == null ? _start : _fromItem.Connectors[_startConnectors[IndexFromParent % 3]].Location; }
			set { _start = value; }
		}

		public Point End
		{
			get
			{
				if (IsBeingMoved)
					return _end;
				if (_toItem != null)
					return _toItem.Connectors.TopCentre.Location;
				Size direction = _hangDirections[IndexFromParent % 3];
				return Start + new Size(direction.Width * DefaultLength, direction.Height * DefaultLength);
			}
			set
			{
				_end = value;
				if (FlowChartLineMoved != null)
					FlowChartLineMoved(this, new FlowChartLineEventArgs(this));
			}
		}

		public IFlowChartItem FromItem
		{
			get { return _fromItem; }
			set
			{
				IFlowChartItem oldItem = _fromItem;
				if (oldItem != value)
				{
					_fromItem = value;
					if (FlowChartLineFromItemChanged != null)
						FlowChartLineFromItemChanged(this, new FlowChartLineItemChangedEventArgs(this, oldItem));
				}
			}
		}

		/// <summary>
		/// An item that another line of the chart already leads to from the same item is refused:
		/// the line keeps its end and raises DuplicateFlowChartItemLink.
		/// </summary>
		public IFlowChartItem ToItem
		{
			get { return _toItem; }
			set
			{
				IFlowChartItem oldItem = _toItem;
				if (oldItem == value)
					return;
				if (value != null && _flowChart != null)
				{
					foreach (IFlowChartLine line in _flowChart.Lines)
					{
						if (line != this && line.FromItem == _fromItem && line.ToItem == value)
						{
							if (DuplicateFlowChartItemLink != null)
								DuplicateFlowChartItemLink(this, new FlowChartLineEventArgs(this));
							return;
						}
					}
				}
				_toItem = value;
				if (FlowChartLineToItemChanged != null)
					FlowChartLineToItemChanged(this, new FlowChartLineItemChangedEventArgs(this, oldItem));
			}
		}

		public void Serialize(XmlTextWriter writer, IFlowChartTagSerializer itemTagSerializer)
		{
			writer.WriteStartElement("FlowChartLine");
			writer.WriteAttributeString("Uid", Uid.ToString());
			writer.WriteAttributeString("Text", Text);
			writer.WriteAttributeString("FromItem", _fromItem == null ? "" : _fromItem.Uid.ToString());
			writer.WriteAttributeString("ToItem", _toItem == null ? "" : _toItem.Uid.ToString());
			writer.WriteAttributeString("DefaultLength", DefaultLength.ToString());
			writer.WriteAttributeString("IndexFromParent", IndexFromParent.ToString());
			writer.WriteAttributeString("FromItemLocked", FromItemLocked.ToString());
			writer.WriteAttributeString("ToItemLocked", ToItemLocked.ToString());
			if (Tag != null)
				itemTagSerializer.Serialize(Tag, writer);
			writer.WriteEndElement();
		}
	}
}
