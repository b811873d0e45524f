using System.Text;

namespace GalsaDex.Framework.Common.Text
{
	public abstract class StringUtils
	{
		/// <summary>
		/// Breaks the text into lines of at most the given length, between words; a word longer
		/// than a line gets a line of its own.
		/// </summary>
		public static string WrapText(string text, int lineLength)
		{
			if (text == null)
				return null;

			StringBuilder wrapped = new StringBuilder();
			int column = 0;
			foreach (string word in text.Split(' '))
			{
				if (column > 0 && column + 1 + word.Length > lineLength)
				{
					wrapped.Append('\n');
					column = 0;
				}
				else if (column > 0)
				{
					wrapped.Append(' ');
					column++;
				}
				wrapped.Append(word);
				column += word.Length;
			}
			return wrapped.ToString();
		}
	}
}
