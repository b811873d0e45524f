/*
 * Checks the colour picker's converter against fixed values: RGB to HSB with hue scaled to a byte,
 * HSB back to RGB including the wrap at a full turn, and hex text to and from Color.
 */
using System.Drawing;
using GalsaDex.Framework.Controls.ColourPicker.Utils;
using Xunit;

namespace GalsaDex.Tests
{
    public class ColourConverterTests
    {
        [Fact]
        public void RgbToHsb_ScalesHueToAByteAndGivesGreysNoHue()
        {
            // Hue runs from 0 to 255 for a full turn, so pure green sits a third of the way round
            // at 85 and pure blue at 170.
            Assert.Equal(new ColourConverter.HSB(0, 255, 255), ColourConverter.RGBtoHSB(new ColourConverter.RGB(255, 0, 0)));
            Assert.Equal(new ColourConverter.HSB(85, 255, 255), ColourConverter.RGBtoHSB(new ColourConverter.RGB(0, 255, 0)));
            Assert.Equal(new ColourConverter.HSB(170, 255, 127), ColourConverter.RGBtoHSB(new ColourConverter.RGB(0, 0, 127)));
            // A grey has no saturation and hue 0, and its brightness is the channel value they
            // share, here 128.
            Assert.Equal(new ColourConverter.HSB(0, 0, 128), ColourConverter.RGBtoHSB(new ColourConverter.RGB(128, 128, 128)));
            Assert.Equal(new ColourConverter.HSB(0, 0, 0), ColourConverter.RGBtoHSB(new ColourConverter.RGB(0, 0, 0)));
        }

        [Fact]
        public void HsbToRgb_CoversEverySectorAndWrapsAFullTurn()
        {
            Assert.Equal(new ColourConverter.RGB(255, 0, 0), ColourConverter.HSBtoRGB(0, 255, 255));
            // Hue 255 wraps round to the same red as hue 0.
            Assert.Equal(new ColourConverter.RGB(255, 0, 0), ColourConverter.HSBtoRGB(255, 255, 255));
            Assert.Equal(new ColourConverter.RGB(0, 255, 0), ColourConverter.HSBtoRGB(85, 255, 255));
            Assert.Equal(new ColourConverter.RGB(0, 0, 255), ColourConverter.HSBtoRGB(170, 255, 255));
            // A hue between the primaries gives a truncated mix, such as green 252 rather than 255
            // at hue 128.
            Assert.Equal(new ColourConverter.RGB(0, 252, 255), ColourConverter.HSBtoRGB(128, 255, 255));
            Assert.Equal(new ColourConverter.RGB(252, 0, 255), ColourConverter.HSBtoRGB(212, 255, 255));
            // With zero saturation the hue is ignored and all three channels equal the brightness.
            Assert.Equal(new ColourConverter.RGB(100, 100, 100), ColourConverter.HSBtoRGB(40, 0, 100));
            // Round trip through both conversions stays within truncation.
            ColourConverter.HSB hsb = ColourConverter.RGBtoHSB(new ColourConverter.RGB(30, 144, 255));
            ColourConverter.RGB back = ColourConverter.HSBtoRGB(hsb);
            // Truncation in both directions can move green 144 by a few, hence the range of 140 to
            // 146.
            Assert.InRange(back.Green, 140, 146);
        }

        [Fact]
        public void Hex_ReadsWithOrWithoutHashPadsShortValuesAndRejectsOthers()
        {
            Assert.Equal("#00FF0A", ColourConverter.ColorToHex(Color.FromArgb(0, 255, 10)));
            Assert.Equal(Color.FromArgb(0x1E, 0x90, 0xFF), ColourConverter.HexToColor("#1e90ff"));
            Assert.Equal(Color.FromArgb(0x1E, 0x90, 0xFF), ColourConverter.HexToColor("1E90FF"));
            // A short value is padded on the right with zeros, so "#AB" reads as red 0xAB.
            Assert.Equal(Color.FromArgb(0xAB, 0, 0), ColourConverter.HexToColor("#AB"));
            // An unreadable pair reads as 0, while the other pairs still count.
            Assert.Equal(Color.FromArgb(0, 0x12, 0x34), ColourConverter.HexToColor("#ZZ1234"));
            // Seven digits is too long and gives white.
            Assert.Equal(Color.White, ColourConverter.HexToColor("#1234567"));
        }
    }
}
