using System;

namespace GalsaDex.Framework.Imaging.Execeptions
{
	/// <summary>
	/// A workflow was run with no first item to start from.
	/// </summary>
	public class MissingFirstItemException : Exception
	{
		public MissingFirstItemException()
			: base("The workflow has no first item to start from.")
		{
		}
	}
}
