/*
 * Uploads a local file to a web address as a workflow step and reports progress as it goes.
 * PreProcessing, Apply and PostProcessing each check their own flag and then call InternalApply.
 * InternalApply fills in variable tags in the settings, checks the results, and supplies defaults
 * for an empty form item name or content type. It then reads the whole file into memory and posts
 * it through HTTPClient. The client's progress and waiting events are passed on to
 * PercentageChanged and MessageChanged.
 */
using System;
using System.IO;
using System.Web;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.IO;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.IO;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Interfaces.Common.Delegates;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.UserInterfaceHints;
using GalsaDex.Framework.Common.Network.HTTP;

namespace GalsaDex.Framework.IO.Processors
{
	[Serializable()]
	public class HTTPPostFile : ProcessorWithPrePostSupport, IWorkFlowProcessor
	{
		/// <summary>
		/// Starts as a bare scheme prefix, which is not empty and so passes the blank check in
		/// IsValid.
		/// </summary>
		private string _url = "http://";
		private string _filePath = "";
		/// <summary>
		/// If this value or ContentType resolves to empty at run time, InternalApply puts the same
		/// default back.
		/// </summary>
		private string _formItemName = "file";
		private string _contentType = "application/octet-stream";

		public HTTPPostFile()
		{
		}

		/// <summary>
		/// Sets values through the properties, which store them as given; defaults for blank values
		/// are applied only when the file is posted.
		/// </summary>
		public HTTPPostFile(string url, string formItemName, string filePath, string contentType)
		{
			Url = url;
			FormItemName = formItemName;
			FilePath = filePath;
			ContentType = contentType;
		}
		
		#region IOperation Members

		[PropertyInfo("Name", "The name of this image procesing action.", "Standard", null)]
		public string Name
		{
			get { return "HTTP Post File"; }
		}

		[PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard", null)]
		public string Description
		{
			get { return "Posts a file to a remote web page over HTTP."; }
		}

		[PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard", null)]
		public string CategoryPath
		{
			get { return "HTTP"; }
		}

		[PropertyInfo("File Path", "The full path of the file to post", "Basic Settings", null, 0, typeof(FilePathHint))]
		public string FilePath
		{
			get { return _filePath; }
			set { _filePath = value; }
		}

		[PropertyInfo("Url Address", "The url of the web page to post the file to.", "Basic Settings", null, 1)]
		public string Url
		{
			get { return _url; }
			set { _url = value; }
		}

		[PropertyInfo("Form Item Name", "The form item name to upload the file in. This is optional and defaults to 'file' if left blank.", "Advanced Settings", null, 2)]
		public string FormItemName
		{
			get { return _formItemName; }
			set { _formItemName = value; }
		}

		[PropertyInfo("Content Type", "The content type (such as 'image/jpeg') of the file to post. This is optional and defaults to 'application/octet-stream' if left blank.", "Advanced Settings", null, 3)]
		public string ContentType
		{
			get { return _contentType; }
			set { _contentType = value; }
		}

		#endregion

		#region IProcessor Members

		public void PreProcessing()
		{
			// Posts only when the before-processing flag is set; Apply and PostProcessing follow
			// the same pattern with their own flags.
			if(_applyBeforeProcessing)
			{
				InternalApply();
			}
		}

		public override void Apply()
		{
			if(_applyEveryTime)
			{
				InternalApply();
			}
		}

		public void PostProcessing()
		{
			if(_applyAfterProcessing)
			{
				InternalApply();
			}
		}

		private void InternalApply()
		{
			PercentageChanged(0);
			// Tags are replaced on every run from _variables, so the same settings can produce a
			// different url or path each time.
			string url = VariableUtils.ReplaceVariableTags(_url, _variables);
			string filePath = VariableUtils.ReplaceVariableTags(_filePath, _variables);
			string formItemName = VariableUtils.ReplaceVariableTags(_formItemName, _variables);
			string contentType = VariableUtils.ReplaceVariableTags(_contentType, _variables);

			// These checks use the resolved values, so a setting whose tags resolve to empty is
			// reported here even though IsValid accepted it.
			if(url.Length == 0)
			{
				ThrowException(new ProcessingException("Unable to post the file because the url address is empty.", this));
			}

			if(filePath.Length == 0)
			{
				ThrowException(new ProcessingException("Unable to post the file because the file path is empty.", this));
			}
			
			if(!System.IO.File.Exists(filePath))
			{
				ThrowException(new ProcessingException("Unable to post the file because the file path '" + filePath + "' does not exist.", this));
			}

			if(formItemName.Length == 0)
			{
				formItemName = "file";
			}

			if(contentType.Length == 0)
			{
				contentType = "application/octet-stream";
			}

			if(!url.ToLower().StartsWith(@"http://") && !url.ToLower().StartsWith(@"https://"))
			{
				url = "http://" + url;
			}

			HTTPClient httpClient = new HTTPClient();
			// Handlers are attached before Post so that upload progress and the waiting message
			// reach the workflow.
			httpClient.PercentProcessedChanged += new PercentProcessedChangedHandler(httpClient_PercentProcessedChanged);
			httpClient.WaitingForResponse += new EventHandler(httpClient_WaitingForResponse);
			try
			{
				MessageChanged("Reading file...");
				FileInfo fileInfo = new FileInfo(filePath);
				FileStream fileStream = fileInfo.OpenRead();
				// The buffer is sized from the file length read when the FileInfo was created, and
				// it holds the whole file in memory.
				byte[] bytes = new byte[fileInfo.Length];
				int stepSize = 1024;

				int bytesLeftToRead = bytes.Length;
				int nextAmountToRead = bytesLeftToRead;
				int totalBytesRead = 0;
				// Reads in 1024-byte steps; a 2500-byte file is read as 1024, 1024 and 452 bytes,
				// after which bytesLeftToRead is 0.
				while(bytesLeftToRead > 0)
				{
					int amountToRead = stepSize;
					if(amountToRead > bytesLeftToRead)
					{
						amountToRead = bytesLeftToRead;
					}
					fileStream.Read(bytes, totalBytesRead, amountToRead);
					totalBytesRead += amountToRead;
					bytesLeftToRead = nextAmountToRead - totalBytesRead;
				}
				fileStream.Close();

				HTTPPostData postData = new HTTPPostData();
				// The file path is passed together with the bytes, the content type and the form
				// item name.
				postData.AddData(formItemName, bytes, contentType, filePath);

				MessageChanged("Posting file...");
				httpClient.Post(url, postData);
				MessageChanged("File posted successully");
			}
			catch(Exception ex)
			{
				// Any failure while reading or posting is wrapped with the file path and url, and
				// the original exception is kept as the inner exception.
				ThrowException(new ProcessingException("Unable to post the file '" + filePath + "' to '" + url + "' for the following reason: " + ex.Message, this, ex));
			}
			// Also runs after the catch block has reported an error through ThrowException.
			PercentageChanged(100);
		}

		private void httpClient_PercentProcessedChanged(object sender, IPercentProcessedChangedArgs e)
		{
			// Passes the client's percentage on unchanged as this step's progress.
			PercentageChanged(e.Percentage);
		}

		private void httpClient_WaitingForResponse(object sender, EventArgs e)
		{
			MessageChanged("File posted, waiting for response...");
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
		}

		#endregion		
	
		#region IWorkFlowProcessor Members

		/// <summary>
		/// Checks only the raw settings before tag replacement; the form item name and content type
		/// are not checked because InternalApply gives them defaults.
		/// </summary>
		public bool IsValid()
		{
			if(_url.Length == 0)
			{
				ThrowException(new InvalidOperationSettingsException("The url cannot be left blank.", this));
			}

			if(_filePath.Length == 0)
			{
				ThrowException(new InvalidOperationSettingsException("The file path cannot be left blank.", this));
			}

			return true;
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

		#endregion
	}
}
