namespace GalsaDex.Applications.ImageGenius
{
	/// <summary>
	/// What the program is sold as: its product code (used by the update check), its name and the
	/// features it has.
	/// </summary>
	public class Edition
	{
		public string Code { get; set; } = "IGP";
		public string Name { get; set; } = "Image Genius";
		public bool FolderWatchersEnabled { get; set; } = true;
		public bool ParallelProcessingEnabled { get; set; } = true;
	}
}
