/*
 * Tests the HTTP and mail steps of an image-processing workflow against local servers, over a temp
 * folder holding two generated PNGs. Each test builds a chain with Run. Run saves the chain to
 * XML, loads it back and runs it, so every step's settings must also survive that round trip. The
 * in-process WebServer records each request so a test can inspect paths, content types and bodies
 * after the run. Mail tests start an external SMTP process on port 25 and read the messages it
 * stores from the Maildir's new folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using GalsaDex.Framework.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.IO.Processors;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using Xunit;

namespace GalsaDex.Tests
{
    public class NetworkTests
    {
        const string Site = "http://127.0.0.1:8131/";

        /// <summary>An HttpListener on 127.0.0.1:8131 that records each request. /missing answers 404,
        /// /nothing 204, /files/NAME a text made from NAME, anything else "ok".</summary>
        sealed class WebServer : IDisposable
        {
            /// <summary>
            /// Disposing closes this listener, which makes the blocked GetContext call throw and
            /// ends the serving thread.
            /// </summary>
            readonly HttpListener _listener = new HttpListener();
            /// <summary>
            /// Each entry holds the path with query, the request content type and the raw body
            /// bytes, in arrival order.
            /// </summary>
            public readonly List<Tuple<string, string, byte[]>> Requests = new List<Tuple<string, string, byte[]>>();

            public WebServer()
            {
                _listener.Prefixes.Add(Site);
                _listener.Start();
                // The thread is a background thread, so a listener left running cannot keep the
                // test process alive.
                new Thread(Serve) { IsBackground = true }.Start();
            }

            /// <summary>
            /// The name is repeated 1000 times to give a body of some size: "Photo1.txt" gives 16
            /// characters per line and 16000 bytes in all.
            /// </summary>
            public static string FileText(string name) { return string.Concat(Enumerable.Repeat("file " + name + "\n", 1000)); }

            void Serve()
            {
                while (true)
                {
                    HttpListenerContext context;
                    // Any failure, including the one raised once Dispose has closed the listener,
                    // stops serving for good.
                    try { context = _listener.GetContext(); } catch (Exception) { return; }
                    var body = new MemoryStream();
                    // The whole body is read before answering, so a client's upload completes
                    // before it gets the status.
                    context.Request.InputStream.CopyTo(body);
                    string path = context.Request.Url.PathAndQuery;
                    // The lock keeps the serving thread's Add from overlapping another thread
                    // touching the list.
                    lock (Requests) Requests.Add(Tuple.Create(path, context.Request.ContentType, body.ToArray()));
                    // Substring(7) drops the "/files/" prefix: "/files/Photo1.txt" answers
                    // FileText("Photo1.txt").
                    byte[] answer = Encoding.UTF8.GetBytes(path.StartsWith("/files/") ? FileText(path.Substring(7)) : "ok");
                    context.Response.StatusCode = path == "/missing" ? 404 : path == "/nothing" ? 204 : 200;
                    // Only a 200 answer gets a body; the 404 and 204 answers close with none.
                    if (context.Response.StatusCode == 200) context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
            }

            public void Dispose() { _listener.Close(); }
        }

        /// <summary>A folder with Photo1.png and Photo2.png.</summary>
        static string Photos()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            ImagingProcessorTests.Draw().Save(Path.Combine(folder, "Photo1.png"));
            ImagingProcessorTests.Draw(40, 80).Save(Path.Combine(folder, "Photo2.png"));
            return folder;
        }

        /// <summary>Start → the operations → End, saved to XML and loaded back, run over the folder.</summary>
        static void Run(string folder, params IOperation[] operations)
        {
            // Start is first and End is last, with each given operation linked to the one before
            // it in argument order.
            var workFlow = new ImageProcessingWorkFlow(new VariableCollection());
            IWorkFlowItem previous = new WorkFlowItem(new StartOperation());
            workFlow.FirstItem = previous;
            foreach (IOperation operation in operations)
            {
                var item = new WorkFlowItem(operation);
                workFlow.Link(previous, item);
                previous = item;
            }
            workFlow.Link(previous, new WorkFlowItem(new EndOperation()));
            // The workflow is run from the loaded copy, so a setting that is not written to the
            // XML is lost before the run.
            string file = Path.GetTempFileName();
            workFlow.SaveXml(file);
            var loaded = new ImageProcessingWorkFlow(new VariableCollection());
            loaded.LoadXml(file);
            new ImageProcessingWorkFlowRunner(loaded, ImageProcessingErrorMode.StopProcessing, RunningMode.Full)
                .Run(new List<object> { new ProcessingPath(folder, true) });
        }

        [Fact]
        public void HTTPDownloadFileSavesWhatTheServerSendsForEachImage()
        {
            string photos = Photos();
            string saved = Path.Combine(photos, "downloads");
            Directory.CreateDirectory(saved);
            using (new WebServer())
                Run(photos, new HTTPDownloadFile(Site + "files/[OriginalFilenameNoExt].txt", Path.Combine(saved, "[OriginalFilenameNoExt].txt")));

            // Exactly the two files exist, so no extra or misnamed download was written.
            Assert.Equal(new[] { "Photo1.txt", "Photo2.txt" }, Directory.GetFiles(saved).Select(Path.GetFileName).OrderBy(f => f));
            Assert.Equal(WebServer.FileText("Photo1.txt"), File.ReadAllText(Path.Combine(saved, "Photo1.txt")));
        }

        [Fact]
        public void HTTPPostFilePostsEachImageAsMultipartFormData()
        {
            string photos = Photos();
            using (var server = new WebServer())
            {
                Run(photos, new HTTPPostFile(Site + "upload", "picture", "[OriginalFullPath]", "image/png"));

                var names = new List<string>();
                foreach (var request in server.Requests)
                {
                    Assert.Equal("/upload", request.Item1);
                    Assert.StartsWith("multipart/form-data; boundary=", request.Item2);
                    string boundary = request.Item2.Substring("multipart/form-data; boundary=".Length);
                    // Code page 28591 is Latin-1, which maps each byte to one character, so binary
                    // PNG data compares exactly as a string.
                    string body = Encoding.GetEncoding(28591).GetString(request.Item3);
                    // The part header runs up to and including the first blank line.
                    string header = body.Substring(0, body.IndexOf("\r\n\r\n") + 4);
                    string name = header.Contains("\"Photo1.png\"") ? "Photo1.png" : "Photo2.png";
                    names.Add(name);
                    Assert.Equal("--" + boundary + "\r\nContent-Disposition: form-data; name=\"picture\"; filename=\"" + name + "\"\r\nContent-Type: image/png\r\n\r\n", header);
                    string photo = Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(Path.Combine(photos, name)));
                    // The body must be exactly one part, the file's raw bytes, then the closing
                    // boundary, with no other form fields.
                    Assert.Equal(header + photo + "\r\n--" + boundary + "--\r\n", body);
                }
                // Each photo must be posted once: two requests, one per name.
                Assert.Equal(new[] { "Photo1.png", "Photo2.png" }, names.OrderBy(n => n));
            }
        }

        [Fact]
        public void HTTPRequestUrlRequestsTheUrlForEachImage_AddingTheScheme()
        {
            using (var server = new WebServer())
            {
                // The URL has no scheme; the requests still reaching the server show the step
                // added one, and the placeholder sits in the query.
                Run(Photos(), new HTTPRequestUrl("127.0.0.1:8131/seen?file=[OriginalFileName]"));
                Assert.Equal(new[] { "/seen?file=Photo1.png", "/seen?file=Photo2.png" }, server.Requests.Select(r => r.Item1).OrderBy(p => p));
            }
        }

        [Fact]
        public void AnAnswerOtherThan200FailsTheStep()
        {
            using (new WebServer())
            {
                // Under StopProcessing, a failing request surfaces as a ProcessingException
                // carrying the URL and status.
                var missing = Assert.Throws<ProcessingException>(() => Run(Photos(), new HTTPRequestUrl(Site + "missing")));
                Assert.Contains("Unable to make the request to '" + Site + "missing'", missing.Message);
                Assert.Contains("404", missing.Message);
                // A 204 is also a failure, so only a 200 answer counts as success.
                var nothing = Assert.Throws<ProcessingException>(() => Run(Photos(), new HTTPRequestUrl(Site + "nothing")));
                Assert.Contains("204", nothing.Message);
            }
        }

        /// <summary>Debian's aiosmtpd on 127.0.0.1:25 (SendEmail gives only the host), storing mail in a Maildir.</summary>
        static Process StartMailServer(string maildir)
        {
            // SendEmail is given only a host, so the server must listen on port 25.
            return FtpServer.Start("-m aiosmtpd -n -l 127.0.0.1:25 -c aiosmtpd.handlers.Mailbox " + maildir, 25);
        }

        static string[] Mails(string maildir)
        {
            // Only the new folder is read, where the Maildir holds messages not yet moved
            // elsewhere.
            return Directory.GetFiles(Path.Combine(maildir, "new")).Select(File.ReadAllText).ToArray();
        }

        [Fact]
        public void SendEmailSendsOneMailPerImage_OrOneWithAllImagesAtTheEnd()
        {
            string photos = Photos();
            string maildir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Process server = StartMailServer(maildir);
            try
            {
                var perImage = new SendEmail { SMTPServer = "127.0.0.1", ToAddress = "album@example.com", FromAddress = "camera@example.com", FromName = "Camera", Subject = "New photo [OriginalFileName]", Body = "Attached.", AttachmentPath = "[OriginalFullPath]" };
                Run(photos, perImage);
                // Ordering by whether the text contains "Photo2.png" puts the Photo1 mail first,
                // since false sorts before true.
                string[] mails = Mails(maildir).OrderBy(m => m.Contains("Photo2.png")).ToArray();
                Assert.Equal(2, mails.Length);
                for (int i = 0; i < 2; i++)
                {
                    string name = "Photo" + (i + 1) + ".png";
                    Assert.Contains("X-RcptTo: album@example.com", mails[i]);
                    Assert.Contains("X-MailFrom: camera@example.com", mails[i]);
                    Assert.Contains("Subject: New photo " + name, mails[i]);
                    Assert.Contains("Attached.", mails[i]);
                    Assert.Contains("name=" + name, mails[i]);
                    // Each mail must carry only its own image, so none is sent with both.
                    Assert.DoesNotContain(i == 0 ? "Photo2.png" : "Photo1.png", mails[i]);
                }

                // The first run's mails are removed so Single below sees only the mail from the
                // second run.
                foreach (string mail in Directory.GetFiles(Path.Combine(maildir, "new"))) File.Delete(mail);
                // With ApplyEveryTime off and ApplyAfterProcessing on, one mail is expected after
                // all images, attaching both.
                var atTheEnd = new SendEmail { SMTPServer = "127.0.0.1", ToAddress = "album@example.com", FromAddress = "camera@example.com", Subject = "All photos", AttachmentPath = "[OriginalFullPath]", ApplyEveryTime = false, ApplyAfterProcessing = true };
                Run(photos, atTheEnd);
                string end = Mails(maildir).Single();
                Assert.Contains("Subject: All photos", end);
                Assert.Contains("name=Photo1.png", end);
                Assert.Contains("name=Photo2.png", end);
            }
            finally
            {
                // The server is killed even when an assertion fails, so port 25 is free for the
                // next mail test.
                server.Kill();
                server.WaitForExit();
            }
        }

        [Fact]
        public void SendEmailRejectsAnInvalidAddress()
        {
            // No mail server is started here, so the failure comes from the address check, with
            // this exact message.
            var invalid = Assert.Throws<ProcessingException>(() => Run(Photos(), new SendEmail { SMTPServer = "127.0.0.1", ToAddress = "album at example.com", FromAddress = "camera@example.com" }));
            Assert.Equal("Unable to send email because the 'To Address' ('album at example.com') is invalid.", invalid.Message);
        }
    }
}
