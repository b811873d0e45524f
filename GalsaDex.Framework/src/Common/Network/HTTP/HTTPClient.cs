using System;
using System.IO;
using System.Net;
using System.Text;
using GalsaDex.Framework.Common.Events;
using GalsaDex.Framework.Interfaces.Common.Delegates;

namespace GalsaDex.Framework.Common.Network.HTTP
{
    /// <summary>
    /// Requests, posts and downloads over HTTP. Any answer other than 200 - OK fails with a
    /// WebException.
    /// </summary>
    public class HTTPClient
    {
        /// <summary>
        /// Raised as the body of a post is sent or a download is received.
        /// </summary>
        public event PercentProcessedChangedHandler PercentProcessedChanged;

        /// <summary>
        /// Raised once the request has been sent and before the answer is read.
        /// </summary>
        public event EventHandler WaitingForResponse;

        /// <summary>
        /// Requests the url and returns the answer as text. The reader drops a byte order mark.
        /// </summary>
        public string Get(string url)
        {
            return ReadText(GetResponse((HttpWebRequest)WebRequest.Create(url)));
        }

        /// <summary>
        /// Posts the data as multipart/form-data and returns the answer as text.
        /// </summary>
        public string Post(string url, HTTPPostData data)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "multipart/form-data; boundary=" + data.Boundary;
            byte[] body = data.GetBytes();
            request.ContentLength = body.Length;
            using (Stream requestStream = request.GetRequestStream())
            {
                Copy(new MemoryStream(body), requestStream, body.Length);
            }
            return ReadText(GetResponse(request));
        }

        /// <summary>
        /// Saves the answer to the url in the file, which is replaced if it exists.
        /// </summary>
        public void DownloadFile(string url, string path)
        {
            using (HttpWebResponse response = GetResponse((HttpWebRequest)WebRequest.Create(url)))
            using (FileStream file = File.Create(path))
            {
                Copy(response.GetResponseStream(), file, response.ContentLength);
            }
        }

        private HttpWebResponse GetResponse(HttpWebRequest request)
        {
            if (WaitingForResponse != null)
            {
                WaitingForResponse(this, EventArgs.Empty);
            }
            // Error statuses throw here already; the check below catches other answers such as 204.
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            if (response.StatusCode != HttpStatusCode.OK)
            {
                response.Close();
                throw new WebException("The server answered " + (int)response.StatusCode + " " + response.StatusDescription + ".", null, WebExceptionStatus.ProtocolError, response);
            }
            return response;
        }

        private static string ReadText(HttpWebResponse response)
        {
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Copies in 4 KB steps, reporting the share done when the length is known (not -1).
        /// </summary>
        private void Copy(Stream from, Stream to, long length)
        {
            byte[] buffer = new byte[4096];
            long done = 0;
            int read;
            while ((read = from.Read(buffer, 0, buffer.Length)) > 0)
            {
                to.Write(buffer, 0, read);
                done += read;
                if (length > 0 && PercentProcessedChanged != null)
                {
                    PercentProcessedChanged(this, new PercentProcessedChangedArgs((int)(done * 100 / length)));
                }
            }
        }
    }
}
