/*
 * Checks the image processors, analyzers and EXIF helpers on small drawn bitmaps. Draw gives a
 * ground-coloured image with a blue block at a known place. Each test reads a few pixels whose
 * colour before processing is known and compares them through Same with the expected result, and
 * it checks sizes where a processor changes them. The other test classes also use Draw to make
 * their input images.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using GalsaDex.Framework.Common.Types;
using GalsaDex.Framework.Imaging;
using GalsaDex.Framework.Imaging.Analyzers;
using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Enums;
using Xunit;
using Exif = GalsaDex.Framework.Imaging.Exif.ExifProperties;
using ExifTag = GalsaDex.Framework.Imaging.Exif.ExifPropertyTags;

namespace GalsaDex.Tests
{
    public class ImagingProcessorTests
    {
        /// <summary>
        /// Holds the ground colour (200,100,50) of every drawn image, which checks here and in the
        /// other test classes compare against.
        /// </summary>
        static readonly Color Ground = Color.FromArgb(200, 100, 50);

        /// <summary>80x40 in the ground colour with a blue block at (10,10)-(29,19).</summary>
        public static Bitmap Draw(int width = 80, int height = 40)
        {
            // The bitmap is 32-bit ARGB, so tests can later set transparent pixels in it.
            var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Ground);
                // A 20x10 rectangle at (10,10) covers x 10..29 and y 10..19, so at the default
                // size (15,15) is blue and (60,30) is ground.
                g.FillRectangle(Brushes.Blue, 10, 10, 20, 10);
            }
            return bitmap;
        }

        /// <summary>
        /// Makes a measurement of the given number of pixels, in the form the processors take their
        /// sizes.
        /// </summary>
        static ScreenMeasurement Px(int value) { return new ScreenMeasurement(value, ScreenUnits.Pixels); }

        static void Same(Color expected, Color actual, int tolerance = 0)
        {
            // Each channel, alpha included, may differ by at most tolerance; a tolerance of 0 asks
            // for an exact match.
            Assert.True(Math.Abs(expected.R - actual.R) <= tolerance && Math.Abs(expected.G - actual.G) <= tolerance
                && Math.Abs(expected.B - actual.B) <= tolerance && Math.Abs(expected.A - actual.A) <= tolerance,
                "expected " + expected + " but was " + actual);
        }

        [Fact]
        public void SizeAndOrientation()
        {
            // Resize BestFit keeps the proportions inside the box; every method gives the size.
            foreach (ResizeMethod method in Enum.GetValues(typeof(ResizeMethod)))
            {
                // Each method gets a fresh 400x200 image with a red left half and a blue right
                // half.
                var halves = new Bitmap(400, 200, PixelFormat.Format32bppArgb);
                using (var g = Graphics.FromImage(halves)) { g.Clear(Color.Red); g.FillRectangle(Brushes.Blue, 200, 0, 200, 200); }
                // BestFit into 100x100 scales 400x200 by 0.25 to 100x50. (10,25) comes from about
                // (40,100) in the red half, and (90,25) from about (360,100) in the blue half.
                Bitmap resized = new Resize(Px(100), Px(100), ResizeMode.BestFit, method).Apply(halves);
                Assert.Equal(new Size(100, 50), resized.Size);
                Same(Color.Red, resized.GetPixel(10, 25), 2);
                Same(Color.Blue, resized.GetPixel(90, 25), 2);
            }
            // FixedWidth follows the width alone: going from 80 to 160 doubles the image, so the
            // height becomes 80, and the 10 passed is not used.
            Assert.Equal(new Size(160, 80), new Resize(Px(160), Px(10), ResizeMode.FixedWidth, ResizeMethod.NormalBilinear).Apply(Draw()).Size);

            // Rotate 90 clockwise: 80x40 becomes 40x80 and (15,15) moves to (24,15).
            Bitmap rotated = new Rotate(90, RotateMode.Manual, RotateDirection.Clockwise, Color.White).Apply(Draw());
            // Clockwise, (x,y) moves to (39-y, x). The blue (15,15) lands at (24,15), and (5,15)
            // comes from (15,34), below the block.
            Assert.Equal(new Size(40, 80), rotated.Size);
            Same(Color.Blue, rotated.GetPixel(24, 15));
            Same(Ground, rotated.GetPixel(5, 15));

            // Crop to a 20x10 box at the top left.
            Bitmap cropped = new Crop(CropMode.CropToSize, Px(20), Px(10), Px(0), Px(0), Px(0), Px(0), ContentAlignment.TopLeft, Px(10), Px(0), Px(10), Px(0)).Apply(Draw());
            // The 20x10 box lines up with the blue block, so its corners (0,0) and (19,9) are both
            // blue. In the next check, a 1% height of 40 is 0.4 pixels, which is expected to give
            // one row.
            Assert.Equal(new Size(20, 10), cropped.Size);
            Same(Color.Blue, cropped.GetPixel(0, 0));
            Same(Color.Blue, cropped.GetPixel(19, 9));
            // A percent box that rounds to nothing still gives one pixel.
            Assert.Equal(new Size(20, 1), new Crop(CropMode.CropToSize, Px(20), new ScreenMeasurement(1, ScreenUnits.Percent), Px(0), Px(0), Px(0), Px(0), ContentAlignment.TopLeft, Px(10), Px(0), Px(10), Px(0)).Apply(Draw()).Size);

            // Skew to the right by 10 pixels widens the image by 10.
            Bitmap skewed = new Skew { SkewAmount = 10, Direction = SkewDirection.Right, Background = Color.White }.Apply(Draw());
            // Skewing by 10 adds 10 to the width, 80 + 10 = 90, and leaves the height alone.
            Assert.Equal(new Size(90, 40), skewed.Size);
        }

        [Fact]
        public void Adjustments()
        {
            // Brightness 50 lifts every channel of the ground above its 200, 100 and 50.
            Color ground = new Brightness(50).Apply(Draw()).GetPixel(1, 1);
            Assert.True(ground.R > 200 && ground.G > 100 && ground.B > 50, "brightness " + ground);

            // Contrast pushes the channels away from the middle: red rises above 200 and blue
            // falls below 50.
            ground = new Contrast(50).Apply(Draw()).GetPixel(1, 1);
            Assert.True(ground.R > 200 && ground.B < 50, "contrast " + ground);

            // These are the greys expected from (200,100,50): 0.299*200 + 0.587*100 + 0.114*50 =
            // 124.2 gives 124, and the plain mean 350/3 = 116.7 gives 116.
            Same(Color.FromArgb(124, 124, 124), new Greyscale(GreyscaleMode.ColourCorrected).Apply(Draw()).GetPixel(1, 1));
            Same(Color.FromArgb(116, 116, 116), new Greyscale(GreyscaleMode.Averaged).Apply(Draw()).GetPixel(1, 1));

            ground = new Gamma(2, 1, 1).Apply(Draw()).GetPixel(1, 1);
            // With (2,1,1) only red moves; green and blue keep 100 and 50.
            Assert.True(ground.R != 200 && ground.G == 100 && ground.B == 50, "gamma " + ground);

            ground = new ColourBalance(50, 0, 0, ColourBalanceMode.Normal).Apply(Draw()).GetPixel(1, 1);
            // With (50,0,0) red rises while green stays at 100.
            Assert.True(ground.R > 200 && ground.G == 100, "colour balance " + ground);

            // Blue, Green, Red as the new order swaps red and blue, so (200,100,50) becomes
            // (50,100,200).
            Same(Color.FromArgb(50, 100, 200), new SwapChannels(SwapChannel.Blue, SwapChannel.Green, SwapChannel.Red).Apply(Draw()).GetPixel(1, 1));

            // With tolerance 0, exactly the ground colour is replaced, and the blue block is
            // untouched.
            Bitmap replaced = new ReplaceColour(Ground, Color.Black, 0).Apply(Draw());
            Same(Color.Black, replaced.GetPixel(1, 1));
            Same(Color.Blue, replaced.GetPixel(15, 15));

            Bitmap mono = new Monochrome(100).Apply(Draw());
            // At 100 the ground comes out white and the blue block black.
            Same(Color.White, mono.GetPixel(1, 1));
            Same(Color.Black, mono.GetPixel(15, 15));

            // Auto contrast stretches a dull image to full black and white.
            var dull = new Bitmap(20, 20, PixelFormat.Format32bppArgb);
            // The left 10 columns are grey 150 and the rest grey 100.
            using (var g = Graphics.FromImage(dull)) { g.Clear(Color.FromArgb(100, 100, 100)); g.FillRectangle(new SolidBrush(Color.FromArgb(150, 150, 150)), 0, 0, 10, 20); }
            Bitmap stretched = new AutoContrast(0.05f).Apply(dull);
            // After stretching, the lighter half at (2,2) is white and the darker half at (15,2)
            // black.
            Same(Color.FromArgb(255, 255, 255), stretched.GetPixel(2, 2));
            Same(Color.FromArgb(0, 0, 0), stretched.GetPixel(15, 2));

            // A half-transparent pixel is blended with the matte and made opaque.
            var faint = new Bitmap(4, 4, PixelFormat.Format32bppArgb);
            faint.SetPixel(1, 1, Color.FromArgb(128, 0, 0, 0));
            // Black at alpha 128 over white gives about 255*(1-128/255) = 127 per channel, inside
            // the 100..150 window, with alpha 255.
            Color matted = new AddMatte(Color.White).Apply(faint).GetPixel(1, 1);
            Assert.True(matted.A == 255 && matted.R > 100 && matted.R < 150, "matte " + matted);
        }

        [Fact]
        public void Effects()
        {
            Bitmap bordered = new Border(BorderMode.Colour, Color.Red, (Bitmap)null, 0, 100, 5, false).Apply(Draw());
            // A 5-pixel red border on each side gives 80+10 by 40+10. (2,2) lies in the border,
            // and (6,6) is the image's (1,1), which is ground.
            Assert.Equal(new Size(90, 50), bordered.Size);
            Same(Color.Red, bordered.GetPixel(2, 2));
            Same(Ground, bordered.GetPixel(6, 6));
            // The Thickness property carries a PropertyInfo attribute whose PostLabel is pixels.
            Assert.Equal("pixels", ((GalsaDex.Framework.Common.PropertyInfo.PropertyInfoAttribute)Attribute.GetCustomAttribute(typeof(Border).GetProperty("Thickness"), typeof(GalsaDex.Framework.Common.PropertyInfo.PropertyInfoAttribute))).PostLabel);

            var holed = Draw();
            holed.SetPixel(1, 1, Color.Transparent);
            // The one transparent pixel takes the lime background colour.
            Same(Color.Lime, new Background(BackgroundMode.Colour, Color.Lime, (Bitmap)null, 0, 100).Apply(holed).GetPixel(1, 1));

            Bitmap shadowed = new DropShadow(Color.Black, Color.White, 5, 5, ContentAlignment.TopLeft, 0, DropShadowMode.UseImageBounds).Apply(Draw());
            // The shadow needs room, so both sides grow past 80x40.
            Assert.True(shadowed.Width > 80 && shadowed.Height > 40);

            Bitmap rounded = new RoundCorners(10, Color.White).Apply(Draw());
            // Radius 10 turns the corners white, while the centre keeps the ground.
            Same(Color.White, rounded.GetPixel(0, 0));
            Same(Ground, rounded.GetPixel(40, 20));
            Same(Color.White, rounded.GetPixel(79, 39));

            Bitmap lines = new ScanLines(1, 1, Color.Black, ScanLineDirection.Horizontal).Apply(Draw());
            // With one-pixel lines and gaps, rows 0 and 1 differ at the same column.
            Assert.NotEqual(lines.GetPixel(40, 0).ToArgb(), lines.GetPixel(40, 1).ToArgb());

            Bitmap tiles = new Mosaic(10, 10, MosaicMode.Bevelled).Apply(Draw());
            // Mosaic leaves the image size as it was.
            Assert.Equal(new Size(80, 40), tiles.Size);

            // Tiles of 40x20 split 80x40 into four. The whole blue block, 20x10 = 200 pixels, lies
            // in the top-left tile, so moving tiles keeps exactly 200 blue pixels.
            Bitmap scrambled = new Scramble(40, 20, Color.White).Apply(Draw());
            int blue = 0;
            for (int x = 0; x < 80; x++) for (int y = 0; y < 40; y++) if (scrambled.GetPixel(x, y).ToArgb() == Color.Blue.ToArgb()) blue++;
            Assert.Equal(200, blue);

            Bitmap pencil = new Pencil(5, 5, PencilMode.BlackAndWhite).Apply(Draw());
            Color sketched = pencil.GetPixel(40, 30);
            // Black-and-white mode gives grey pixels with equal channels.
            Assert.True(sketched.R == sketched.G && sketched.G == sketched.B, "pencil " + sketched);

            // Bevel lights the top and left edges and shades the bottom and right ones (the ground sums 350).
            Bitmap bevelled = new Bevel().Apply(Draw(200, 100));
            // Light edges must sum to more than 400 and dark ones to less than 300, 50 either side
            // of the ground's sum.
            int sum(Color c) => c.R + c.G + c.B;
            Assert.True(sum(bevelled.GetPixel(100, 1)) > 400 && sum(bevelled.GetPixel(1, 50)) > 400, "bevel light");
            Assert.True(sum(bevelled.GetPixel(100, 98)) < 300 && sum(bevelled.GetPixel(198, 50)) < 300, "bevel dark");
            // The middle of the 200x100 image keeps the ground.
            Same(Ground, bevelled.GetPixel(100, 50));

            // Frosted glass scatters the block's edge pixels within its amount, and only those.
            Bitmap frosted = new FrostedGlass(3).Apply(Draw());
            int moved = 0;
            for (int x = 0; x < 80; x++) for (int y = 0; y < 40; y++)
            {
                // wasBlue marks the drawn block, and near widens it by the amount 3 on each side,
                // to x 7..32 and y 7..22.
                bool wasBlue = x >= 10 && x < 30 && y >= 10 && y < 20, near = x >= 7 && x < 33 && y >= 7 && y < 23;
                Color c = frosted.GetPixel(x, y);
                // Every pixel keeps one of the two source colours exactly, so pixels are moved
                // rather than blended.
                Assert.True(c.ToArgb() == Color.Blue.ToArgb() || c.ToArgb() == Ground.ToArgb(), "frosted glass mixed " + c);
                // A pixel whose blueness changed must lie within near; such pixels are counted.
                if ((c.ToArgb() == Color.Blue.ToArgb()) != wasBlue) { Assert.True(near, "frosted glass moved a pixel far"); moved++; }
            }
            // More than 50 changed pixels show that the edge really was scattered.
            Assert.True(moved > 50, "frosted glass moved " + moved);

            // Oil painting paints each pixel with its neighbourhood's commonest colour: the block's corners round off.
            Bitmap painted = new OilPainting(3, 20).Apply(Draw());
            // At the block's corner (10,10), ground outnumbers blue in the neighbourhood, so the
            // corner becomes ground; (15,15), well inside, stays blue.
            Same(Ground, painted.GetPixel(10, 10));
            Same(Color.Blue, painted.GetPixel(15, 15));

            // A horizontal wave shifts the rows sideways by different amounts, widening the image.
            Bitmap waved = new Wave(WaveSmoothing.Bilinear, 40, 0, 5, 0, Color.White).Apply(Draw());
            // The waved image is 90 wide instead of 80, with the height unchanged.
            Assert.Equal(new Size(90, 40), waved.Size);
            // Scans a row from the left while red is above 100, past the ground (200) and any
            // white fill (255), stopping at the first blue pixel (0).
            int blockStart(int y) { int x = 0; while (waved.GetPixel(x, y).R > 100) x++; return x; }
            // Rows 10 and 19, the block's top and bottom, start at least 3 pixels apart, so those
            // rows were shifted by different amounts.
            Assert.True(blockStart(10) - blockStart(19) >= 3, "wave");

            // A mask's black keeps the image and its white lets the blend colour through.
            var maskImage = new Bitmap(80, 40, PixelFormat.Format32bppArgb);
            // The mask is black on its left half and white on its right.
            using (var g = Graphics.FromImage(maskImage)) { g.Clear(Color.Black); g.FillRectangle(Brushes.White, 40, 0, 40, 40); }
            Bitmap masked = new Mask(MaskMode.Colour, maskImage, Color.Lime, null).Apply(Draw());
            // (20,30) under black keeps the image, while (60,30) under white gets the lime blend,
            // so the two differ though both were ground.
            Assert.NotEqual(masked.GetPixel(20, 30).ToArgb(), masked.GetPixel(60, 30).ToArgb());

            var cut = Draw();
            cut.SetPixel(1, 1, Color.Transparent);
            Bitmap mask = new TransparencyMask(Color.Black).Apply(cut);
            // The transparent pixel and an opaque ground pixel map to different mask colours.
            Assert.NotEqual(mask.GetPixel(1, 1).ToArgb(), mask.GetPixel(40, 30).ToArgb());
        }

        [Fact]
        public void Filters()
        {
            Bitmap blurred = new Blur(2).Apply(Draw());
            // (10,15) is on the block's left edge, so blurring mixes its blue with the ground:
            // blue ends between the ground's 50 and the full 255.
            Color edge = blurred.GetPixel(10, 15);
            Assert.True(edge.B > 50 && edge.B < 255, "blur " + edge);
            // Far from the block, the ground stays within 1 per channel.
            Same(Ground, blurred.GetPixel(60, 30), 1);

            // Sharpen raises the contrast at the block's edge and leaves flat areas as they were.
            Bitmap sharp = new Sharpen(1).Apply(Draw());
            // (9,15) is the ground pixel just left of the block. Sharpening pushes its red past
            // 220 and its blue below 30.
            Color outside = sharp.GetPixel(9, 15);
            Assert.True(outside.R > 220 && outside.B < 30, "sharpen " + outside);
            Same(Color.Blue, sharp.GetPixel(15, 15));
            Same(Ground, sharp.GetPixel(60, 30));

            var identity = new KernalMatrix(3);
            // The kernel is 3x3 with a 1 only in the centre cell. UpdateFactor runs after the
            // cells are set and before the kernel is used.
            identity.Cells[1, 1] = 1;
            identity.UpdateFactor();
            // The identity kernel leaves both the block and the ground as they were.
            Bitmap same = new Convolution(identity).Apply(Draw());
            Same(Color.Blue, same.GetPixel(15, 15));
            Same(Ground, same.GetPixel(60, 30));
        }

        [Fact]
        public void Watermarks()
        {
            // A bold 20-point black X, placed bottom right with zero offsets.
            var text = new TextOverlay("X", new Font(FontFamily.GenericSansSerif, 20, FontStyle.Bold), Color.Black, false, 0, TextAlignment.Left, ContentAlignment.BottomRight, Px(0), Px(0), Px(0), Px(0));
            Bitmap marked = text.Apply(Draw(200, 100));
            // True if any pixel in [x0,x1) by [y0,y1) has red and blue under 50. The ground's red
            // is 200 and the blue block's blue is 255, so only the text counts.
            bool dark(int x0, int y0, int x1, int y1)
            {
                for (int x = x0; x < x1; x++) for (int y = y0; y < y1; y++) if (marked.GetPixel(x, y).R < 50 && marked.GetPixel(x, y).B < 50) return true;
                return false;
            }
            // The text falls in the bottom-right area from (150,60) and is absent from the
            // top-left quarter.
            Assert.True(dark(150, 60, 200, 100), "no text at the bottom right");
            Assert.False(dark(0, 0, 100, 50), "text at the top left");

            var stamp = new Bitmap(10, 10, PixelFormat.Format32bppArgb);
            using (var g = Graphics.FromImage(stamp)) g.Clear(Color.Lime);
            // A 10x10 lime stamp placed bottom right with zero offsets covers x 70..79 and y
            // 30..39, so (75,35) is lime and (60,30) still ground.
            Bitmap overlaid = new ImageOverlay(stamp, 100, 0, false, Color.Empty, ContentAlignment.BottomRight, Px(0), Px(0), Px(0), Px(0)).Apply(Draw());
            Same(Color.Lime, overlaid.GetPixel(75, 35));
            Same(Ground, overlaid.GetPixel(60, 30));
        }

        [Fact]
        public void Analyzers()
        {
            // Width 80 > 50 gives Yes. With WidthAndHeight, the height 40 fails, so No;
            // WidthOrHeight needs only the width, so Yes.
            Assert.Equal(AnalyzerYesNo.Yes, new AnalyzeDimensions(50, AnalyzerNonTextOperator.GreaterThan, Dimension.Width).Analyze(Draw()));
            Assert.Equal(AnalyzerYesNo.No, new AnalyzeDimensions(50, AnalyzerNonTextOperator.GreaterThan, Dimension.WidthAndHeight).Analyze(Draw()));
            Assert.Equal(AnalyzerYesNo.Yes, new AnalyzeDimensions(50, AnalyzerNonTextOperator.GreaterThan, Dimension.WidthOrHeight).Analyze(Draw()));

            // The file's dates and format come from the [OriginalFullPath] the runner sets.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            Draw().Save(path);
            File.SetLastWriteTime(path, new DateTime(2020, 3, 4, 15, 0, 0));
            var variables = new VariableCollection();
            // The date and format analyzers find the file through OriginalFullPath in their
            // variable store, not through the bitmap passed to Analyze.
            variables.Set("OriginalFullPath", path);
            // EqualTo compares the day alone: the file was written in the afternoon and the
            // comparison time is the morning of the same day, yet the answer is Yes.
            Assert.Equal(AnalyzerYesNo.Yes, new AnalyzeDates(AnalyzeDateType.DateModified, AnalyzerNonTextOperator.EqualTo, new DateTime(2020, 3, 4, 9, 30, 0)) { VariableStore = variables }.Analyze(Draw()));
            // GreaterThan a later day gives No.
            Assert.Equal(AnalyzerYesNo.No, new AnalyzeDates(AnalyzeDateType.DateModified, AnalyzerNonTextOperator.GreaterThan, new DateTime(2021, 1, 1)) { VariableStore = variables }.Analyze(Draw()));
            // A file time finer than a millisecond is still on that day.
            File.SetLastWriteTime(path, new DateTime(2020, 3, 4, 15, 0, 0).AddTicks(12340));
            // 12340 ticks is 1.234 ms past the hour, which does not move the file to another day.
            Assert.Equal(AnalyzerYesNo.Yes, new AnalyzeDates(AnalyzeDateType.DateModified, AnalyzerNonTextOperator.EqualTo, new DateTime(2020, 3, 4, 9, 30, 0)) { VariableStore = variables }.Analyze(Draw()));
            var formats = new SupportedFormats();
            // A PNG at OriginalFullPath matches the .png format and not the .jpg one.
            Assert.Equal(AnalyzerYesNo.Yes, new AnalyzeFormat { Format = formats.GetSupportedFormat(".png"), VariableStore = variables }.Analyze(Draw()));
            Assert.Equal(AnalyzerYesNo.No, new AnalyzeFormat { Format = formats.GetSupportedFormat(".jpg"), VariableStore = variables }.Analyze(Draw()));

            Assert.Equal(TransparencyAnswer.NoTransparentPixels, new AnalyzeTransparency().Analyze(Draw()));
            var holed = Draw();
            // Alpha 10 out of 255 is enough to count as transparent.
            holed.SetPixel(5, 5, Color.FromArgb(10, 0, 0, 0));
            Assert.Equal(TransparencyAnswer.HasTransparentPixels, new AnalyzeTransparency().Analyze(holed));
        }

        [Fact]
        public void ExifPropertiesAreSetReadAndCompared()
        {
            // Under Mono only bitmaps read from JPEG, PNG or TIFF data hold properties.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg");
            Draw().Save(path, ImageFormat.Jpeg);
            using (var photo = new Bitmap(path))
            {
                Exif.SetImageProperty(photo, ExifTag.Artist, "Ann Example");
                // In the EXIF standard, orientation 6 means the picture must turn 90 degrees
                // clockwise to stand upright, and the auto-rotate below turns 80x40 into 40x80.
                Exif.SetImageProperty(photo, ExifTag.Orientation, "6");
                Exif.SetImageProperty(photo, ExifTag.ExifUserComment, "Sunny");
                Assert.Equal("Ann Example", Exif.GetImageProperty(photo, ExifTag.Artist));
                Assert.Equal("6", Exif.GetImageProperty(photo, ExifTag.Orientation));
                Assert.Equal("Sunny", Exif.GetImageProperty(photo, ExifTag.ExifUserComment));
                // A tag that was never set reads as an empty string, not null.
                Assert.Equal("", Exif.GetImageProperty(photo, ExifTag.Copyright));
                // StartsWith tests the artist's value. Contains on the comment finds no Rain, so
                // that answer is No.
                Assert.Equal(AnalyzerYesNo.Yes, new AnalyzeEXIFProperty(AnalyzeEXIFPropertyTag.Artist, AnalyzerOperator.StartsWith, "Ann").Analyze(photo));
                Assert.Equal(AnalyzerYesNo.No, new AnalyzeEXIFProperty(AnalyzeEXIFPropertyTag.Comments, AnalyzerOperator.Contains, "Rain").Analyze(photo));

                // Auto-rotate turns the image upright from its orientation.
                Assert.Equal(new Size(40, 80), new Rotate(90, RotateMode.Auto, RotateDirection.Clockwise, Color.White).Apply(photo).Size);

                // Removing Artist makes it read as an empty string again.
                Exif.RemoveProperty(photo, ExifTag.Artist);
                Assert.Equal("", Exif.GetImageProperty(photo, ExifTag.Artist));
            }
            // The EXIF date text has colons in its date part and ends in a NUL character. The NUL
            // has no effect on the parsed value.
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), Exif.FormatExifDateTime("2024:05:06 07:08:09\0"));
        }
    }
}
