using System;

namespace GalsaDex.Framework.Controls.Events
{
	/// <summary>
	/// The property whose input has the focus: its display name and description.
	/// </summary>
	public class PropertyItemFocusedArgs : EventArgs
	{
		private string _displayName;
		private string _description;

		public PropertyItemFocusedArgs(string displayName, string description)
		{
			_displayName = displayName;
			_description = description;
		}

		public string DisplayName
		{
			get { return _displayName; }
		}

		public string Description
		{
			get { return _description; }
		}
	}

	/// <summary>
	/// Handler for a property input that got the focus.
	/// </summary>
	public delegate void PropertyItemFocusedHandler(object sender, PropertyItemFocusedArgs e);
}
