/*
 * Defines a custom exception that adds no members to Exception; its three constructors pass the
 * message and inner exception straight to the base class.
 */
using System;

namespace GalsaDex.Framework.Controls.Exceptions
{
    public class FTPBrowserException: Exception
    {
        public FTPBrowserException() : base() { }
        public FTPBrowserException(string message) : base(message) { }
        public FTPBrowserException(string message, Exception innerException) : base(message, innerException) { }
    }
}
