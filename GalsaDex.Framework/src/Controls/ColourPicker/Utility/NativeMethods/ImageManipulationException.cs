/*
 * Declares an exception carrying only a message, passed unchanged to ApplicationException.
 */
using System;

namespace GalsaDex.Framework.Controls.ColourPicker.Utility.NativeMethods
{
  public class ImageManipulationException : ApplicationException
  {
    public ImageManipulationException(string message)
      : base(message)
    {
    }

  }
}
