/*
 * A SOAP client for two web service operations, each offered as a blocking call and an Async
 * variant. The blocking methods send their arguments through Invoke and cast the first result. The
 * Async methods give InvokeAsync a callback that wraps the outcome in a typed completed-event args
 * object and raises the matching event. Those args hold any error back until Result is read, so a
 * failed or cancelled call throws only then.
 */
namespace GalsaDex.Framework.galsadex.com {
    using System;
    using System.ComponentModel;
    using System.Configuration;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// Proxy of the web service that gives the latest version of a product and takes error
    /// reports. Its address is the program's app.config setting GalsaDexWebServicesUrl, or this
    /// machine's stand-in when the setting is absent.
    /// </summary>
    [WebServiceBinding(Name = "ServiceSoap", Namespace = Service.Namespace)]
    public class Service : SoapHttpClientProtocol {

        /// <summary>
        /// The binding, each SOAPAction and the request, response and LatestVersionInfo elements
        /// all use this namespace, so it must match the server's.
        /// </summary>
        public const string Namespace = "http://galsadex.example/webservices/";
        public const string DefaultUrl = "http://127.0.0.1:8099/Service.asmx";

        public event GetLatestVersionInfoCompletedEventHandler GetLatestVersionInfoCompleted;
        public event SubmitErrorReportCompletedEventHandler SubmitErrorReportCompleted;

        public Service() {
            // The fallback applies only when the key is absent. An empty setting is kept as an
            // empty Url.
            this.Url = ConfigurationManager.AppSettings["GalsaDexWebServicesUrl"] ?? DefaultUrl;
        }

        [SoapDocumentMethod(Namespace + "GetLatestVersionInfo", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public LatestVersionInfo GetLatestVersionInfo(string productCode) {
            // Invoke finds the method by this name and its SoapDocumentMethod attribute; the
            // return value comes back at index 0 of the results.
            object[] results = this.Invoke("GetLatestVersionInfo", new object[] { productCode });
            return (LatestVersionInfo)results[0];
        }

        public void GetLatestVersionInfoAsync(string productCode) {
            // The callback gets InvokeCompletedEventArgs as its state. The final null is the user
            // state, so UserState in the raised event is always null.
            this.InvokeAsync("GetLatestVersionInfo", new object[] { productCode }, delegate (object state) {
                InvokeCompletedEventArgs e = (InvokeCompletedEventArgs)state;
                // With no subscriber the outcome, including any error, is dropped.
                if (GetLatestVersionInfoCompleted != null)
                    GetLatestVersionInfoCompleted(this, new GetLatestVersionInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }, null);
        }

        /// <summary>
        /// Returns whether the report was stored.
        /// </summary>
        [SoapDocumentMethod(Namespace + "SubmitErrorReport", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public bool SubmitErrorReport(string productCode, string productVersion, string errorMessage, string errorDetails, string userComments, string userEmail) {
            object[] results = this.Invoke("SubmitErrorReport", new object[] { productCode, productVersion, errorMessage, errorDetails, userComments, userEmail });
            // The returned object is a boxed bool, so this cast unboxes it and throws if the
            // server sent something else.
            return (bool)results[0];
        }

        public void SubmitErrorReportAsync(string productCode, string productVersion, string errorMessage, string errorDetails, string userComments, string userEmail) {
            // Because no user state is passed, overlapping calls raise the same event with nothing
            // to tell their results apart.
            this.InvokeAsync("SubmitErrorReport", new object[] { productCode, productVersion, errorMessage, errorDetails, userComments, userEmail }, delegate (object state) {
                InvokeCompletedEventArgs e = (InvokeCompletedEventArgs)state;
                if (SubmitErrorReportCompleted != null)
                    SubmitErrorReportCompleted(this, new SubmitErrorReportCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }, null);
        }
    }

    /// <summary>
    /// The latest version of a product and where to download it.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = Service.Namespace)]
    public class LatestVersionInfo {
        /// <summary>
        /// These are public fields, which XmlSerializer maps to elements of the same names in the
        /// service namespace.
        /// </summary>
        public string VersionNumber;
        public string DownloadUrl;
        public string FileName;
        public string ReleaseNotes;
    }

    public class GetLatestVersionInfoCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] _results;

        internal GetLatestVersionInfoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState) {
            _results = results;
        }

        public LatestVersionInfo Result {
            get {
                // This throws InvalidOperationException if the call was cancelled, or
                // TargetInvocationException wrapping Error if it failed, before the results are
                // touched.
                this.RaiseExceptionIfNecessary();
                return (LatestVersionInfo)_results[0];
            }
        }
    }

    public class SubmitErrorReportCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] _results;

        internal SubmitErrorReportCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState) {
            _results = results;
        }

        public bool Result {
            get {
                // As with the version info, a failed or cancelled call throws here instead of
                // returning false.
                this.RaiseExceptionIfNecessary();
                return (bool)_results[0];
            }
        }
    }
}
