/*
 * Holds a message text and its type as event data, set once by the constructor and then only read.
 */
using System;
using GalsaDex.Framework.Interfaces.Common;

namespace GalsaDex.Framework.Common.Events
{
  public class InformationMessageChangedArgs : IInformationMessageChangedArgs
  {
    private string _message = "";
    private InformationMessageType _type = InformationMessageType.Information;
    /// <summary>
    /// The field defaults are overwritten here, so a null message passed in is returned as null.
    /// </summary>
    public InformationMessageChangedArgs(string message, InformationMessageType type)
    {
      _message = message;
      _type = type;
    }
    public string Message
    {
      get
      {
        return _message;
      }
    }
    public InformationMessageType Type
    {
      get
      {
        return _type;
      }
    }
  }
}
