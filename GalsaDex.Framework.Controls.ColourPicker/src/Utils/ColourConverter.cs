/*
 * Converts colours between RGB, an HSB form in which hue, saturation and brightness are each
 * scaled to 0–255, System.Drawing.Color and six-digit hex strings. The HSB conversions map each
 * channel to a 0–1 double, apply the usual six-sector formula and truncate back to integers, so a
 * round trip can lose a unit. Hex parsing and formatting go through the private HexToInt, IntToHex
 * and ReverseString helpers rather than framework parsing.
 */
using System;
using System.Drawing;

namespace GalsaDex.Framework.Controls.ColourPicker.Utils
{
    public class ColourConverter
    {
        public struct RGB
        {
            public int Red;
            public int Green;
            public int Blue;

            public RGB(int R, int G, int B)
            {
                this.Red = R;
                this.Green = G;
                this.Blue = B;
            }

            public override string ToString()
            {
                return String.Format("({0}, {1}, {2})",
                    this.Red, this.Green, this.Blue);
            }
        }

        /// <summary>
        /// Hue here runs 0–255, not degrees: 255 corresponds to 360 and so wraps round to red.
        /// </summary>
        public struct HSB
        {
            public int Hue;
            public int Saturation;
            public int Brightness;

            public HSB(int H, int S, int B)
            {
                this.Hue = H;
                this.Saturation = S;
                this.Brightness = B;
            }

            public override string ToString()
            {
                return String.Format("({0}, {1}, {2})",
                    this.Hue, this.Saturation, this.Brightness);
            }
        }

        public static RGB HSBtoRGB(int H, int S, int V)
        {
            return ColourConverter.HSBtoRGB(new HSB(H, S, V));
        }

        public static Color HSBtoColor(HSB hsv)
        {
            RGB rgb = ColourConverter.HSBtoRGB(hsv);
            return Color.FromArgb(rgb.Red, rgb.Green, rgb.Blue);
        }

        public static Color HSBtoColor(int H, int S, int V)
        {
            return ColourConverter.HSBtoColor(new HSB(H, S, V));
        }

        public static RGB HSBtoRGB(HSB HSB)
        {
            double r = 0, g = 0, b = 0;

            // Hue is rescaled to degrees and wrapped, e.g. H=85 gives 85/255*360 = 120, and H=255
            // gives 360 % 360 = 0.
            double hue = ((((double)HSB.Hue / 255) * 360) % 360);
            double saturation = (double)HSB.Saturation / 255;
            double brightness = (double)HSB.Brightness / 255;

            if (saturation == 0)
            {
                r = brightness;
                g = brightness;
                b = brightness;
            }
            else
            {
                double p, q, t, f;
                int i;

                // The colour circle is split into six 60-degree sectors; i picks the sector and f
                // is the position within it, e.g. 120 degrees gives i=2 and f=0.
                double sectorPos = hue / 60;
                i = (int)Math.Floor(sectorPos);
                f = sectorPos - i;
                p = brightness * (1.0 - saturation);
                q = brightness * (1.0 - (saturation * f));
                t = brightness * (1.0 - (saturation * (1.0 - f)));

                // For H=85, S=255, V=255: saturation and brightness are 1 and f is 0, so p=0 and
                // t=0, giving r=0, g=1, b=0 and RGB (0, 255, 0).
                switch (i)
                {
                    case 0:
                        r = brightness;
                        g = t;
                        b = p;
                        break;
                    case 1:
                        r = q;
                        g = brightness;
                        b = p;
                        break;
                    case 2:
                        r = p;
                        g = brightness;
                        b = t;
                        break;
                    case 3:
                        r = p;
                        g = q;
                        b = brightness;
                        break;
                    case 4:
                        r = t;
                        g = p;
                        b = brightness;
                        break;
                    case 5:
                        r = brightness;
                        g = p;
                        b = q;
                        break;
                }
            }

            // The cast truncates rather than rounds, so a channel of 0.999 becomes 254.
            return new RGB((int)(r * 255), (int)(g * 255), (int)(b * 255));
        }

        public static HSB RGBtoHSB(RGB RGB)
        {
            double r = ((double)RGB.Red / 255);
            double g = ((double)RGB.Green / 255);
            double b = ((double)RGB.Blue / 255);
            double h, s, v, delta;

            double min = Math.Min(Math.Min(r, g), b);
            double max = Math.Max(Math.Max(r, g), b);
            v = max;

            delta = max - min;

            // delta is zero for every grey as well as for black, and hue has no meaning there, so
            // both hue and saturation are set to 0.
            if (max == 0 || delta == 0)
            {
                // the Colour is black, which is a special case
                s = 0;
                h = 0;
            }
            else
            {
                s = delta / max;

                // Hue is measured in sector units from the strongest channel: a red maximum gives
                // -1 to 1, green 1 to 3 and blue 3 to 5. For example, pure blue (0, 0, 255) gives
                // 4.
                if (r == max)
                {
                    h = (g - b) / delta;
                }
                else if (g == max)
                {
                    h = 2 + (b - r) / delta;
                }
                else
                {
                    h = 4 + (r - g) / delta;
                }
            }

            // The value is converted to degrees, with negatives lifted into 0–360, and then
            // rescaled to 0–255: pure blue becomes 240 degrees, and 240/360*255 = 170.
            h *= 60;
            if (h < 0)
            {
                h += 360;
            }

            return new HSB((int)(h / 360 * 255), (int)(s * 255), (int)(v * 255));
        }

        /// <summary>
        /// Reads the digits from right to left, weighting each by a power of 16. Any character
        /// outside 0–9 and A–F makes the whole result 0, e.g. "F0" gives 15*16 = 240 while "G0"
        /// gives 0.
        /// </summary>
        private static int HexToInt(string hex)
        {
            int val = 0;
            hex = hex.ToUpper();
            char[] chars = hex.ToCharArray();

            for (int i = chars.Length - 1; i >= 0; i--)
            {
                if (chars[i] >= '0' && chars[i] <= '9')
                {
                    val += (chars[i] - '0') * (int)Math.Pow(16, (chars.Length - 1) - i);
                }
                else if (chars[i] >= 'A' && chars[i] <= 'F')
                {
                    val += (chars[i] - 'A' + 10) * (int)Math.Pow(16, (chars.Length - 1) - i);
                }
                else
                {
                    val = 0;
                    break;
                }
            }

            return val;
        }

        /// <summary>
        /// Produces digits least significant first and reverses them at the end. The loop runs
        /// while the remaining value plus 15 exceeds the current place value, so 0 gives "0", and
        /// 16 gives "0" then "1", which reverses to "10".
        /// </summary>
        private static string IntToHex(int number)
        {
            char digit;
            int itererator = 1;
            int part;
            string hex = "";

            while ((number + 15) > (Math.Pow(16, (itererator - 1))))
            {
                part = (int)(number % Math.Pow(16, itererator));
                part = (int)(part / Math.Pow(16, (itererator - 1)));

                if (part <= 9)
                {
                    digit = (char)(part + 48);
                }
                else
                {
                    digit = (char)(part + 55);
                }

                hex += digit;
                number -= part;
                itererator++;
            }

            return ColourConverter.ReverseString(hex);
        }

        /// <summary>
        /// Pads on the left to a fixed width, so a byte of 5 becomes "05"; a value that needs more
        /// digits is not cut short.
        /// </summary>
        private static string IntToHex(int number, int length)
        {
            string str = ColourConverter.IntToHex(number);
            return str.PadLeft(length, '0');
        }

        public static Color HexToColor(string hex)
        {
            Color col = Color.White;
            // The leading # is optional, and short input is padded with zeros on the right, so
            // "FFF" becomes "#FFF000", i.e. (255, 240, 0), not a shorthand expansion.
            if (!hex.StartsWith("#"))
            {
                hex = "#" + hex;
            }
            if (hex.Length < 7)
            {
                hex = hex.PadRight(7, '0');
            }
            // Input longer than six digits fails this test, and the method returns white.
            if (hex.StartsWith("#") && hex.Length == 7)
            {
                int r, g, b;

                r = ColourConverter.HexToInt(hex.Substring(1, 2));
                g = ColourConverter.HexToInt(hex.Substring(3, 2));
                b = ColourConverter.HexToInt(hex.Substring(5, 2));

                col = Color.FromArgb(r, g, b);
            }

            return col;
        }

        public static string ColorToHex(Color color)
        {
            return "#" + ColourConverter.IntToHex(color.R, 2) +
                ColourConverter.IntToHex(color.G, 2) +
                ColourConverter.IntToHex(color.B, 2);
        }

        private static string ReverseString(string text)
        {
            string newText = "";

            for (int i = (text.Length - 1); i >= 0; i--)
            {
                newText += text[i];
            }

            return newText;
        }
    }
}
