namespace GalsaDex.Framework.Interfaces.Common.Delegates
{
    /// <summary>
    /// Handler for a message posted.
    /// </summary>
    public delegate void InformationMessageChangedHandler(object sender, IInformationMessageChangedArgs e);
}
