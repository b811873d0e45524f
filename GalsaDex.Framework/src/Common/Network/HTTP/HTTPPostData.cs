using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GalsaDex.Framework.Common.Network.HTTP
{
    /// <summary>
    /// The items of a form post, written as multipart/form-data.
    /// </summary>
    public class HTTPPostData
    {
        private List<HTTPPostDataItem> _items = new List<HTTPPostDataItem>();
        private string _boundary = "----------" + Guid.NewGuid().ToString("N");

        public void AddData(string name, byte[] value, string contentType, string filename)
        {
            _items.Add(new HTTPPostDataItem(name, value, contentType, filename));
        }

        public void AddData(string name, string value)
        {
            _items.Add(new HTTPPostDataItem(name, value));
        }

        internal string Boundary
        {
            get { return _boundary; }
        }

        /// <summary>
        /// One part per item; the file name sent is the name without its folder. A text item is
        /// sent as a plain field, with no file name or content type.
        /// </summary>
        internal byte[] GetBytes()
        {
            MemoryStream body = new MemoryStream();
            foreach (HTTPPostDataItem item in _items)
            {
                if (item.ValueAsBytes == null)
                {
                    Write(body, "--" + _boundary + "\r\nContent-Disposition: form-data; name=\"" + item.Name + "\"\r\n\r\n" + item.ValueAsString + "\r\n");
                    continue;
                }
                Write(body, "--" + _boundary + "\r\nContent-Disposition: form-data; name=\"" + item.Name + "\"; filename=\""
                    + Path.GetFileName(item.FileName) + "\"\r\nContent-Type: " + item.ContentType + "\r\n\r\n");
                body.Write(item.ValueAsBytes, 0, item.ValueAsBytes.Length);
                Write(body, "\r\n");
            }
            Write(body, "--" + _boundary + "--\r\n");
            return body.ToArray();
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
