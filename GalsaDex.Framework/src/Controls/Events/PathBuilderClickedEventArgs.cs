using System;
using System.Windows.Forms;

namespace GalsaDex.Framework.Controls.Events
{
	/// <summary>
	/// The text box whose path the host is asked to build.
	/// </summary>
	public class PathBuilderClickedEventArgs : EventArgs
	{
		private TextBox _textBox;

		public PathBuilderClickedEventArgs(TextBox textBox)
		{
			_textBox = textBox;
		}

		public TextBox TextBox
		{
			get { return _textBox; }
		}
	}

	/// <summary>
	/// Handler for a path builder button clicked.
	/// </summary>
	public delegate void PathBuilderClickedEventHandler(object sender, PathBuilderClickedEventArgs e);
}
