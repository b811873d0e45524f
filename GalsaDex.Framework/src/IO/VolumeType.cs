namespace GalsaDex.Framework.IO
{
	/// <summary>
	/// The kind of drive a volume is on.
	/// </summary>
	public enum VolumeType
	{
		FixedLocal,
		Removable,
		CD,
		Network,
		RAMDisk
	}
}
