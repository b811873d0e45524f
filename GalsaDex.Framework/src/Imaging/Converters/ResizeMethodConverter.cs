using System;
using System.ComponentModel;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Imaging.Processors;

namespace GalsaDex.Framework.Imaging.Converters
{
	/// <summary>
	/// Converts a ResizeMethod enumeration to display friendly strings.
	/// </summary>
	public class ResizeMethodConverter : EnumConverter
	{
		private GlobalizationUtils _gu = new GlobalizationUtils();

		/// <summary>
		/// Default constructor for ResizeMethod converter.
		/// </summary>
		public ResizeMethodConverter() : base(typeof(ResizeMethod))
		{
		}

		/// <summary>
		/// Overrides base CanConvertTo and will indicate that this converter supports converting an <see cref="ResizeMethod"/> to a string.
		/// </summary>
		/// <param name="context">Supplies the context information.</param>
		/// <param name="destinationType">Indicates whether this is a target type that can receive <see cref="ResizeMethod"/>.</param>
		/// <returns>True if the conversion can be done, false otherwise.</returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// This also reports true for ResizeMethod as a target type, besides the string
			// conversion.
			if(destinationType == typeof(ResizeMethod))
			{
				return true;
			}
		
			return base.CanConvertTo (context, destinationType);
		}

		/// <summary>
		/// Overrides base ConvertTo and will convert an <see cref="ResizeMethod"/> to a string.
		/// </summary>
		/// <param name="context">Supplies the context information.</param>
		/// <param name="culture">The culture to represent the size in.</param>
		/// <param name="valueToConvert">The value to convert.</param>
		/// <param name="destinationType">The target type to convert the value to.</param>
		/// <returns>The converted value as an object.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object valueToConvert, Type destinationType)
		{
			if(destinationType == typeof(string) && valueToConvert is ResizeMethod)
			{
				ResizeMethod resizeMethod = (ResizeMethod)valueToConvert;
		
				switch(resizeMethod)
				{
					case ResizeMethod.HighQualityBicubic:
						return _gu.GetText("High Quality Bicubic");					
					case ResizeMethod.HighQualityBilinear:
						return _gu.GetText("High Quality Bilinear");					
					case ResizeMethod.NearestNeighbour:
						return _gu.GetText("Nearest Neighbour");					
					case ResizeMethod.NormalBicubic:
						return _gu.GetText("Normal Bicubic");				
					case ResizeMethod.Lanczos:
						return _gu.GetText("Lanczos");				
					case ResizeMethod.Mitchell:
						return _gu.GetText("Mitchell");				
					case ResizeMethod.Hermite:
						return _gu.GetText("Hermite");				
					// NormalBilinear has no case of its own and falls through to this default, as
					// does any undefined value.
					default:
						//if we get here things havn't gone to plan so just
						//just return the normal bilinear as it is the fastest
						return _gu.GetText("Normal Bilinear");				
				}
			}
			return base.ConvertTo (context, culture, valueToConvert, destinationType);
		}

		/// <summary>
		/// Overrides base CanConvertFrom and will indicate that this converter supports converting a string to an <see cref="ResizeMethod"/>.
		/// </summary>
		/// <param name="context">Supplies the context information.</param>
		/// <param name="sourceType">Indicates whether the source type is one that can be converted to an <see cref="ResizeMethod"/>.</param>
		/// <returns>True if the conversion can be done, false otherwise.</returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if(sourceType == typeof(string))
			{
				return true;
			}
		
			return base.CanConvertFrom (context, sourceType);
		}

		/// <summary>
		/// Overrides base ConvertFrom and will convert a string to an <see cref="ResizeMethod"/>.
		/// </summary>
		/// <param name="context">Supplies the context information.</param>
		/// <param name="culture">The culture to represent the size in.</param>
		/// <param name="valueToConvert">The value to convert.</param>
		/// <returns>The converted value as an object.</returns>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object valueToConvert)
		{
			if(valueToConvert is string)
			{
				// Labels are matched exactly against localised text; any unmatched string or
				// non-string gives NormalBilinear, so ConvertFrom never throws.
				if(valueToConvert.ToString() == _gu.GetText("High Quality Bicubic"))
				{
					return ResizeMethod.HighQualityBicubic;
				}					
				else if(valueToConvert.ToString() == _gu.GetText("High Quality Bilinear"))
				{
					return ResizeMethod.HighQualityBilinear;
				}					
				else if(valueToConvert.ToString() == _gu.GetText("Nearest Neighbour"))
				{
					return ResizeMethod.NearestNeighbour;
				}					
				else if(valueToConvert.ToString() == _gu.GetText("Normal Bicubic"))
				{
					return ResizeMethod.NormalBicubic;
				}
				else if(valueToConvert.ToString() == _gu.GetText("Lanczos"))
				{
					return ResizeMethod.Lanczos;
				}			
				else if(valueToConvert.ToString() == _gu.GetText("Hermite"))
				{
					return ResizeMethod.Hermite;
				}			
				else if(valueToConvert.ToString() == _gu.GetText("Mitchell"))
				{
					return ResizeMethod.Mitchell;
				}			
				else
				{
					//if we get here things havn't gone to plan so just
					//just return the normal bilinear as it is the fastest
					return ResizeMethod.NormalBilinear;
				}
			}
			return ResizeMethod.NormalBilinear;
		}
	}
}
