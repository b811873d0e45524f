using GalsaDex.Framework.Interfaces.Controls;

namespace GalsaDex.Applications.ImageGenius.Interfaces
{
	/// <summary>
	/// A wizard that builds a pipeline; Pipeline is null until it finishes, and again after Cancel.
	/// </summary>
	public interface IPipelineWizard : IWizard
	{
		IPipeline Pipeline { get; }
		IImageGeniusApplication ImageGeniusApplication { get; set; }
	}
}
