/*
 * A processor operation that takes a bitmap or an image file, optionally limited to a Region, and
 * returns a resulting Bitmap.
 */
using System;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using System.Drawing;

namespace GalsaDex.Framework.Interfaces.Imaging
{
    public interface IImageProcessor : IProcessor, IOperation, IDisposable
    {
        Bitmap Apply(Bitmap bitmap, Region region);
        Bitmap Apply(String filename, Region region);
        Bitmap Apply(Bitmap bitmap);
        Bitmap Apply(String filename);
    }
}
