namespace GalsaDex.Framework.IO
{
	/// <summary>
	/// A lettered drive: its letter, label and kind.
	/// </summary>
	public class Volume
	{
		private char _letter;
		private string _label;
		private VolumeType _type;

		public Volume(char letter, string label, VolumeType type)
		{
			_letter = letter;
			_label = label;
			_type = type;
		}

		public char Letter
		{
			get { return _letter; }
		}

		public string Label
		{
			get { return _label; }
		}

		public VolumeType Type
		{
			get { return _type; }
		}
	}
}
