/*
 * Runs the update check and the error report against a local WebServer on port 8099, serving a
 * temporary data folder that Data fills with a versions.xml and a downloadable file. Each test
 * starts its own server and stops it in finally, so the next test can take the port again.
 * Background checks are awaited with a ManualResetEvent, and dialogs with Ui.WithModals. The last
 * test starts no server, so the check and the report must fail quietly or with a message.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GalsaDex.Framework.Common.Deployment;
using GalsaDex.Framework.Controls.Forms;
using GalsaDex.Stubs;
using Xunit;

namespace GalsaDex.Tests
{
    /// <summary>
    /// The update check and error reports against the stand-in web server, on the address the
    /// programs use when their app.config names none (127.0.0.1:8099).
    /// </summary>
    public class UpdateTests
    {
        /// <summary>A data folder whose versions.xml names the version given for JRP, with a file whose name the download URL escapes.</summary>
        static string Data(string version)
        {
            // Each call makes a fresh folder, so no two tests share versions.xml, downloads or
            // reports.
            string data = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(data, "downloads"));
            // The download's file name holds a space, so a download only succeeds if the name is
            // escaped in the URL and restored on disk.
            File.WriteAllText(Path.Combine(data, "versions.xml"), "<products><product code=\"JRP\" version=\"" + version + "\" file=\"update " + version + ".zip\" /></products>");
            File.WriteAllText(Path.Combine(data, "downloads", "update " + version + ".zip"), "the update");
            return data;
        }

        static WebServer Serve(string data)
        {
            var server = new WebServer(8099, data);
            server.Start();
            return server;
        }

        /// <summary>The version the programs compare with the server's is their plain version, as the server names it.</summary>
        [Fact]
        public void BothProgramsGiveTheirPlainVersion()
        {
            // Each program's assembly version must read the same as its informational version.
            foreach (var program in new[] { typeof(GalsaDex.Applications.ResizeMyPhotos.Forms.MainWindow).Assembly, typeof(GalsaDex.Applications.ImageGenius.WinApp.Forms.MainWindow).Assembly })
                Assert.Equal(program.GetName().Version.ToString(), program.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion);
        }

        [Fact]
        public void AutoUpdaterRaisesTheVersionTheServerNames()
        {
            var server = Serve(Data("9.8.7.6"));
            try
            {
                // The event may be raised off the test thread, so a ManualResetEvent carries it
                // back.
                var received = new ManualResetEvent(false);
                LatestVersionInfoReceivedEventArgs args = null;
                var updater = new AutoUpdater("JRP");
                updater.LatestVersionInfoReceived += (s, e) => { args = e; received.Set(); };
                updater.CheckForUpdatesNoUI();
                // Waits up to ten seconds; on timeout the test fails before args is read.
                Assert.True(received.WaitOne(10000));
                Assert.Equal("9.8.7.6", args.LatestVersionInfo.VersionNumber);
            }
            finally { server.Stop(); }
        }

        /// <summary>Runs CheckForUpdatesWithUI while the step acts on its dialog once it has checked.</summary>
        static string CheckWithUI(Action<Form> whenChecked)
        {
            string result = null;
            Ui.WithModals(() => result = new AutoUpdater("JRP").CheckForUpdatesWithUI(), form =>
            {
                // The step skips the dialog while its status still reads "Checking", so it acts
                // only once the result is shown.
                if (!(form is LatestVersionDialog) || Ui.Find<Label>(form, "_status").Text.StartsWith("Checking")) return false;
                whenChecked(form);
                return true;
            });
            return result;
        }

        [Fact]
        public void TheDialogDownloadsANewerVersion_AndOffersNothingForTheRunningOne()
        {
            // The server names the version the running program reports, so the dialog is expected
            // to offer nothing and the call to return null.
            var server = Serve(Data(Application.ProductVersion));
            try
            {
                Assert.Null(CheckWithUI(form =>
                {
                    Assert.StartsWith("You have the latest version", Ui.Find<Label>(form, "_status").Text);
                    Assert.False(Ui.Find<Button>(form, "_download").Visible);
                    Ui.Find<Button>(form, "_close").PerformClick();
                }));
            }
            finally { server.Stop(); }

            server = Serve(Data("99.0.0.0"));
            try
            {
                string downloaded = CheckWithUI(form =>
                {
                    // A failed download leaves the dialog open with its reason, so it is closed then.
                    Ui.Find<Label>(form, "_status").TextChanged += (s, e) => { if (((Label)s).Text.StartsWith("Unable")) form.Close(); };
                    Ui.Find<Button>(form, "_download").PerformClick();
                });
                // The returned path keeps the name with its space, and its contents match the
                // served file.
                Assert.Equal("update 99.0.0.0.zip", Path.GetFileName(downloaded));
                Assert.Equal("the update", File.ReadAllText(downloaded));
            }
            finally { server.Stop(); }
        }

        [Fact]
        public void ErrorReporterSendsTheReportTheServerStores()
        {
            string data = Data("1.0.0.0");
            var server = Serve(data);
            try
            {
                using (var dialog = new ErrorReporterDialog(new InvalidOperationException("Disk on fire"), "JRP"))
                {
                    // The dialog is filled in and sent from its Shown event, because ShowDialog
                    // blocks until it closes.
                    dialog.Shown += (s, e) =>
                    {
                        Ui.Find<TextBox>(dialog, "_comments").Text = "Saving photos";
                        Ui.Find<Button>(dialog, "_send").PerformClick();
                    };
                    Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                }
                // The server is expected to store each report as one file under a reports folder
                // in the data folder.
                string report = File.ReadAllText(Directory.GetFiles(Path.Combine(data, "reports")).Single());
                Assert.Contains("<errorMessage>Disk on fire</errorMessage>", report);
                Assert.Contains("<userComments>Saving photos</userComments>", report);
                Assert.Contains("<productCode>JRP</productCode>", report);
            }
            finally { server.Stop(); }
        }

        [Fact]
        public void WithoutTheServer_TheCheckSaysNothingAndTheReportCanNotBeSent()
        {
            var received = new ManualResetEvent(false);
            var updater = new AutoUpdater("JRP");
            updater.LatestVersionInfoReceived += (s, e) => received.Set();
            updater.CheckForUpdatesNoUI();
            // With no server on the port, no event is expected within three seconds.
            Assert.False(received.WaitOne(3000));

            using (var dialog = new ErrorReporterDialog(new Exception("boom"), "JRP"))
            {
                string message = null;
                dialog.Shown += (s, e) =>
                {
                    // The failure message box is closed with OK and its text kept; Don't Send then
                    // closes the dialog with Cancel.
                    message = Ui.AnswerMessageBoxes(() => Ui.Find<Button>(dialog, "_send").PerformClick()).SingleOrDefault();
                    Ui.Find<Button>(dialog, "_dontSend").PerformClick();
                };
                Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
                Assert.StartsWith("Unable to send the error report", message);
            }
        }
    }
}
