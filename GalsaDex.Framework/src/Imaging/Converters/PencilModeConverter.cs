#region Using Directives

using System;

using System.Linq;

using System.ComponentModel;
using System.Globalization;

#endregion

namespace GalsaDex.Framework.Imaging.Converters
{
	/// <summary>
	/// Provides a text only enum converter.
	/// </summary>
	public class PencilModeConverter : EnumConverter
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PencilModeConverter"/> class.
		/// </summary>
		public PencilModeConverter() : base( typeof( GalsaDex.Framework.Imaging.Processors.PencilMode ) )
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
			if( destinationType == typeof( Processors.PencilMode ) )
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
			if( destinationType == typeof( string ) && valueToConvert is Processors.PencilMode )
			{
				Processors.PencilMode enumMode = ( Processors.PencilMode ) valueToConvert;

				// Only BlackAndWhite gets its own text; any other PencilMode value is shown as
				// "Colour".
				if( enumMode == Processors.PencilMode.BlackAndWhite )
				{
					return "Black and White";
				}
				else
				{
					return "Colour";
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
				// The match is exact and case-sensitive: only "Colour" gives Colour, and every
				// other string, including "Black and White", gives BlackAndWhite.
				if( valueToConvert.ToString() == "Colour" )
				{
					return Processors.PencilMode.Colour;
				}
				else
				{
					return Processors.PencilMode.BlackAndWhite;
				}
			}

			// Non-string input, null included, also falls back to BlackAndWhite instead of
			// reaching the base converter.
			return Processors.PencilMode.BlackAndWhite;
		}
	}
}
