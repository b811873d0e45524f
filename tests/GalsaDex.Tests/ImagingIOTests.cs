/*
 * Checks image file round trips and the work flow runner. ImageWriter writes one drawn image in
 * each format and ImageReader reads it back, and colours are compared at a blue-block pixel and a
 * ground pixel. A JPEG is written under a byte limit, and a Targa file and an unknown file are
 * read. The runner tests take the WorkFlow helper's start and end items, link them with new items,
 * and run the flow over PNG files made by TwoFiles, watching the runner's events and the work
 * flow's variable store.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using GalsaDex.Framework.Imaging.ImageProcessing;
using GalsaDex.Framework.Imaging.ImageProcessing.Events;
using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Analyzers;
using GalsaDex.Framework.WorkFlowManagement.Enums;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.WorkFlowManagement.Processors;
using Xunit;

namespace GalsaDex.Tests
{
    public class ImagingIOTests
    {
        /// <summary>
        /// Creates a folder under the temp path with a GUID name, so every call gets an empty
        /// folder of its own. The folders are not removed.
        /// </summary>
        static string Folder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            return folder;
        }

        static Bitmap ReadBack(string path)
        {
            // The reader is disposed after Read, while the caller goes on using the bitmap it
            // returned.
            using (var reader = new ImageReader())
                return reader.Read(path);
        }

        [Fact]
        public void ImageWriterWritesEachFormatAndImageReaderReadsItBack()
        {
            string folder = Folder();
            var writer = new ImageWriter();
            Bitmap image = ImagingProcessorTests.Draw();
            var files = new Dictionary<string, Action<string>>
            {
                { "a.bmp", f => writer.WriteBmpImage(f, image, Color.White) },
                { "a.png", f => writer.WritePngImage(f, image) },
                { "a.jpg", f => writer.WriteJpegImage(f, image, 95, Color.White) },
                { "a.tif", f => writer.WriteTiffImage(f, image, true) },
                { "a.tga", f => writer.WriteTgaImage(f, image) },
            };
            // Writes one GIF per value of the palette enum, each named after its palette, so a new
            // palette type is covered without changing this list.
            foreach (GifPaletteType palette in Enum.GetValues(typeof(GifPaletteType)))
                files.Add("a-" + palette + ".gif", f => writer.WriteGifImage(f, image, palette, false, Color.White));

            foreach (var file in files)
            {
                string path = Path.Combine(folder, file.Key);
                file.Value(path);
                Bitmap read = ReadBack(path);
                Assert.Equal(image.Size, read.Size);
                // (15,15) lies in the blue block drawn at (10,10)-(29,19), and (60,30) lies in the
                // ground. The ground may drift by up to 11 per channel from (200,100,50), leaving
                // room for JPEG loss and palette rounding.
                Color blue = read.GetPixel(15, 15), ground = read.GetPixel(60, 30);
                Assert.True(blue.B > 200 && blue.R < 30, file.Key + " block " + blue);
                Assert.True(Math.Abs(ground.R - 200) < 12 && Math.Abs(ground.G - 100) < 12 && Math.Abs(ground.B - 50) < 12, file.Key + " ground " + ground);
            }

            // The GIF palettes: Web snaps to web-safe colours, Popular and Octree keep the few there are.
            Assert.Equal(Color.FromArgb(204, 102, 51).ToArgb(), ReadBack(Path.Combine(folder, "a-Web.gif")).GetPixel(60, 30).ToArgb());
            // Web-safe channels are multiples of 51, so the Web palette's ground (200,100,50)
            // snaps to (204,102,51), as the line above expects. The Popular and Octree palettes
            // keep the ground exactly.
            Assert.Equal(Color.FromArgb(200, 100, 50).ToArgb(), ReadBack(Path.Combine(folder, "a-Popular.gif")).GetPixel(60, 30).ToArgb());
            Assert.Equal(Color.FromArgb(200, 100, 50).ToArgb(), ReadBack(Path.Combine(folder, "a-Octree.gif")).GetPixel(60, 30).ToArgb());
        }

        [Fact]
        public void JpegWithAMaximumSizeSearchesDownForAQualityThatFits()
        {
            var noisy = new Bitmap(200, 200);
            var random = new Random(1);
            // Random colours from a fixed seed give an image that compresses poorly and is the
            // same on every run.
            for (int x = 0; x < 200; x++) for (int y = 0; y < 200; y++) noisy.SetPixel(x, y, Color.FromArgb(random.Next(256), random.Next(256), random.Next(256)));
            string folder = Folder();
            var writer = new ImageWriter();

            // With a size limit of 0, the writer returns the quality it was asked for, 95.
            int big = writer.WriteJpegImage(Path.Combine(folder, "big.jpg"), noisy, 95, 0, Color.White);
            Assert.Equal(95, big);
            // Half the size of the quality-95 file is a limit that 95 cannot meet, so the writer
            // has to go lower.
            long limit = new FileInfo(Path.Combine(folder, "big.jpg")).Length / 2;
            int quality = writer.WriteJpegImage(Path.Combine(folder, "small.jpg"), noisy, 95, (int)limit, Color.White);
            // The quality the writer settles on and returns lies between 20 and 80, and the file
            // it leaves fits the limit.
            Assert.InRange(quality, 20, 80);
            Assert.True(new FileInfo(Path.Combine(folder, "small.jpg")).Length <= limit);
        }

        [Fact]
        public void FreeImageReadsATargaThatGdiPlusCannot()
        {
            string path = Path.Combine(Folder(), "a.tga");
            new ImageWriter().WriteTgaImage(path, ImagingProcessorTests.Draw());
            // A plain Bitmap cannot open the Targa file, yet ImageReader reads it at the drawn
            // 80x40.
            Assert.ThrowsAny<Exception>(() => new Bitmap(path));
            Assert.Equal(new Size(80, 40), ReadBack(path).Size);
            // A text file with an unknown extension makes ImageReader throw NotSupportedException.
            string unknown = Path.Combine(Folder(), "a.xyz");
            File.WriteAllText(unknown, "not an image");
            Assert.Throws<NotSupportedException>(() => ReadBack(unknown));
        }

        static ImageProcessingWorkFlow WorkFlow(out IWorkFlowItem start, out IWorkFlowItem end)
        {
            var workFlow = new ImageProcessingWorkFlow(new VariableCollection());
            start = new WorkFlowItem(new StartOperation());
            end = new WorkFlowItem(new EndOperation());
            // Only start is set as the first item. End is handed back unlinked for the test to
            // link to, so a flow that never links it has no end.
            workFlow.FirstItem = start;
            return workFlow;
        }

        /// <summary>
        /// Each name gets a drawn image saved under it in one new folder, wrapped in a
        /// ProcessingPath, in the order given.
        /// </summary>
        static List<object> TwoFiles(params string[] names)
        {
            string folder = Folder();
            var paths = new List<object>();
            foreach (string name in names)
            {
                string path = Path.Combine(folder, name);
                ImagingProcessorTests.Draw().Save(path);
                paths.Add(new ProcessingPath(path));
            }
            return paths;
        }

        [Fact]
        public void RunnerWalksEachFileThroughTheAnalyzersBranch()
        {
            IWorkFlowItem start, end;
            var workFlow = WorkFlow(out start, out end);
            // The analyzer compares the ImageNumber variable with 1, so only the first file
            // answers Yes.
            var first = new WorkFlowItem(new AnalyzeVariable("ImageNumber", "1", AnalyzerOperator.EqualTo));
            var yes = new WorkFlowItem(new SetVariable("First", "[OriginalFileName]") { ValueType = VariableValueType.Text });
            var no = new WorkFlowItem(new SetVariable("Second", "[OriginalFileName]") { ValueType = VariableValueType.Text });
            workFlow.Link(start, first);
            workFlow.Link(first, yes);
            workFlow.Link(first, no);
            workFlow.Link(yes, end);
            workFlow.Link(no, end);
            // The link rules choose the branch: a Yes answer follows the link to yes, and a No
            // answer the link to no. Both branches lead to end.
            first.ItemsLinkedTo.SetLinkRule(yes, new ImageProcessingLinkRule(AnalyzerYesNo.Yes));
            first.ItemsLinkedTo.SetLinkRule(no, new ImageProcessingLinkRule(AnalyzerYesNo.No));

            var runner = new ImageProcessingWorkFlowRunner(workFlow, ImageProcessingErrorMode.StopProcessing, RunningMode.Full);
            var started = new List<string>();
            FinishedProcessingEventArgs finished = null;
            runner.StartedProcessingImageFile += (s, e) => started.Add(Path.GetFileName(e.FilePath));
            runner.Finished += (s, e) => finished = e;
            runner.Run(TwoFiles("one.png", "two.png"));

            Assert.Equal(new[] { "one.png", "two.png" }, started);
            // Both values are still in the store after the run. First was set while one.png ran
            // and Second while two.png ran, so the first value survived the second file.
            Assert.Equal("one.png", workFlow.VariableStore.FindByName("First").Value);
            Assert.Equal("two.png", workFlow.VariableStore.FindByName("Second").Value);
            // Two images ran and none failed.
            Assert.Equal(2, finished.TotalImages);
            Assert.Equal(0, finished.TotalErrors);
        }

        [Fact]
        public void RunnerStopsALoopPastTheProtectionLimit_AndNeedsAnEnd()
        {
            IWorkFlowItem start, end;
            var workFlow = WorkFlow(out start, out end);
            var again = new WorkFlowItem(new SetVariable("Seen", "1") { ValueType = VariableValueType.Number });
            workFlow.Link(start, again);
            // again links to itself as well as to end. With a hit limit of 3, the runner throws
            // InfinateLoopException naming again.
            workFlow.Link(again, again);
            workFlow.Link(again, end);
            workFlow.InfinateLoopProtectionHitCountLimit = 3;
            var runner = new ImageProcessingWorkFlowRunner(workFlow, ImageProcessingErrorMode.StopProcessing, RunningMode.Full);
            var loop = Assert.Throws<InfinateLoopException>(() => runner.Run(TwoFiles("one.png")));
            Assert.Same(again, loop.Item);

            IWorkFlowItem open, unused;
            var unterminated = WorkFlow(out open, out unused);
            // The first item is added but never linked to an end item, so running the flow throws
            // NonTerminatedWorkFlowException.
            unterminated.Add(open);
            Assert.Throws<GalsaDex.Framework.Imaging.Execeptions.NonTerminatedWorkFlowException>(() =>
                new ImageProcessingWorkFlowRunner(unterminated, ImageProcessingErrorMode.StopProcessing, RunningMode.Full).Run(TwoFiles("one.png")));
        }

        [Fact]
        public void RunnerReportsAFailingFileAndGoesOnInContinueProcessingMode()
        {
            IWorkFlowItem start, end;
            var workFlow = WorkFlow(out start, out end);
            // The value is the file name without extension times two, so 21.png gives 42. For
            // x.png the name is not a number, and that file fails.
            var number = new WorkFlowItem(new SetVariable("Number", "[OriginalFilenameNoExt] * 2") { ValueType = VariableValueType.Number });
            workFlow.Link(start, number);
            workFlow.Link(number, end);
            var runner = new ImageProcessingWorkFlowRunner(workFlow, ImageProcessingErrorMode.ContinueProcessing, RunningMode.Full);
            var failed = new List<string>();
            FinishedProcessingEventArgs finished = null;
            runner.ProcessingImageFileFailed += (s, e) => failed.Add(Path.GetFileName(e.FilePath));
            runner.Finished += (s, e) => finished = e;
            runner.Run(TwoFiles("x.png", "21.png"));

            // In ContinueProcessing mode, x.png is reported through ProcessingImageFileFailed and
            // 21.png still runs. The result is stored as a long, 42L.
            Assert.Equal(new[] { "x.png" }, failed);
            Assert.Equal(42L, workFlow.VariableStore.FindByName("Number").Value);
            Assert.Equal(1, finished.TotalErrors);

            // The same flow in StopProcessing mode throws ProcessingException on x.png, the first
            // file.
            var stopping = new ImageProcessingWorkFlowRunner(workFlow, ImageProcessingErrorMode.StopProcessing, RunningMode.Full);
            Assert.Throws<ProcessingException>(() => stopping.Run(TwoFiles("x.png", "21.png")));
        }
    }
}
