namespace GalsaDex.Framework.Imaging.IO
{
	// Summary:
	//     Class representing a quantizer that can convert an image to a grayscale
	//     representation.
	public class GrayscaleQuantizer : PaletteQuantizer
	{
		/// <summary>
		/// Construct the predefined grayscale quantizer.
		/// </summary>
		public GrayscaleQuantizer()
			: base(new System.Collections.ArrayList())
		{
			// Generate palette
			_colors = new System.Drawing.Color[256];
			System.UInt32 dwPalEntries = System.Convert.ToUInt32(_colors.Length);
			for(System.UInt32 dwCount = 0; dwCount < dwPalEntries; dwCount++)
			{
				System.UInt32 Alpha = 255;
				// Scales index 0..255 onto intensity 0..255, so entry 128 is 128*255/255 = 128 and
				// the palette is an identity grey ramp.
				System.UInt32 Intensity = System.Convert.ToUInt32(dwCount * 255 / (dwPalEntries-1)); 
				_colors[dwCount] = System.Drawing.Color.FromArgb((int)Alpha, (int)Intensity, (int)Intensity, (int)Intensity);
			}
		}

		/// <summary>
		/// Quantize an image to the predefined grayscale quantizer.
		/// </summary>
		protected unsafe override byte QuantizePixel(Quantizer.Color32* pixel) 
		{
			System.Byte bPaletteIndex = 0;
			System.Double dLuminance = ((*pixel).Red) * 0.299 + ((*pixel).Green) * 0.587 + ((*pixel).Blue) * 0.114;
			// Rounds the weighted luminance, which tops out at 255 for white, so the index always
			// fits the 256-entry palette.
			bPaletteIndex = (System.Byte)(dLuminance + 0.5); 
			return bPaletteIndex;
		}
	}
}
