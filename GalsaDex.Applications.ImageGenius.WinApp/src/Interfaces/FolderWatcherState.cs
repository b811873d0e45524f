/*
 * Whether a folder watcher is switched off or actively running.
 */
namespace GalsaDex.Applications.ImageGenius.Interfaces
{
	public enum FolderWatcherState
	{
		Disabled,
		Running
	}
}
