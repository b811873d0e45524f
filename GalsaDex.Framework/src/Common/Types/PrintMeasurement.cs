/*
 * Holds a print length as a float plus a PrintUnits unit, defaulting to 0 inches, and moves it to
 * and from XML. Serialize writes a PrintMeasurement element with Value and PrintUnit children,
 * which Deserialize reads back from an XML string; a static helper converts any instance to
 * inches.
 */
using System;
using System.Xml;

namespace GalsaDex.Framework.Common.Types
{
	public class PrintMeasurement
	{
		private float _value = 0;
		private PrintUnits _unit = PrintUnits.Inches;

		public PrintMeasurement()
		{
		}

		public PrintMeasurement( float value , PrintUnits unit )
		{
			_value = value;
			_unit = unit;
		}

		public float Value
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

		public PrintUnits Unit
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

		public void Serialize( XmlTextWriter writer )
		{
			// Only elements are written, so the caller opens and closes the document around this
			// call.
			writer.WriteStartElement( "PrintMeasurement" );
			writer.WriteStartElement("Value");
			writer.WriteString(this.Value.ToString());
			writer.WriteEndElement();
			writer.WriteStartElement("PrintUnit");
			writer.WriteString(this.Unit.ToString());
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		public void Deserialize( string xml )
		{
			XmlDocument xdoc = new XmlDocument(); 
			xdoc.LoadXml(xml);

			XmlElement xvalue = (XmlElement)xdoc.DocumentElement.SelectSingleNode("Value");
			// A missing child leaves the current value unchanged, so partial XML updates only what
			// it contains.
			if(xvalue!=null)
			{
				Value = float.Parse(xvalue.InnerXml);
			}
			XmlElement xunit = (XmlElement)xdoc.DocumentElement.SelectSingleNode("PrintUnit");
			if(xunit!=null)
			{
				// Enum.Parse expects a name as written by Unit.ToString, such as Metres, and
				// throws on an unknown one.
				Unit = (PrintUnits )Enum.Parse( typeof(PrintUnits),xunit.InnerXml);
			}
		}

		public static float ConvertPrintMeasuementToInches(PrintMeasurement printMeasuement)
		{
			// A unit with no case below returns 0; for example 2 Feet gives 24 and 0.5 Metres
			// about 19.685.
			float val = 0;
			switch( printMeasuement.Unit )
			{
				case PrintUnits.Feet:
				{
					val = (printMeasuement.Value * 12);
					break;
				}
				case PrintUnits.Inches:
				{
					val = printMeasuement.Value;
					break;
				}
				case PrintUnits.Metres:
				{
					val = (printMeasuement.Value * 39.37008f);
					break;
				}
				case PrintUnits.Centimetres:
				{
					val = printMeasuement.Value * 0.39370078f;
					break;
				}
				case PrintUnits.Millimetres:
				{
					val = printMeasuement.Value * 0.03937008f;
					break;
				}
			}
			return val;
		}
	}
}
