using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;

namespace GalsaDex.Framework.Imaging.Exif
{
	/// <summary>
	/// Reads, writes and copies the EXIF properties a bitmap carries as GDI+ property items.
	/// Text is stored as ASCII, the user comment with its ASCII character code prefix, and the
	/// orientation as a short. Under Mono, only images read from JPEG, PNG or TIFF data can hold
	/// properties.
	/// </summary>
	public static class ExifProperties
	{
		private const short TypeAscii = 2;
		private const short TypeShort = 3;
		private const short TypeUndefined = 7;
		private static readonly byte[] _asciiCode = Encoding.ASCII.GetBytes("ASCII\0\0\0");

		/// <summary>
		/// Copies every property of the source onto the destination; properties the destination
		/// cannot take are skipped.
		/// </summary>
		public static void CopyImageProperties(Bitmap source, Bitmap destination)
		{
			foreach (PropertyItem item in source.PropertyItems)
			{
				try
				{
					destination.SetPropertyItem(item);
				}
				catch (Exception)
				{
				}
			}
		}

		public static void SetImageProperty(Bitmap bitmap, ExifPropertyTags tag, string value)
		{
			PropertyItem item = (PropertyItem)FormatterServices.GetUninitializedObject(typeof(PropertyItem));
			item.Id = (int)tag;
			if (tag == ExifPropertyTags.Orientation)
			{
				item.Type = TypeShort;
				item.Value = BitConverter.GetBytes(ushort.Parse(value, CultureInfo.InvariantCulture));
			}
			else if (tag == ExifPropertyTags.ExifUserComment)
			{
				item.Type = TypeUndefined;
				byte[] text = Encoding.ASCII.GetBytes(value);
				item.Value = new byte[_asciiCode.Length + text.Length];
				_asciiCode.CopyTo(item.Value, 0);
				text.CopyTo(item.Value, _asciiCode.Length);
			}
			else
			{
				item.Type = TypeAscii;
				item.Value = Encoding.ASCII.GetBytes(value + "\0");
			}
			item.Len = item.Value.Length;
			try
			{
				bitmap.SetPropertyItem(item);
			}
			catch (NotSupportedException)
			{
				// libgdiplus keeps properties only on images read from JPEG, PNG or TIFF data;
				// any other bitmap is left without the property.
			}
		}

		/// <summary>
		/// The property as text, or an empty string when the bitmap does not have it.
		/// </summary>
		public static string GetImageProperty(Bitmap bitmap, ExifPropertyTags tag)
		{
			if (Array.IndexOf(bitmap.PropertyIdList, (int)tag) < 0)
				return "";

			PropertyItem item = bitmap.GetPropertyItem((int)tag);
			byte[] value = item.Value ?? new byte[0];
			switch (item.Type)
			{
				case TypeShort:
					return value.Length >= 2 ? BitConverter.ToUInt16(value, 0).ToString(CultureInfo.InvariantCulture) : "";
				case TypeUndefined:
					int start = value.Length >= _asciiCode.Length && tag == ExifPropertyTags.ExifUserComment ? _asciiCode.Length : 0;
					return Encoding.ASCII.GetString(value, start, value.Length - start).TrimEnd('\0', ' ');
				default:
					return Encoding.ASCII.GetString(value).TrimEnd('\0');
			}
		}

		/// <summary>
		/// Every property the bitmap holds as text, ordered by tag: numbers as numbers, fractions
		/// as decimals; binary data is left out.
		/// </summary>
		public static ExifPropertyTagValue[] GetAllImagePropertiesForDisplay(Bitmap bitmap)
		{
			System.Collections.Generic.List<ExifPropertyTagValue> values = new System.Collections.Generic.List<ExifPropertyTagValue>();
			foreach (PropertyItem item in bitmap.PropertyItems)
			{
				byte[] value = item.Value ?? new byte[0];
				string text = null;
				switch (item.Type)
				{
					case TypeAscii:
						text = Encoding.ASCII.GetString(value).TrimEnd('\0');
						break;
					case TypeShort:
						text = value.Length >= 2 ? BitConverter.ToUInt16(value, 0).ToString(CultureInfo.InvariantCulture) : null;
						break;
					case 4:
						text = value.Length >= 4 ? BitConverter.ToUInt32(value, 0).ToString(CultureInfo.InvariantCulture) : null;
						break;
					case 9:
						text = value.Length >= 4 ? BitConverter.ToInt32(value, 0).ToString(CultureInfo.InvariantCulture) : null;
						break;
					case 5:
						if (value.Length >= 8 && BitConverter.ToUInt32(value, 4) != 0)
							text = ((double)BitConverter.ToUInt32(value, 0) / BitConverter.ToUInt32(value, 4)).ToString(CultureInfo.InvariantCulture);
						break;
					case 10:
						if (value.Length >= 8 && BitConverter.ToInt32(value, 4) != 0)
							text = ((double)BitConverter.ToInt32(value, 0) / BitConverter.ToInt32(value, 4)).ToString(CultureInfo.InvariantCulture);
						break;
					case TypeUndefined:
						if (item.Id == (int)ExifPropertyTags.ExifUserComment)
							text = GetImageProperty(bitmap, ExifPropertyTags.ExifUserComment);
						break;
				}
				if (text != null)
					values.Add(new ExifPropertyTagValue((ExifPropertyTags)item.Id, text));
			}
			values.Sort();
			return values.ToArray();
		}

		public static void RemoveProperty(Bitmap bitmap, ExifPropertyTags tag)
		{
			if (Array.IndexOf(bitmap.PropertyIdList, (int)tag) >= 0)
				bitmap.RemovePropertyItem((int)tag);
		}

		public static void RemoveAllProperties(Bitmap bitmap)
		{
			foreach (int id in bitmap.PropertyIdList)
				bitmap.RemovePropertyItem(id);
		}

		/// <summary>
		/// Removes the embedded thumbnail: its image data and the tags that describe it
		/// (0x5000 to 0x501B).
		/// </summary>
		public static void RemoveThumbnailProperties(Bitmap bitmap)
		{
			foreach (int id in bitmap.PropertyIdList)
			{
				if (id >= 0x5000 && id <= 0x501B)
					bitmap.RemovePropertyItem(id);
			}
		}

		/// <summary>
		/// Reads an EXIF date, "yyyy:MM:dd HH:mm:ss"; text in another form is read as a date in the
		/// current culture. No text (the image has no such property) gives the present time.
		/// </summary>
		public static DateTime FormatExifDateTime(string exifDateTime)
		{
			DateTime result;
			if (exifDateTime.Trim('\0', ' ').Length == 0)
				return DateTime.Now;
			if (DateTime.TryParseExact(exifDateTime.Trim('\0', ' '), "yyyy:MM:dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
				return result;
			return DateTime.Parse(exifDateTime);
		}
	}
}
