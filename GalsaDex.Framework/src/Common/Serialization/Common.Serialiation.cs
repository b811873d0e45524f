/*
 * Converts Bitmap, Color, Font and DateTime values to strings and back using the converters that
 * TypeDescriptor finds for each type, so they can be stored as text. Each Serialize method pairs
 * with a Deserialize method that reverses it, and bitmaps also pass through a byte array and
 * Base64.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace GalsaDex.Framework.Common.Serialization
{
	public abstract class SerializationUtils
	{
        public static string SerializeBitmap(Bitmap bitmap)
        {
            TypeConverter tc = TypeDescriptor.GetConverter(bitmap.GetType());
            // The Bitmap converter turns the image into encoded image bytes, and Base64 then makes
            // those bytes storable as plain text.
            byte[] bitmapAsBytes = (byte[])tc.ConvertTo(bitmap, typeof(byte[]));
            return Convert.ToBase64String(bitmapAsBytes);
        }
        public static Bitmap DeserializeBitmap(string base64Bitmap)
        {
            // Input that is not valid Base64 throws here, before the converter is reached.
            byte[] bitmapAsBytes = Convert.FromBase64String(base64Bitmap);
            TypeConverter tc = TypeDescriptor.GetConverter(typeof(Bitmap));
            return (Bitmap)tc.ConvertFrom(bitmapAsBytes);
        }
        public static string SerializeColor(Color colour)
        {
            string result = "";
            TypeConverter tc = TypeDescriptor.GetConverter(colour);
            // The empty string is used only for its type, so the call asks the Color converter for
            // string output.
            result = tc.ConvertTo(colour, result.GetType()).ToString();
            return result;
        }
        public static Color DeserializeColor(string colour)
        {
            // White never reaches the caller: ConvertFrom either replaces it or throws on text it
            // cannot parse.
            Color result = Color.White;
            TypeConverter tc = TypeDescriptor.GetConverter(result);
            result = (Color)tc.ConvertFrom(colour);
            return result;
        }
        public static string SerializeFont(Font font)
        {
            string result = "";
            TypeConverter tc = TypeDescriptor.GetConverter(font);
            // The current culture is passed explicitly, so the text layout of size and style
            // follows the machine's culture settings.
            result = (tc.ConvertTo(null, System.Globalization.CultureInfo.CurrentCulture, font, result.GetType())).ToString();
            return result;
        }
        public static Font DeserializeFont(string font)
        {
            Font result = null;
            TypeConverter tc = TypeDescriptor.GetConverter(typeof(Font));
            result = (Font)tc.ConvertFrom(font);
            return result;
        }
        public static string SerializeDateTime(DateTime dateTime)
        {
            string result = "";
            TypeConverter tc = TypeDescriptor.GetConverter(dateTime);
            result = (tc.ConvertTo(dateTime, result.GetType())).ToString();
            return result;
        }
        public static DateTime DeserializeDateTime(string dateTime)
        {
            // The Now value is only a placeholder; the parsed DateTime replaces it, or the
            // converter throws.
            DateTime result = DateTime.Now;
            TypeConverter tc = TypeDescriptor.GetConverter(typeof(DateTime));
            result = (DateTime)tc.ConvertFrom(dateTime);
            return result;
        }
    }
}
