namespace GalsaDex.Framework.galsadex.com {
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Schema;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void SubmitErrorReportCompletedEventHandler(object sender, SubmitErrorReportCompletedEventArgs e);
}
