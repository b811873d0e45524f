/*
 * Runs two photo upload steps end to end. Each test first calls Data() to create a fresh folder
 * holding the accounts file. Run then builds a four-step workflow, round-trips it through XML and
 * runs it on a generated PNG, with a local web server serving that folder only for the duration of
 * the run. The assertions then inspect what appears under the folder's uploads directory.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;
using GalsaDex.Framework.Imaging.ImageProcessing;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Stubs;
using Xunit;

namespace GalsaDex.Tests
{
    /// <summary>
    /// The photo upload steps against the stand-in web server on the address they use when the
    /// program's app.config names none (127.0.0.1:8099): Mono's ConfigurationManager reads the
    /// test host's own config, which a test cannot point elsewhere.
    /// </summary>
    public class UploadTests
    {
        /// <summary>Start → OpenImage → the step → End, saved to XML and loaded back, run over a 300x200 a.png.</summary>
        static void Run(IOperation operation, string data)
        {
            var workFlow = new ImageProcessingWorkFlow(new VariableCollection());
            var start = new WorkFlowItem(new StartOperation());
            var open = new WorkFlowItem(new OpenImage());
            var upload = new WorkFlowItem(operation);
            var end = new WorkFlowItem(new EndOperation());
            workFlow.FirstItem = start;
            workFlow.Link(start, open);
            workFlow.Link(open, upload);
            workFlow.Link(upload, end);
            // Saving and reloading means the step runs with only the settings that survive XML
            // serialization, so a property that is not persisted shows up as a test failure.
            string saved = Path.GetTempFileName();
            workFlow.SaveXml(saved);
            var loaded = new ImageProcessingWorkFlow(new VariableCollection());
            loaded.LoadXml(saved);

            string photo = Path.Combine(data, "a.png");
            // The 300x200 size is what AssertJpeg later checks, so the two must change together.
            ImagingProcessorTests.Draw(300, 200).Save(photo);
            // The port must match the address the upload steps fall back to when no app.config
            // entry names one.
            var server = new WebServer(8099, data);
            server.Start();
            try
            {
                // StopProcessing makes a failing step end the run with an exception, which the
                // refusal assertions depend on.
                new ImageProcessingWorkFlowRunner(loaded, ImageProcessingErrorMode.StopProcessing, RunningMode.Full).Run(new List<object> { new ProcessingPath(photo) });
            }
            finally { server.Stop(); }
        }

        static string Data()
        {
            // A new GUID-named folder per call keeps each run's uploads directory separate from
            // earlier runs.
            string data = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(data);
            // Both accounts share one password; one is looked up by a user name and the other by
            // an email address, matching the two steps' login settings.
            File.WriteAllText(Path.Combine(data, "users.xml"), "<users><user name=\"ann\" password=\"secret\"/><user name=\"ann@example.org\" password=\"secret\"/></users>");
            return data;
        }

        static void AssertJpeg(string path)
        {
            byte[] bytes = File.ReadAllBytes(path);
            // Every JPEG begins with the FF D8 start-of-image marker, which shows the PNG input
            // was re-encoded rather than sent unchanged.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, new[] { bytes[0], bytes[1] });
            using (var image = new Bitmap(path))
                Assert.Equal(new Size(300, 200), image.Size);
        }

        [Fact]
        public void First4FotosGetsTheImageInTheAlbum_AndAWrongOrBlankPasswordIsRefused()
        {
            string data = Data();
            Run(new UploadToFirst4Fotos { UserName = "ann", Password = "secret", AlbumName = "Holiday" }, data);
            AssertJpeg(Path.Combine(data, "uploads", "first4fotos", "ann", "Holiday", "a.jpg"));

            // A separate folder makes sure the absent uploads directory is not left over from the
            // successful run above.
            string refusedData = Data();
            var refused = Assert.Throws<ProcessingException>(() => Run(new UploadToFirst4Fotos { UserName = "ann", Password = "wrong", AlbumName = "Holiday" }, refusedData));
            Assert.Contains("403", refused.Message);
            Assert.False(Directory.Exists(Path.Combine(refusedData, "uploads")));

            // A blank password is refused before anything is sent.
            Assert.Throws<InvalidOperationSettingsException>(() => Run(new UploadToFirst4Fotos { UserName = "ann", AlbumName = "Holiday" }, refusedData));
            // The same folder is reused, so this check also confirms that the earlier 403 run
            // created nothing.
            Assert.False(Directory.Exists(Path.Combine(refusedData, "uploads")));
        }

        [Fact]
        public void FlickrGetsTheImageAsAJpegWithItsTitleTagsAndVisibility()
        {
            string data = Data();
            Run(new UploadToFlickr
            {
                EmailAddress = "ann@example.org", Password = "secret", ImageTitle = "[OriginalFilenameNoExt] at the beach", ImageDescription = "Sand\nand sea",
                Tags = "beach sea", VisibleToFamily = true, VisibleToPublic = false, JpegQuality = 50, UploadAsFileName = "[OriginalFilenameNoExt].jpg",
            }, data);
            string uploaded = Path.Combine(data, "uploads", "flickr", "ann@example.org", "a.jpg");
            AssertJpeg(uploaded);
            var details = new XmlDocument();
            details.Load(uploaded + ".xml");
            // The [OriginalFilenameNoExt] placeholder expands to "a" from a.png, giving "a at the
            // beach".
            Assert.Equal("a at the beach", details.SelectSingleNode("/Upload/title").InnerText);
            Assert.Equal("Sand\nand sea", details.SelectSingleNode("/Upload/description").InnerText);
            Assert.Equal("beach sea", details.SelectSingleNode("/Upload/tags").InnerText);
            // The fields are compared in the order family, friend, public; friend visibility is
            // not set above, so it is expected to be 0.
            Assert.Equal("1 0 0", details.SelectSingleNode("/Upload/is_family").InnerText + " " + details.SelectSingleNode("/Upload/is_friend").InnerText + " " + details.SelectSingleNode("/Upload/is_public").InnerText);
        }
    }
}
