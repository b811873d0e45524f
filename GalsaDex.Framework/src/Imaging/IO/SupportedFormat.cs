using System;
using System.Collections;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Interfaces.Imaging.IO;

namespace GalsaDex.Framework.Imaging.IO
{
	/// <summary>
	/// A supported file format.
	/// </summary>
	public class SupportedFormat : ISupportedFormat
	{
		/// <summary>
		/// The file extensions to identify the file format.
		/// <para>Please note that all the file extensions are formatted automatically to lower case and so case-sensitive matching is not necessary.</para>
		/// </summary>
		private ArrayList _extensions = new ArrayList();
		
		/// <summary>
		/// A description of the file extension.
		/// </summary>
		private string _description = "";
		
		/// <summary>
		/// A boolean property indicating whether the <see cref="ImageReader"/> class can open files in this file format.
		/// </summary>
		private bool _canOpen = false;
		
		/// <summary>
		/// A boolean property indicating whether the <see cref="ImageWriter"/> class can save files in this file format.
		/// </summary>
		private bool _canSave = false;

		private SupportedFormatLoader _loader = SupportedFormatLoader.UseDotNet;
		private SupportedFormatLoader _fastLoader = SupportedFormatLoader.UseDotNet;

		/// <summary>
		/// The constructor gets all the details it needs to setup a <see cref="SupportedFormat"/>.
		/// </summary>
		/// <param name="extensions">An array of the file extensions to identify that this image file format is correct.</param>
		/// <param name="description">The description of the file extensions in the <see cref="SupportedFormat"/>.</param>
		/// <param name="canOpen">A boolean value indicating whether the <see cref="ImageReader"/> class can open files in this file format.</param>
		/// <param name="canSave">A boolean value indicating whether the <see cref="ImageWriter"/> class can save files in this file format.</param>
		/// <param name="loader">The loader to use for loading and saving of this format in <see cref="ImageReader"/> and <see cref="ImageWriter"/>.</param>
		/// <param name="fastLoader">The fast loader to use for loading of this format in <see cref="ImageReader"/>.</param>
		public SupportedFormat(string[] extensions, string description, bool canOpen, bool canSave, SupportedFormatLoader loader, SupportedFormatLoader fastLoader)
		{
			// A null array throws NullReferenceException here before this check, so the message
			// covers only an empty array.
			if(extensions.Length == 0)
				throw new Exception("The supported format must have at least one file extension associated with it.");
			
			// Extensions are stored lower case with a leading dot, so "JPG" and ".jpg" both become
			// ".jpg". Duplicates are kept.
			foreach(string extension in extensions)
			{
				// Get the lower case version of the extension
				string ext = extension.ToLower();

				// append a full stop if it is missing
				if(!ext.StartsWith("."))
					ext = "." + ext;
			
				// Now add the extension
				_extensions.Add(ext);
			}
			// Set the description of this supported file format
			_description = description;

			// set the open and save flags
			_canOpen = canOpen;
			_canSave = canSave;

			// set the loader
			_loader = loader;
			_fastLoader = fastLoader;
		}

		/// <summary>
		/// Return the list of file extensions which this support file format supports.
		/// </summary>
		/// <returns>An array of file extensions for this file format.</returns>
		public string[] Extensions
		{
			// A new array is built on each call, so callers can change it without affecting the
			// stored list.
			get{ return (string[])_extensions.ToArray(typeof(string));}
		}

		/// <summary>
		/// The description of the supported file format.
		/// </summary>
		public string Description
		{
			get{ return _description;}
		}

		/// <summary>
		/// Boolean which indicates whether this supported file format can be opened.
		/// </summary>
		public bool CanOpen
		{
			get{ return _canOpen;}
		}

		/// <summary>
		/// Boolean which indicates whether this supported file format can be saved.
		/// </summary>
		public bool CanSave
		{
			get{ return _canSave;}
		}

		/// <summary>
		/// The loader to use for loading and saving of this format in <see cref="ImageReader"/> and <see cref="ImageWriter"/>.
		/// </summary>
		public SupportedFormatLoader Loader
		{
			get{ return _loader;}
		}

		/// <summary>
		/// The fast loader to use for loading of this format in <see cref="ImageReader"/>.
		/// </summary>
		public SupportedFormatLoader FastLoader
		{
			get{ return _fastLoader;}
		}

		/// <summary>
		/// Check whether a supported file format contains a specific file extension (extensions are not case sensitive).
		/// </summary>
		/// <param name="extension">An extension to search the supported file format for.</param>
		/// <returns>A boolean value stating whether the supported file format contains the extension.</returns>
		public bool ContainsExtension(string extension)
		{
			// Convert the passed in parameter to lower case
			extension = extension.ToLower();

			// Add a full stop if it is missing
			if(!extension.StartsWith("."))
				extension = "." + extension;
			
			// Loop through the existing extensions
			foreach(string ext in _extensions)
			{
				// Check to see if the extension matches an existing extension
				if(ext.ToLower() == extension)
					return true;
			}
			
			// if we get here then we didn't find the specific extension so return false
			return false;
		}

		/// <summary>
		/// Overridden ToString method to display the supported format as a user readable text string.
		/// </summary>
		/// <returns>A string representing the supported file format.</returns>
		public override string ToString()
		{
			string ext = "";

			// add the extensions each prepended with a star so that they 
			// appear correctly in the Save and Open dialogs
			foreach(string extension in _extensions)
			{
				// Each extension becomes "*.ext, ", giving the pattern style the Open and Save
				// dialogs show; for example, "JPEG (*.jpg, *.jpeg)".
				ext = ext + "*" + extension + ", ";
			}

			// clean up the end of the string getting rid of the extra chars
			ext = ext.TrimEnd(", ".ToCharArray());

			// add brackets around the extensions
			ext = " (" + ext + ")";

			return _description + ext;
		}

		/// <summary>
		/// Type specific Equal method which tests whether this instance is 'equal' to another instance.
		/// </summary>
		/// <param name="obj">An object with which to compare this instance with.</param>
		/// <returns>Whether or not this instance is 'equal' to the one specified in obj.</returns>
		public override bool Equals(object obj)
		{
			bool areEqual = false;
			SupportedFormat format = obj as SupportedFormat;

			if(format == null) return false;

			// lengths of the extensions must match
			if(Extensions.Length != format.Extensions.Length) return false;

			// CanOpen flags must match
			if(CanOpen != format.CanOpen) return false;

			// CanSave flags much match
			if(CanSave != format.CanSave) return false;

			// Compare all the extensions for equality
			areEqual = true;
			for(int i  = 0; i < Extensions.Length; i++)
			{
				// Both Extensions reads build a new array each time, so this loop allocates arrays
				// on every pass.
				if(Extensions[i] != format.Extensions[i])
				{
					areEqual = false;
					break;
				}
			}

			return areEqual;
		}

		/// <summary>
		/// Type specific GetHashCode method to generate an id which identifies this instance.
		/// </summary>
		/// <returns>A hash code for this instance.</returns>
		public override int GetHashCode()
		{
			// The hash comes from the object's identity, so two instances that Equals treats as
			// equal can still have different hashes.
			return base.GetHashCode ();
		}
	}
}
