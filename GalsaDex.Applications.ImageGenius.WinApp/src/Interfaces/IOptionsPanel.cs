using GalsaDex.Applications.ImageGenius.Interfaces;

namespace GalsaDex.Applications.ImageGenius.WinApp.Interfaces
{
	/// <summary>
	/// A page of the options dialog: it shows the settings, checks what the user entered
	/// (ValidateSettings throws with the reason to reject it) and writes them back.
	/// </summary>
	public interface IOptionsPanel
	{
		void LoadSettings(IImageGeniusSettings settings);
		void UpdateSettings(IImageGeniusSettings settings);
		void ValidateSettings();
	}
}
