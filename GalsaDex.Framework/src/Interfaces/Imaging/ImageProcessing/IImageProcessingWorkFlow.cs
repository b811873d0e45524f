/*
 * A workflow that can also load itself from an XML file or string without the factories that
 * IWorkFlow's versions take.
 */
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.Interfaces.Imaging.ImageProcessing
{
    public interface IImageProcessingWorkFlow : IWorkFlow
    {
        void LoadXml(string filePath);
        void Deserialize(string xml);
    }
}
