namespace GalsaDex.Framework.Controls.Forms
{
	using System.Drawing;

	/// <summary>
	/// What the image browser keeps on each file list item: the file's path, and once the drawing
	/// thread has read the file, its thumbnail (null if it could not be made) and full size.
	/// </summary>
	public class ImageBrowserListItemTag
	{
		private string _fullPath;
		private Bitmap _thumbnail = null;
		private int _originalWidth = 0;
		private int _originalHeight = 0;

		public ImageBrowserListItemTag(string fullPath)
		{
			_fullPath = fullPath;
		}

		public string FullPath
		{
			get{return _fullPath;}
		}

		public Bitmap Thumbnail
		{
			get{return _thumbnail;}
			set{_thumbnail = value;}
		}

		public int OriginalWidth
		{
			get{return _originalWidth;}
			set{_originalWidth = value;}
		}

		public int OriginalHeight
		{
			get{return _originalHeight;}
			set{_originalHeight = value;}
		}
	}
}
