/*
 * Makes an HTTP GET request to a configured url as one step of a workflow, reporting progress and
 * status messages as it goes. PreProcessing, Apply and PostProcessing each call InternalApply only
 * when their inherited apply flag is set, so one instance can run before, during and after
 * processing. InternalApply expands variable tags from the inherited variable collection and adds
 * a scheme if the url has none. It then sends the request and reports any failure through
 * ThrowException with the original exception attached. IsValid checks only the stored url, before
 * tags are expanded.
 */
using System;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.Network.HTTP;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Events;


namespace GalsaDex.Framework.IO.Processors
{
	[Serializable]
	public class HTTPRequestUrl : ProcessorWithPrePostSupport, Interfaces.WorkFlowManagement.IWorkFlowProcessor
	{
		#region Properties

		[PropertyInfo("Name", "The name of this image procesing action.", "Standard")]
		public string Name
		{
			get{return("HTTP Request URL");}
		}
		
		[PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard")]
		public string Description
		{
			get{return("Makes a HTTP request to a url. Variables can be passed on the query string for the server to process. This action will fail if the server does not return a HTTP 200 - OK response status.");}
		}

		[PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard")]
		public string CategoryPath
		{
			get{return("HTTP");}
		}
		#endregion

		#region Constructors

		public HTTPRequestUrl()
		{

		}

		public HTTPRequestUrl(string url)
		{
			Url = url;
		}
		#endregion


		#region Image Processing
		
		/// <summary>
		/// The default is non-empty, so a new instance passes IsValid, and the scheme check leaves
		/// it unchanged.
		/// </summary>
		private string _url = "http://";

		[PropertyInfo("Url Address", "The url to request.", "Basic Settings", null, 0)]
		public string Url
		{
			get{return(_url);}
			set{_url = value;}
		}

		public void PreProcessing()
		{
			if(_applyBeforeProcessing == true)
			{
				InternalApply();
			}
		}

		public override void Apply()
		{
			if(_applyEveryTime == true)
			{
				InternalApply();
			}
		}

		public void PostProcessing()
		{
			if(_applyAfterProcessing == true)
			{
				InternalApply();
			}
		}

		/// <summary>
		/// Shared body for the pre, per-item and post hooks; which of them run depends on the apply
		/// flags.
		/// </summary>
		private void InternalApply()
		{
			PercentageChanged(0);

			// Variable tags are substituted first, so the emptiness check applies to the expanded
			// url.
			string url = WorkFlowManagement.VariableUtils.ReplaceVariableTags(_url, _variables);

			if(url.Length == 0)
			{
				// ThrowException may not throw, so execution can continue with an empty url that
				// then becomes just the scheme prefix.
				ThrowException(new ProcessingException("Unable to make the request because the url address is empty.", this));
			}

			if(url.ToLower().StartsWith("http://") == false && url.ToLower().StartsWith("https://") == false)
			{
				url = "http://" + url;
			}

			Common.Network.HTTP.HTTPClient http = new Common.Network.HTTP.HTTPClient();
			// The client raises this event while it waits, so the user sees a status between
			// sending and the reply.
			http.WaitingForResponse += new EventHandler(httpClient_WaitingForResponse);

			try
			{
				MessageChanged("Sending request..");
				http.Get(url);
				MessageChanged("Valid response received");
			}
			catch(Exception ex)
			{
				// The inner exception is kept so the underlying network error survives for
				// callers.
				ThrowException(new ProcessingException("Unable to make the request to '" + url + "' for the following reason: " + ex.Message, this, ex));
			}
			PercentageChanged(100);
		}
		#endregion

		#region IO Processing
		public void Dispose()
		{
		}

		#endregion

		public bool IsValid()
		{
			// Only the raw url is tested, so a url made only of a tag that expands to nothing
			// passes here and fails later in InternalApply.
			if(_url.Length == 0)
			{
				ThrowException(new InvalidOperationSettingsException("The url cannot be left blank.", this));
			}

			return(true);
		}

		public void Initialise()
		{
		}


		public void AddCustomVariables()
		{
			if(_variables != null)
			{
			}
		}

		private void httpClient_WaitingForResponse(object sender, EventArgs e)
		{
			MessageChanged("Request sent, waiting for response...");
		}

	}
}
