using System.Windows.Forms;

namespace GalsaDex.Framework.Common.Types
{
	/// <summary>
	/// An enum value shown in a combo box by its display text.
	/// </summary>
	public class DropDownEnumItem
	{
		private object _itemEnum;
		private string _text;

		public DropDownEnumItem(object itemEnum, string text)
		{
			_itemEnum = itemEnum;
			_text = text;
		}

		public object ItemEnum
		{
			get { return _itemEnum; }
		}

		public override string ToString()
		{
			return _text;
		}

		/// <summary>
		/// Selects the item holding the value; the selection is left as it is when none does.
		/// </summary>
		public static void SelectItemInComboBox(ComboBox comboBox, object itemEnum)
		{
			foreach (object item in comboBox.Items)
			{
				if (item is DropDownEnumItem && ((DropDownEnumItem)item).ItemEnum.Equals(itemEnum))
				{
					comboBox.SelectedItem = item;
					return;
				}
			}
		}
	}
}
