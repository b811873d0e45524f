/*
 * Pairs an Exif property tag with a string value, both fixed at construction and read-only
 * afterwards, and makes these pairs sortable by the tag's underlying integer value, so sorting a
 * collection of them puts them in ascending tag order.
 */
using System;

namespace GalsaDex.Framework.Imaging.Exif
{
    public class ExifPropertyTagValue: IComparable 
    {
        private ExifPropertyTags _tag = ExifPropertyTags.Artist;
        private string _value = "";

        public ExifPropertyTagValue(ExifPropertyTags tag, string value)
        {
            _tag = tag;
            _value = value;
        }

        public ExifPropertyTags Tag
        {
            get { return _tag; }
        }

        public string Value
        {
            get { return _value; }
        }

        #region IComparable Members

        /// <summary>
        /// obj must be an ExifPropertyTagValue, since it is cast directly; for example, tags with
        /// integer values 3 and 7 return -1, and equal tags return 0.
        /// </summary>
        public int CompareTo(object obj)
        {
            int thisPriority = (int)this._tag;
            int otherPriority = (int)((ExifPropertyTagValue)obj).Tag;

            if (thisPriority < otherPriority)
            {
                return -1;
            }
            else if (thisPriority > otherPriority)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        #endregion
    }
}
