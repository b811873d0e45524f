/*
 * Holds a screen length as a whole number with a ScreenUnits unit, and turns it into and back from
 * a small XML element whose Value and ScreenUnit children carry the number and the unit's name.
 */
using System;
using System.Xml;

namespace GalsaDex.Framework.Common.Types
{
	/// <summary>
	/// A length on screen, in pixels or as a percentage.
	/// </summary>
	public class ScreenMeasurement
	{
		/// <summary>
		/// A measurement made with no arguments is 0 pixels.
		/// </summary>
		private int _value = 0;
		private ScreenUnits _unit = ScreenUnits.Pixels;

		public ScreenMeasurement()
		{
		}

		public ScreenMeasurement( int value , ScreenUnits unit )
		{
			_value = value;
			_unit = unit;
		}

		public int Value
		{
			get
			{ 
				return _value; 
			}
			set
			{
				_value = value;
			}
		}

		public ScreenUnits Unit
		{
			get
			{ 
				return _unit;
			}
			set
			{
				_unit = value;
			}
		}

		/// <summary>
		/// Writes Value before ScreenUnit inside a ScreenMeasurement element, the layout
		/// Deserialize reads back.
		/// </summary>
		public void Serialize( XmlTextWriter writer )
		{
			writer.WriteStartElement( "ScreenMeasurement" );
			writer.WriteStartElement("Value");
			writer.WriteString(this.Value.ToString());
			writer.WriteEndElement();
			writer.WriteStartElement("ScreenUnit");
			writer.WriteString(this.Unit.ToString());
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		public void Deserialize( string xml )
		{
			XmlDocument xdoc = new XmlDocument(); 
			xdoc.LoadXml(xml);

			// Only direct children of the root are read, and the root's name is not checked. When
			// a child is absent, the matching property keeps its current value.
			XmlElement xvalue = (XmlElement)xdoc.DocumentElement.SelectSingleNode("Value");
			if(xvalue!=null)
			{
				// Throws on text that is not an integer.
				Value = int.Parse(xvalue.InnerXml);
			}

			XmlElement xunit = (XmlElement)xdoc.DocumentElement.SelectSingleNode("ScreenUnit");
			if(xunit!=null)
			{
				// Throws on a name that is not a ScreenUnits member; the match is case-sensitive,
				// as Serialize writes the name with ToString.
				Unit = (ScreenUnits)Enum.Parse( typeof(ScreenUnits),xunit.InnerXml);
			}
		}
	}
}
