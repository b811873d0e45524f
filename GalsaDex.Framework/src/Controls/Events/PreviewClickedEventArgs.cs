/*
 * Carries the image processing path that a preview click refers to; the path is set once in the
 * constructor and exposed read-only.
 */
namespace GalsaDex.Framework.Controls.Events
{
    public class PreviewClickedEventArgs
    {
        private Interfaces.Imaging.ImageProcessing.IProcessingPath _path;

        public PreviewClickedEventArgs(Interfaces.Imaging.ImageProcessing.IProcessingPath path)
        {
            _path = path;
        }

        public Interfaces.Imaging.ImageProcessing.IProcessingPath Path
        {
            get { return _path; }
        }
    }
}
