namespace GalsaDex.Applications.ImageGenius.Interfaces
{
	/// <summary>
	/// Names of the program's own clipboard formats.
	/// </summary>
	public static class ClipboardFormats
	{
		public const string PipelineFragment = "ImageGenius.PipelineFragment";
	}
}
