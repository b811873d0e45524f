/*
 * Runs the FTP operations end to end against a real local FTP server. An xUnit class fixture
 * starts a pyftpdlib process once for the whole test class, and each test sends one operation
 * through a short image-processing workflow run over a freshly drawn photo. The server's root is
 * the fixture's Home folder, so tests seed remote files by writing into Home and check results by
 * reading it back. All tests share one server and one Home, so each test uses its own remote
 * folder names. Failures are checked as a ProcessingException from the runner with the FTP error
 * as its inner exception, and a last test drives the folder browser window against the same
 * server.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using GalsaDex.Framework.Common.Network.Ftp;
using GalsaDex.Framework.Controls.Forms;
using GalsaDex.Framework.Imaging.ImageProcessing;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.IO.Processors;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using Xunit;

namespace GalsaDex.Tests
{
    /// <summary>Debian's pyftpdlib on 127.0.0.1:2121, user "photos", serving a temp folder; stopped at the end.</summary>
    public class FtpServer : IDisposable
    {
        /// <summary>
        /// Connected and the browser test read these constants, so the client settings always match
        /// the server started below.
        /// </summary>
        public const int Port = 2121;
        public const string User = "photos", Password = "secret";
        /// <summary>
        /// A new GUID per fixture gives each run an empty root, so files left by an earlier run
        /// can't satisfy an assertion.
        /// </summary>
        public readonly string Home = Path.Combine(Path.GetTempPath(), "ftp-" + Guid.NewGuid());
        readonly Process _server;

        public FtpServer()
        {
            Directory.CreateDirectory(Home);
            // -w grants the user write access; without it, uploads, folder creation and deletes
            // would be refused. Home is quoted because the temp path may contain spaces.
            _server = Start($"-m pyftpdlib -i 127.0.0.1 -p {Port} -w -d \"{Home}\" -u {User} -P {Password}", Port);
        }

        /// <summary>
        /// Starts Debian's python3 (the one on the PATH may lack the Debian modules) with the
        /// arguments, and returns once its server accepts connections on 127.0.0.1:port.
        /// </summary>
        public static Process Start(string arguments, int port)
        {
            // Stderr is redirected and then read asynchronously by a handler that discards every
            // line. Draining it keeps the child from blocking once the pipe buffer fills with its
            // log output.
            var server = Process.Start(new ProcessStartInfo("/usr/bin/python3", arguments) { UseShellExecute = false, RedirectStandardError = true });
            server.ErrorDataReceived += (s, e) => { };
            server.BeginErrorReadLine();
            // Polls every 100 ms. Each pass opens a TCP connection and returns the process as soon
            // as one succeeds, disposing the probe connection. A SocketException is swallowed
            // until 20 seconds have passed or the process has exited, and is then rethrown, so a
            // server that dies on start fails fast instead of after the full wait.
            for (DateTime end = DateTime.Now.AddSeconds(20); ; System.Threading.Thread.Sleep(100))
            {
                try { using (new TcpClient("127.0.0.1", port)) return server; }
                catch (SocketException) { if (DateTime.Now > end || server.HasExited) throw; }
            }
        }

        public void Dispose()
        {
            // Kill is called only while the process runs, since Kill on an exited process throws.
            // WaitForExit then ensures the process has ended before Dispose returns.
            if (!_server.HasExited) _server.Kill();
            _server.WaitForExit();
        }
    }

    /// <summary>
    /// xUnit builds one FtpServer for all tests in this class and disposes it after the last one.
    /// </summary>
    public class FtpTests : IClassFixture<FtpServer>
    {
        readonly FtpServer _ftp;
        public FtpTests(FtpServer ftp) { _ftp = ftp; }

        /// <summary>
        /// Creates the folder if needed, saves the image from ImagingProcessorTests.Draw(300, 200)
        /// there under the given name, and returns the full path.
        /// </summary>
        static string Photo(string folder, string name)
        {
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name);
            ImagingProcessorTests.Draw(300, 200).Save(path);
            return path;
        }

        /// <summary>
        /// Only builds a unique path; Photo creates the folder.
        /// </summary>
        static string TempFolder() { return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()); }

        /// <summary>
        /// Fills in the connection settings on any FTP operation and returns the same object, so it
        /// can wrap an object initializer inline.
        /// </summary>
        static T Connected<T>(T op) where T : IFtpConnector
        {
            op.RemoteServer = "127.0.0.1";
            op.Port = FtpServer.Port;
            op.UserName = FtpServer.User;
            op.Password = FtpServer.Password;
            return op;
        }

        /// <summary>Start → OpenImage → the operation → End, run over the file as a program does.</summary>
        static void Run(IOperation operation, string file)
        {
            // Each call builds its own workflow and variable collection, so runs share nothing but
            // the server.
            var workFlow = new ImageProcessingWorkFlow(new VariableCollection());
            var start = new WorkFlowItem(new StartOperation());
            var open = new WorkFlowItem(new OpenImage());
            var op = new WorkFlowItem(operation);
            var end = new WorkFlowItem(new EndOperation());
            workFlow.FirstItem = start;
            workFlow.Link(start, open);
            workFlow.Link(open, op);
            workFlow.Link(op, end);
            // The failure test relies on this call throwing ProcessingException when the FTP step
            // fails under StopProcessing. The input list holds just the one file.
            new ImageProcessingWorkFlowRunner(workFlow, ImageProcessingErrorMode.StopProcessing, RunningMode.Full).Run(new List<object> { new ProcessingPath(file) });
        }

        [Fact]
        public void UploadFileCreatesTheRemoteFolderAndSendsTheImage()
        {
            string photo = Photo(TempFolder(), "a.png");
            // The remote folder is written with backslashes, yet it must end up as upload/2026
            // under Home, and neither level exists beforehand. [OriginalFullPath] makes the step
            // send the file being processed.
            Run(Connected(new FTPUploadFile { FilePath = "[OriginalFullPath]", RemoteFolderPath = "\\upload\\2026" }), photo);
            // Comparing bytes, rather than only checking that the file exists, also catches a
            // truncated or altered transfer.
            Assert.Equal(File.ReadAllBytes(photo), File.ReadAllBytes(Path.Combine(_ftp.Home, "upload", "2026", "a.png")));
        }

        [Fact]
        public void UploadFolderSendsTheFolderWithItsSubfoldersAfterProcessing()
        {
            string folder = TempFolder();
            string photo = Photo(folder, "a.png");
            // A non-image file in a subfolder checks that the whole tree is sent, not only images.
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(folder, "notes")).FullName, "n.txt"), "note");
            // Only the photo is processed, but the whole folder is expected under /site, kept
            // under its own name.
            Run(Connected(new FTPUploadFolder { FolderPath = folder, RemoteFolderPath = "/site" }), photo);
            string remote = Path.Combine(_ftp.Home, "site", Path.GetFileName(folder));
            Assert.Equal(File.ReadAllBytes(photo), File.ReadAllBytes(Path.Combine(remote, "a.png")));
            Assert.Equal("note", File.ReadAllText(Path.Combine(remote, "notes", "n.txt")));
        }

        [Fact]
        public void DownloadFileSavesTheRemoteFile()
        {
            Directory.CreateDirectory(Path.Combine(_ftp.Home, "pub"));
            // (byte)i wraps, so the 5000 bytes cycle through 0–255 nearly twenty times, including
            // 10 and 13. Any line-ending translation during transfer would therefore fail the
            // comparison.
            File.WriteAllBytes(Path.Combine(_ftp.Home, "pub", "data.bin"), Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray());
            string photo = Photo(TempFolder(), "a.png");
            // For a.png the placeholder yields a.bin beside the photo, which is the path asserted
            // below.
            string saved = Path.Combine(Path.GetDirectoryName(photo), "[OriginalFilenameNoExt].bin");
            Run(Connected(new FTPDownloadFile { RemoteFilePath = "/pub/data.bin", SaveAsPath = saved }), photo);
            Assert.Equal(File.ReadAllBytes(Path.Combine(_ftp.Home, "pub", "data.bin")), File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(photo), "a.bin")));
        }

        [Fact]
        public void CreateFolderMakesEachFolderOfThePath()
        {
            // With b.png the path becomes /made/b; neither level exists, so both must be created.
            Run(Connected(new FTPCreateFolder { RemoteFolderPath = "/made/[OriginalFilenameNoExt]" }), Photo(TempFolder(), "b.png"));
            Assert.True(Directory.Exists(Path.Combine(_ftp.Home, "made", "b")));
        }

        [Fact]
        public void DeleteFileRemovesTheRemoteFile()
        {
            Directory.CreateDirectory(Path.Combine(_ftp.Home, "old"));
            // The content is irrelevant; only the name must match [OriginalFileName], which for
            // this photo is a.png.
            File.WriteAllText(Path.Combine(_ftp.Home, "old", "a.png"), "x");
            Run(Connected(new FTPDeleteFile { RemoteFilePath = "/old/[OriginalFileName]" }), Photo(TempFolder(), "a.png"));
            Assert.False(File.Exists(Path.Combine(_ftp.Home, "old", "a.png")));
        }

        [Fact]
        public void AWrongPasswordAndAMissingRemoteFileFailTheRun()
        {
            string photo = Photo(TempFolder(), "a.png");
            // Each case below also asserts that the failed step left nothing behind.
            var wrong = Connected(new FTPCreateFolder { RemoteFolderPath = "/x" });
            wrong.Password = "wrong";
            var refused = Assert.Throws<ProcessingException>(() => Run(wrong, photo));
            // A bad login is reported with its own exception type, distinct from the plain
            // FtpException the later cases expect.
            Assert.IsType<FtpLoginFailedException>(refused.InnerException);
            Assert.False(Directory.Exists(Path.Combine(_ftp.Home, "x")));

            // The local copy must not be created when the remote file is missing.
            var missing = Assert.Throws<ProcessingException>(() => Run(Connected(new FTPDownloadFile { RemoteFilePath = "/nowhere/a.png", SaveAsPath = photo + ".copy" }), photo));
            Assert.IsType<FtpException>(missing.InnerException);
            Assert.False(File.Exists(photo + ".copy"));

            var notThere = Assert.Throws<ProcessingException>(() => Run(Connected(new FTPDeleteFile { RemoteFilePath = "/nowhere/a.png" }), photo));
            Assert.IsType<FtpException>(notThere.InnerException);

            // A remote folder that can't be entered, here a file of that name, fails the upload.
            File.WriteAllText(Path.Combine(_ftp.Home, "taken"), "a file");
            // The check below makes sure the failed change of folder did not fall back to creating
            // 2026 at the root.
            Assert.Throws<ProcessingException>(() => Run(Connected(new FTPUploadFile { FilePath = "[OriginalFullPath]", RemoteFolderPath = "/taken/2026" }), photo));
            Assert.False(Directory.Exists(Path.Combine(_ftp.Home, "2026")));
        }

        [Fact]
        public void WebsiteGalleryUploadsTheGallery_AndAddsToItOnTheNextRun()
        {
            string folder = TempFolder();
            Photo(folder, "a.png");
            Photo(folder, "b.png");
            // GalleryTitle is set only here; the second run leaves it out.
            var gallery = Connected(new WebsiteGallery { Location = WebsiteGalleryLocation.RemoteFTPFolder, RemoteFolderPath = "/gallery", GalleryTitle = "Holiday" });
            // With no template chosen, the gallery uses Plain.
            Assert.Equal("Plain", gallery.GalleryTemplate);
            var workFlow = new ImageProcessingWorkFlow(new VariableCollection());
            var start = new WorkFlowItem(new StartOperation());
            var open = new WorkFlowItem(new OpenImage());
            var op = new WorkFlowItem(gallery);
            var end = new WorkFlowItem(new EndOperation());
            workFlow.FirstItem = start;
            workFlow.Link(start, open);
            workFlow.Link(open, op);
            workFlow.Link(op, end);
            // The input is the folder itself, so this one run takes both a.png and b.png.
            new ImageProcessingWorkFlowRunner(workFlow, ImageProcessingErrorMode.StopProcessing, RunningMode.Full).Run(new List<object> { new ProcessingPath(folder) });

            string remote = Path.Combine(_ftp.Home, "gallery");
            string page = File.ReadAllText(Path.Combine(remote, "default.htm"));
            // The page shows the title, one .jpg thumbnail per image, and a single-page count of
            // two.
            Assert.Contains("<h1 style=\"color: #000000\">Holiday</h1>", page);
            Assert.Contains("src=\"Thumbnails/a.jpg\"", page);
            Assert.Contains("src=\"Thumbnails/b.jpg\"", page);
            Assert.Contains("Page 1 of 1, 2 images", page);
            // 300×200 divided by three is 100×66.67, asserted as 100×67. The using releases the
            // lock the Bitmap keeps on the file.
            using (var thumb = new System.Drawing.Bitmap(Path.Combine(remote, "Thumbnails", "a.jpg")))
                Assert.Equal(new System.Drawing.Size(100, 67), thumb.Size);
            // Full-size copies go to Images, and a viewer page is uploaded alongside.
            Assert.True(File.Exists(Path.Combine(remote, "Images", "b.jpg")));
            Assert.True(File.Exists(Path.Combine(remote, "ShowImage.htm")));

            // A second run adds its image after those listed in the uploaded Content.xml.
            string more = TempFolder();
            // Only c.png is processed in this run.
            Run(Connected(new WebsiteGallery { Location = WebsiteGalleryLocation.RemoteFTPFolder, RemoteFolderPath = "/gallery" }), Photo(more, "c.png"));
            // The whole text is compared, with its \r\n line ends and zero hi-res images, so any
            // extra entry or change of order fails.
            Assert.Equal("var _images = new Array(3);\r\n_images[0] = \"a.jpg\";\r\n_images[1] = \"b.jpg\";\r\n_images[2] = \"c.jpg\";\r\nvar _hiResCount = 0;\r\n", File.ReadAllText(Path.Combine(remote, "Images.js")));
        }

        [Fact]
        public void BrowserListsTheServersFolders_AndCreatesAFolder()
        {
            // One subfolder and one file are seeded, so the folder tree and the file list can be
            // told apart.
            Directory.CreateDirectory(Path.Combine(_ftp.Home, "browse", "holiday"));
            File.WriteAllText(Path.Combine(_ftp.Home, "browse", "index.htm"), "<html/>");
            // The browser connects in passive mode with /browse as the start folder, which it is
            // expected to open already selected.
            using (var browser = new FTPBrowser("127.0.0.1", FtpServer.User, FtpServer.Password, FtpServer.Port, FtpConnectionMode.Passive, "/browse"))
            {
                browser.Show();
                var folders = Ui.Find<TreeView>(browser, "_folders");
                TreeNode browse = folders.SelectedNode;
                Assert.Equal("browse", browse.Text);
                // Other tests add their own top-level folders to the shared Home, so this only
                // checks that browse is among the root's children.
                Assert.Contains("browse", folders.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                // Only folders become tree nodes; index.htm appears in the file list instead.
                Assert.Equal(new[] { "holiday" }, browse.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "index.htm" }, Ui.Find<ListView>(browser, "_files").Items.Cast<ListViewItem>().Select(i => i.Text));
                // The selected path is shown with a trailing slash.
                Assert.Equal("/browse/", Ui.Find<TextBox>(browser, "_selectedPath").Text);

                var menu = (ToolStripMenuItem)Ui.Find<MenuStrip>(browser, "_menuStrip").Items["_foldersToolStripMenuItem"];
                menu.ShowDropDown();
                // The handler acts only on the folder-name form, returning false for any other
                // form; it types the new name and confirms.
                Ui.WithModals(() => menu.DropDownItems["_newFolderToolStripMenuItem"].PerformClick(), form =>
                {
                    if (!(form is FTPBrowserEntityNameForm)) return false;
                    Ui.Find<TextBox>(form, "_entityName").Text = "summer";
                    Ui.Find<Button>(form, "_ok").PerformClick();
                    return true;
                });

                Assert.True(Directory.Exists(Path.Combine(_ftp.Home, "browse", "summer")));
                // The list is sorted because the new node's position among its siblings is not
                // part of the check.
                Assert.Equal(new[] { "holiday", "summer" }, browse.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(n => n));
                // The created folder becomes the selection, and OK then reports it as the chosen
                // path.
                Assert.Equal("summer", folders.SelectedNode.Text);
                Ui.Find<Button>(browser, "_ok").PerformClick();
                Assert.Equal(DialogResult.OK, browser.DialogResult);
                Assert.Equal("/browse/summer/", browser.SelectedFolderPath);
            }
        }
    }
}
