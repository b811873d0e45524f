/*
 * Declares two enums: RunningMode with two values and UpdateType with seven.
 */
namespace GalsaDex.Framework.Controls.ColourPicker
{
	public enum RunningMode
	{
		Dialog,
		Application
	}

	enum UpdateType
    {
        All,
        RGB,
        HSB,
        Web,
        Alpha,
        AllButNoWheel,
        BrightnessBar
    }
}
