using System;
using System.Drawing;

namespace GalsaDex.Framework.Interfaces.Common
{
    /// <summary>
    /// Event data for the image a run has just produced.
    /// </summary>
    public class ImageChangedArgs : EventArgs
    {
        private Bitmap _bitmap;

        public ImageChangedArgs(Bitmap bitmap)
        {
            _bitmap = bitmap;
        }

        public Bitmap Bitmap
        {
            get { return _bitmap; }
        }
    }
}
