namespace GalsaDex.Framework.Interfaces.Common.Delegates
{
    /// <summary>
    /// Handler for an exception thrown.
    /// </summary>
    public delegate void ExceptionThrownEventHandler(object sender, ExceptionThrownEventArgs e);
}
