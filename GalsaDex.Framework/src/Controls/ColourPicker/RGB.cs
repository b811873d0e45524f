using System;

namespace GalsaDex.Framework.Controls.ColourPicker
{
  /// <summary>
  /// Class that represents a RGB colour. It holds the Red, Green and Blue values of the colour.
  /// </summary>
  internal sealed class RGB : IColorSpaceStructure
  {
    private int m_red;
    private int m_green;
    private int m_blue;

    internal int Red
    {
      get { return m_red; }
      set { m_red = value; }
    }

    internal int Green
    {
      get { return m_green; }
      set { m_green = value; }
    }

    internal int Blue
    {
      get { return m_blue; }
      set { m_blue = value; }
    }

    /// <summary>
    /// No range check is made; channel values outside 0 to 255 are stored as given.
    /// </summary>
    internal RGB(int red, int green, int blue)
    {
      m_red = red;
      m_green = green;
      m_blue = blue;
    }

    public override string ToString()
    {
      return String.Format("Red: {0}; Green: {1}; Blue: {2} ", Red, Green, Blue);
    }

    /// <summary>
    /// Two RGB values are equal only when all three channels match; any other type, including null,
    /// compares unequal.
    /// </summary>
    public override bool Equals(object obj)
    {
      bool areEqual = false;

      if (obj is GalsaDex.Framework.Controls.ColourPicker.RGB)
      {
        RGB objectToCompare = (RGB)obj;

        if (this.Red == objectToCompare.Red && this.Blue == objectToCompare.Blue && this.Green == objectToCompare.Green)
        {
          areEqual = true;
        }
      }

      return areEqual;
    }

    /// <summary>
    /// The hash is computed from the three channels, so two equal RGB values give the same hash and
    /// match as keys in a hash-based collection.
    /// </summary>
    public override int GetHashCode()
    {
      unchecked { return (m_red * 397 ^ m_green) * 397 ^ m_blue; }
    }
  }
}
