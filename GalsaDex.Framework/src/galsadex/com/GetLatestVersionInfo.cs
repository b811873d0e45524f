namespace GalsaDex.Framework.galsadex.com {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.Xml.Schema;
    using System.Web.Services;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void GetLatestVersionInfoCompletedEventHandler(object sender, GetLatestVersionInfoCompletedEventArgs e);
}
