/*
 * Shows Shape values as readable English labels and parses those labels back through the
 * TypeConverter model. ConvertTo gives each named shape its label, and ConvertFrom reverses the
 * mapping with a case-sensitive switch, so both lists must keep matching strings. Rectangle has no
 * case of its own in either direction. It is reached through the default branches, which also
 * catch every unknown value, so "Rectangle" round-trips and anything unmatched becomes Rectangle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Common.Globalization;

namespace GalsaDex.Framework.Imaging.Converters
{
	/// <summary>
	/// Summary description for ShapeConverter.
	/// </summary>
	public class ShapeConverter : EnumConverter
	{
		public ShapeConverter() : base(typeof(Shape))
		{

		}
		/// <summary>
		/// Overrides CanConvertTo
		/// </summary>
		/// <param name="context"></param>
		/// <param name="destinationType"></param>
		/// <returns></returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType==typeof(Shape))
			{
				return true;
			}
			return base.CanConvertTo (context, destinationType);
		}
		/// <summary>
		/// Override ConvertTo method
		/// </summary>
		/// <param name="context"></param>
		/// <param name="culture"></param>
		/// <param name="valueToConvert"></param>
		/// <param name="destinationType"></param>
		/// <returns></returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert, Type destinationType)
		{
			// Only a string target with a Shape value gets a custom label; every other target goes
			// to the base EnumConverter.
			if (destinationType==typeof(string)&& valueToConvert is Shape)
			{
				switch ((Shape)valueToConvert)
				{
					case Shape.Ellipse:
						return "Ellipse";
					case Shape.FivePointedStar :
						return "Five Pointed Star";
					case Shape.Hexagon :
						return "Hexagon";
					case Shape.Octagon :
						return "Octagon";
					case Shape.Pentagon :
						return "Pentagon";
					case Shape.RightAngledTriangle :
						return "Right-Angled Triangle";
					case Shape.Triangle :
						return "Triangle";
					// Shape.Rectangle and any unnamed numeric value both land here, so both
					// display as "Rectangle".
					default :
						return "Rectangle";
				}
			}
			return base.ConvertTo (context, culture, valueToConvert, destinationType);
		}

		/// <summary>
		/// Overrides the CanConvertFrom method
		/// </summary>
		/// <param name="context"></param>
		/// <param name="sourceType"></param>
		/// <returns></returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType==typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom (context, sourceType);
		}
		/// <summary>
		/// Overrides the ConvertFrom method
		/// </summary>
		/// <param name="context"></param>
		/// <param name="culture"></param>
		/// <param name="valueToConvert"></param>
		/// <returns></returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert)
		{
			
			if (valueToConvert is string)
			{
				// A C# switch on a string compares ordinally, so "triangle", or "Right Angled
				// Triangle" without the hyphen, falls to the default and becomes Rectangle.
				switch (valueToConvert.ToString())
				{
					case "Ellipse" :
						return Shape.Ellipse;
					case "Five Pointed Star" :
						return Shape.FivePointedStar;
					case "Hexagon" :
						return Shape.Hexagon ;
					case "Octagon" :
						return Shape.Octagon;
					case "Pentagon" :
						return Shape.Pentagon;
					case "Right-Angled Triangle" : 
						return Shape.RightAngledTriangle;
					case "Triangle" :
						return Shape.Triangle;
					default :
						return Shape.Rectangle;
				}
			}
			// Non-string input, including null, skips the base converter and always yields
			// Rectangle.
			return Shape.Rectangle;
		}
	}
}
