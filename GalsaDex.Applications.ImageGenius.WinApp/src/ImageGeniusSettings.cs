/*
 * Holds the user's settings as properties with defaults, plus a recent-file list with the newest
 * entry first and at most ten entries. Save and Load both walk the writable public properties
 * found by SettingProperties and turn each value to and from text with its type's TypeConverter in
 * the invariant culture. A new writable property is therefore saved and loaded with no other
 * change. Adding or removing a recent file raises RecentFileListChanged, but Load refills the list
 * without raising it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Xml;
using GalsaDex.Applications.ImageGenius.Interfaces;

namespace GalsaDex.Applications.ImageGenius
{
	/// <summary>
	/// Settings.xml holds one element per setting, its value written by the setting type's
	/// converter in the invariant culture, and a RecentFile element per recent file.
	/// </summary>
	public class ImageGeniusSettings : IImageGeniusSettings
	{
		private const int RecentFileListLength = 10;
		private List<string> _recentFileList = new List<string>();

		public event EventHandler RecentFileListChanged;

		public string InterfaceCultureCode { get; set; } = "";
		public Font InterfaceFont { get; set; } = new Font("Tahoma", 8.25f);
		public string LastOpenedFolderPath { get; set; } = "";
		public string LastSavedFolderPath { get; set; } = "";
		public string PipelineSaveFolderPath { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
		public string PluginsFolderPath { get; set; } = Path.Combine(System.Windows.Forms.Application.StartupPath, "Plugins");
		public string ShowMeImagePath { get; set; } = "";
		public bool AutomaticallyCheckForUpdates { get; set; } = true;
		public bool PipelinesSnapToGrid { get; set; } = true;
		public Size PipelinesGridSize { get; set; } = new Size(10, 10);
		public int PipelinesInfinateLoopProtectionLimit { get; set; } = 1000;
		public int FlowChartItemWidth { get; set; } = 120;
		public int FlowChartItemHeight { get; set; } = 40;
		public int DistanceBetweenItems { get; set; } = 20;
		public int FolderWatcherMinimumDiskSpaceMB { get; set; } = 100;
		public bool ShowImagesToProcessThumbnail { get; set; } = true;
		public int ImagesToProcessThumbnailWidth { get; set; } = 120;
		public int ImagesToProcessThumbnailHeight { get; set; } = 120;
		public string ImagesToProcessThumbnailCacheFolderPath { get; set; } = Path.Combine(Path.GetTempPath(), "ImageGeniusThumbnails");
		public bool ClearImageCacheOnExit { get; set; } = false;

		/// <summary>
		/// Returns the live list itself, so callers who change it directly skip the ten-entry cap
		/// and the change event.
		/// </summary>
		public IList<string> RecentFileList { get { return _recentFileList; } }

		/// <summary>
		/// Puts the path first, dropping an earlier entry for it and the oldest past ten.
		/// </summary>
		public void AddToRecentFileList(string filePath)
		{
			// Matching is by exact, case-sensitive string equality. For example, adding "k" to a
			// full list a..j inserts it at index 0, giving eleven entries, and RemoveAt(10) then
			// drops "j". Adding "c" instead moves it to the front and the count stays ten.
			_recentFileList.Remove(filePath);
			_recentFileList.Insert(0, filePath);
			if (_recentFileList.Count > RecentFileListLength)
				_recentFileList.RemoveAt(RecentFileListLength);
			OnRecentFileListChanged();
		}

		public void RemoveFromRecentFileList(string filePath)
		{
			// The event is raised only when an entry was actually removed.
			if (_recentFileList.Remove(filePath))
				OnRecentFileListChanged();
		}

		private void OnRecentFileListChanged()
		{
			if (RecentFileListChanged != null)
				RecentFileListChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// CanWrite leaves out the get-only RecentFileList, which Save writes separately as
		/// RecentFile elements.
		/// </summary>
		private static IEnumerable<PropertyInfo> SettingProperties()
		{
			foreach (PropertyInfo property in typeof(ImageGeniusSettings).GetProperties())
				if (property.CanWrite)
					yield return property;
		}

		public void Save(string filePath)
		{
			XmlTextWriter writer = new XmlTextWriter(filePath, System.Text.Encoding.UTF8);
			writer.Formatting = Formatting.Indented;
			writer.WriteStartElement("Settings");
			foreach (PropertyInfo property in SettingProperties())
				writer.WriteElementString(property.Name, TypeDescriptor.GetConverter(property.PropertyType).ConvertToInvariantString(property.GetValue(this, null)));
			foreach (string recentFile in _recentFileList)
				writer.WriteElementString("RecentFile", recentFile);
			writer.WriteEndElement();
			writer.Close();
		}

		/// <summary>
		/// Settings missing from the file keep their defaults.
		/// </summary>
		public void Load(string filePath)
		{
			XmlDocument document = new XmlDocument();
			// With no resolver, loading does not fetch external resources such as a referenced
			// DTD.
			document.XmlResolver = null;
			document.Load(filePath);
			foreach (PropertyInfo property in SettingProperties())
			{
				XmlNode node = document.DocumentElement.SelectSingleNode(property.Name);
				if (node != null)
					property.SetValue(this, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(node.InnerText), null);
			}
			// Entries are restored in file order with no ten-entry cap and without raising
			// RecentFileListChanged.
			_recentFileList.Clear();
			foreach (XmlNode node in document.DocumentElement.SelectNodes("RecentFile"))
				_recentFileList.Add(node.InnerText);
		}
	}
}
