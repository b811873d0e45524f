/*
 * Image source that lets the user pick a folder through a folder browser and exposes it as the
 * processing path. GetProcessingPaths returns the internal list itself, which is empty until a
 * dialog is accepted and then holds at most one entry. Recursive, Tag and Selected are only stored
 * here for callers to read back.
 */
using System;
using System.Xml;
using System.Reflection;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using GalsaDex.Framework.Common.Reflection;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Common.Types;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;

namespace GalsaDex.Framework.Imaging.ImageProcessing.ImageSources
{
	public class FolderImageSource : IImageSource
	{
		#region Private Variables
		/// <summary>
		/// Holds zero or one path and is replaced as a whole on each successful pick.
		/// </summary>
		private List<IProcessingPath> _paths = new List <IProcessingPath>();
		private object _tag = null;
		private bool _selected = false;
		private bool _recursive = true;
		#endregion

		#region Public Constructors
		public FolderImageSource()
		{
		}
		#endregion

		#region IImageSource Members
		public string Name {
			get {return "Folder";}
		}
		public string Description {
			get {return "Select images to process by specifying a folder that contains the image files to process.";}
		}
		public string Details {
			get {return "";}
		}
		public bool SafeToGetProcessingPathsPriorToProcessing {
			get {return true;}
		}
		public bool ProcessingPathsCouldContainFolders {
			get {return true;}
		}
		public bool Recursive {
			get {return _recursive;}
			set {_recursive = value;}
		}

		public object Tag
		{
			get {return _tag;}
			set {_tag = value;}
		}
		public bool Selected
		{
			get {return _selected;}
			set {_selected = value;}
		}
		public Bitmap ImageSourceIcon
		{
			// Asks ReflectionUtils for the embedded icon on every read rather than keeping a copy.
			get {return ReflectionUtils.GetEmbeddedResourceBitmap(System.Reflection.Assembly.GetExecutingAssembly(), "FolderImageSourceIcon.gif");}
		}
		public List <IProcessingPath> GetProcessingPaths()
		{
			return _paths;
		}

		/// <summary>
		/// The folder from the latest accepted dialog replaces the previous one.
		/// </summary>
		public DialogResult ShowDialog(Control parent)
		{
			// Get the folder
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			dlg.Description = "Select a folder to process";
			dlg.ShowNewFolderButton = true;
			DialogResult res = dlg.ShowDialog();
			if (res == DialogResult.OK)
			{
				try
				{
					// The path is built before the list is cleared, so if construction throws, the
					// exception is swallowed and the earlier folder stays.
					IProcessingPath newPath = new ProcessingPath(dlg.SelectedPath, true);
					_paths.Clear ();
					_paths.Add (newPath);
				}
				catch (Exception)
				{
				}
			}
			// The result is returned even when the path could not be built, so OK does not
			// guarantee that a path was stored.
			return res;
		}

		public void Serialize(XmlTextWriter writer)
		{
		}
		public void Deserialize(string xml)
		{
		}
		#endregion
	}
}
