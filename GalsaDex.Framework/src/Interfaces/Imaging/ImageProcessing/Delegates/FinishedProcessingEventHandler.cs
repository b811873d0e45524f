/*
 * Declares the signature for handlers told that image processing finished, with the
 * finished-processing arguments.
 */
using GalsaDex.Framework.Imaging.ImageProcessing.Events;

namespace GalsaDex.Framework.Interfaces.Imaging.ImageProcessing.Delegates
{
    public delegate void FinishedProcessingEventHandler(object sender, FinishedProcessingEventArgs e);
}
