/*
 * The settings contract the rest of the program uses. Every setting is a read-write property
 * except RecentFileList, which is get-only. AddToRecentFileList and RemoveFromRecentFileList
 * change that list, and in ImageGeniusSettings they raise RecentFileListChanged. Save writes
 * everything out, but the interface has no Load, so reading settings back goes through the
 * concrete class.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace GalsaDex.Applications.ImageGenius.Interfaces
{
	/// <summary>
	/// The user's settings, kept in Settings.xml.
	/// </summary>
	public interface IImageGeniusSettings
	{
		event EventHandler RecentFileListChanged;

		string InterfaceCultureCode { get; set; }
		Font InterfaceFont { get; set; }
		string LastOpenedFolderPath { get; set; }
		string LastSavedFolderPath { get; set; }
		string PipelineSaveFolderPath { get; set; }
		string PluginsFolderPath { get; set; }
		string ShowMeImagePath { get; set; }
		bool AutomaticallyCheckForUpdates { get; set; }
		bool PipelinesSnapToGrid { get; set; }
		Size PipelinesGridSize { get; set; }
		int PipelinesInfinateLoopProtectionLimit { get; set; }
		int FlowChartItemWidth { get; set; }
		int FlowChartItemHeight { get; set; }
		int DistanceBetweenItems { get; set; }
		int FolderWatcherMinimumDiskSpaceMB { get; set; }
		bool ShowImagesToProcessThumbnail { get; set; }
		int ImagesToProcessThumbnailWidth { get; set; }
		int ImagesToProcessThumbnailHeight { get; set; }
		string ImagesToProcessThumbnailCacheFolderPath { get; set; }
		bool ClearImageCacheOnExit { get; set; }
		IList<string> RecentFileList { get; }

		void AddToRecentFileList(string filePath);
		void RemoveFromRecentFileList(string filePath);
		void Save(string filePath);
	}
}
