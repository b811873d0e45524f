using System;
using GalsaDex.Framework.Interfaces.Common;

namespace GalsaDex.Framework.Common.Events
{
  /// <summary>
  /// Immutable event data: the percentage is fixed by the constructor.
  /// </summary>
  public class PercentProcessedChangedArgs : IPercentProcessedChangedArgs
  {
    private int _percentage;
    public PercentProcessedChangedArgs(int percentage)
    {
      _percentage = percentage;
    }
    public int Percentage
    {
      get
      {
        return _percentage;
      }
    }
  }
}
