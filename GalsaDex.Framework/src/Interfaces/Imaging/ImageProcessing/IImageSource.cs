/*
 * A configurable provider of images. It shows a setup dialog, produces the list of processing
 * paths, and saves and restores its settings as XML. Its flags say whether paths may be fetched
 * before processing starts and whether they may include folders, and it also holds a Recursive
 * setting.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using GalsaDex.Framework.Interfaces.Common;

namespace GalsaDex.Framework.Interfaces.Imaging.ImageProcessing
{
    public interface IImageSource
    {
        string Name { get; }
        string Description { get; }
        string Details { get; }

        List<IProcessingPath> GetProcessingPaths();
        DialogResult ShowDialog(Control parent);

        bool SafeToGetProcessingPathsPriorToProcessing { get; }
        bool ProcessingPathsCouldContainFolders { get; }
        bool Recursive { get; set; }
        Bitmap ImageSourceIcon { get; }
        object Tag { get; set; }
        bool Selected { get; set; }

        void Serialize(XmlTextWriter writer);
        void Deserialize(string xml);
    }
}
