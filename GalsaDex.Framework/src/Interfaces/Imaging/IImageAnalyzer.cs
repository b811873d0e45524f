/*
 * An analyzer operation that examines a bitmap or an image file, optionally limited to a Region,
 * and returns its answer as an Enum value.
 */
using System;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using System.Drawing;

namespace GalsaDex.Framework.Interfaces.Imaging
{
    public interface IImageAnalyzer : IAnalyzer, IOperation, IDisposable
    {
        Enum Analyze(Bitmap bitmap, Region region);
        Enum Analyze(String filename, Region region);
        Enum Analyze(Bitmap bitmap);
        Enum Analyze(String filename);
    }
}
