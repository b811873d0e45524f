#region Using Directives

using System;

using System.Linq;

using System.ComponentModel;
using System.Globalization;

using GalsaDex.Framework.Common.Globalization;

#endregion

namespace GalsaDex.Framework.Imaging.Converters
{
	/// <summary>
	/// Provides a text only enum converter.
	/// </summary>
	public class MaskModeConverter : EnumConverter
	{
		/// <summary>
		/// The globalization utils.
		/// </summary>
		private GlobalizationUtils _gu = new GlobalizationUtils();

		/// <summary>
		/// Initializes a new instance of the <see cref="MaskModeConverter"/> class.
		/// </summary>
		public MaskModeConverter() : base( typeof( GalsaDex.Framework.Imaging.Processors.MaskMode ) )
		{
		}

		/// <summary>
		/// Gets if the type can be converted.
		/// </summary>
		/// <param name="context">Context informaiton</param>
		/// <param name="destinationType">The destination type.</param>
		/// <returns>True if it can be converted.</returns>
		public override bool CanConvertTo( ITypeDescriptorContext context , Type destinationType )
		{
			// Reports that conversion to the enum type itself is supported, in addition to
			// whatever EnumConverter allows.
			if( destinationType == typeof( Processors.MaskMode ) )
			{
				return true;
			}

			return base.CanConvertTo( context , destinationType );
		}

		/// <summary>
		/// Converts the value to text.
		/// </summary>
		/// <param name="context">Context information</param>
		/// <param name="culture">Culture information</param>
		/// <param name="valueToConvert">The value to convert.</param>
		/// <param name="destinationType">The destination type.</param>
		/// <returns>Some text.</returns>
		public override object ConvertTo( ITypeDescriptorContext context , CultureInfo culture , object valueToConvert , Type destinationType )
		{
			if( destinationType == typeof( string ) && valueToConvert is Processors.MaskMode )
			{
				Processors.MaskMode enumMode = ( Processors.MaskMode ) valueToConvert;

				// Only Colour gets its own text; any other MaskMode value is shown with the
				// localised "Image" text.
				if( enumMode == Processors.MaskMode.Colour )
				{
					return _gu.GetText( "Colour" );
				}
				else
				{
					return _gu.GetText( "Image" );
				}
			}

			return base.ConvertTo( context , culture , valueToConvert , destinationType );
		}

		/// <summary>
		/// Gets if the type can be converted.
		/// </summary>
		/// <param name="context">Context informaiton</param>
		/// <param name="sourceType">The source type.</param>
		/// <returns>True if it can be converted.</returns>
		public override bool CanConvertFrom( ITypeDescriptorContext context , Type sourceType )
		{
			// Any string is accepted as a source, because ConvertFrom never fails on unknown text.
			if( sourceType == typeof( string ) )
			{
				return true;
			}

			return base.CanConvertFrom( context , sourceType );
		}

		/// <summary>
		/// Converts the value from text.
		/// </summary>
		/// <param name="context">Context information</param>
		/// <param name="culture">Culture information</param>
		/// <param name="valueToConvert">The value to convert.</param>
		/// <returns>Some text.</returns>
		public override object ConvertFrom( ITypeDescriptorContext context , CultureInfo culture , object valueToConvert )
		{
			if( valueToConvert is string )
			{
				// The text is compared with the localised "Image" for the current language, so
				// text saved under another language no longer matches and becomes Colour.
				if( valueToConvert.ToString() == _gu.GetText( "Image" ) )
				{
					return Processors.MaskMode.Image;
				}
				else
				{
					return Processors.MaskMode.Colour;
				}
			}

			// Non-string input, null included, falls back to Colour instead of reaching the base
			// converter.
			return Processors.MaskMode.Colour;
		}
	}
}
