using System;

namespace GalsaDex.Framework.Interfaces.Common
{
    /// <summary>
    /// Event data for an exception caught on a background thread.
    /// </summary>
    public class ExceptionThrownEventArgs : EventArgs
    {
        private Exception _exception;

        public ExceptionThrownEventArgs(Exception exception)
        {
            _exception = exception;
        }

        public Exception Exception
        {
            get { return _exception; }
        }
    }
}
