/*
 * Holds one field of an HTTP POST body: either a plain text name/value pair or a binary file part
 * with its content type and file name. The constructor used decides which fields are filled, the
 * others keep their defaults, and nothing can change afterwards.
 */
namespace GalsaDex.Framework.Common.Network.HTTP
{
    public class HTTPPostDataItem
    {
        private string _name = "";
        private string _valueAsString = "";
        /// <summary>
        /// Stays null for text items, unlike the other fields, which default to empty strings.
        /// </summary>
        private byte[] _valueAsBytes = null;
        private string _contentType = "";
        private string _filename = "";

        public HTTPPostDataItem(string name, string value)
        {
            _name = name;
            _valueAsString = value;
        }

        /// <summary>
        /// Stores the caller's array reference as given, without copying, and leaves ValueAsString
        /// empty.
        /// </summary>
        public HTTPPostDataItem(string name, byte[] value, string contentType, string filename)
        {
            _name = name;
            _valueAsBytes = value;
            _contentType = contentType;
            _filename = filename;
        }

        public string Name
        {
            get { return _name; }
        }

        public string ValueAsString
        {
            get { return _valueAsString; }
        }

        public byte[] ValueAsBytes
        {
            get { return _valueAsBytes; }
        }

        public string FileName
        {
            get { return _filename; }
        }

        public string ContentType
        {
            get { return _contentType; }
        }
    }
}
