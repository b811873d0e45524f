/*
 * Translates FilePathComponent values to readable labels and back for callers that use type
 * converters, such as turning FileNameOnly into "File name only". ConvertTo and ConvertFrom share
 * the same six labels, so each label converts back to the value it came from. Any value or text
 * that matches none of the five specific cases resolves to FullFilePath.
 */
using System;
using System.ComponentModel;
using GalsaDex.Framework.IO.Analyzers;

namespace GalsaDex.Framework.IO.Converters
{
	public class FilePathComponentConverter : EnumConverter
	{
		#region Constructors

		/// <summary>
		/// The base EnumConverter handles every request these overrides pass on, using the enum
		/// type given here.
		/// </summary>
		public FilePathComponentConverter()
			: base(typeof(FilePathComponent))
		{
		}

		#endregion

		#region Methods

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(FilePathComponent))
			{
				return true;
			}

			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object valueToConvert, Type destinationType)
		{
			// Only enum-to-string is handled here; other destinations and value types go to the
			// base converter.
			if (destinationType == typeof(string) && valueToConvert is FilePathComponent)
			{
				FilePathComponent option = (FilePathComponent)valueToConvert;
				if (option == FilePathComponent.FileNameOnly)
				{
					return "File name only";
				}
				else if (option == FilePathComponent.FolderNameOnly)
				{
					return "Folder name only";
				}
				else if (option == FilePathComponent.FileExtension)
				{
					return "File extension";
				}
				else if (option == FilePathComponent.FileNameWithoutExtension)
				{
					return "File name without extension";
				}
				else if (option == FilePathComponent.Drive)
				{
					return "Drive";
				}
                else
                {
                    // FullFilePath and any value not matched above, such as an undefined numeric
                    // cast, get this label.
                    return "Full file path";
                }
			}

			return base.ConvertTo(context, culture, valueToConvert, destinationType);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object valueToConvert)
		{
			if (valueToConvert is string)
			{
				// Matching is exact and case-sensitive, so the text must equal what ConvertTo
				// returns.
				if (valueToConvert.ToString() == "File name only")
				{
					return FilePathComponent.FileNameOnly;
				}
				else if (valueToConvert.ToString() == "Folder name only")
				{
					return FilePathComponent.FolderNameOnly;
				}
				else if (valueToConvert.ToString() == "File extension")
				{
					return FilePathComponent.FileExtension;
				}
				else if (valueToConvert.ToString() == "File name without extension")
				{
					return FilePathComponent.FileNameWithoutExtension;
				}
				else if (valueToConvert.ToString() == "Drive")
				{
					return FilePathComponent.Drive;
				}
                else
                {
                    // Unmatched text, including an empty string, becomes FullFilePath instead of
                    // raising an error.
                    return FilePathComponent.FullFilePath;
                }
			}
            // Non-string input, including null, also yields FullFilePath instead of reaching the
            // base converter.
            return FilePathComponent.FullFilePath;
		}

		#endregion
	}
}
