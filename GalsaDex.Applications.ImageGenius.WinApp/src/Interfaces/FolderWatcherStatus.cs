/*
 * What a folder watcher is doing: waiting, processing, or in error.
 */
namespace GalsaDex.Applications.ImageGenius.Interfaces
{
	public enum FolderWatcherStatus
	{
		Waiting,
		Processing,
		Error
	}
}
