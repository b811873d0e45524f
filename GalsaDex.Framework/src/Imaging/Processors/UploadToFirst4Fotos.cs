/*
 * Sends the current image to a remote photo album as an HTTP form post and passes the image on
 * unchanged. Apply finds the upload address in the program's configuration, expands variable tags
 * in the account fields and the album name, then calls the static Post, which encodes the bitmap
 * as a JPEG, attaches it and routes the HTTP client's progress into this step's percentage. Any
 * failure while encoding or posting is rewrapped as a ProcessingException naming the file and the
 * address.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using GalsaDex.Framework.Common.Network.HTTP;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Common.Delegates;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.Imaging.Processors
{
	/// <summary>
	/// Uploads the current image, as a JPEG named after the original file, to an album of a
	/// First4Fotos account. The service's address is the program's app.config setting
	/// First4FotosUploadUrl, or this machine's stand-in when the setting is absent.
	/// </summary>
	[Serializable]
	public class UploadToFirst4Fotos : ImageProcessor, IImageProcessor
	{
		/// <summary>
		/// Used only when the configuration has no upload URL key.
		/// </summary>
		public const string DefaultUrl = "http://127.0.0.1:8099/first4fotos/upload";

		private string _albumName = "";
		private string _userName = "";
		private string _password = "";

		[PropertyInfo("Name", "The name of this image procesing action.", "Standard")]
		public string Name
		{
			get { return "Upload To First4Fotos"; }
		}

		[PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard")]
		public string Description
		{
			get { return "Uploads the image to an album of your First4Fotos account."; }
		}

		[PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard")]
		public string CategoryPath
		{
			get { return "Sharing"; }
		}

		[PropertyInfo(typeof(UploadToFirst4Fotos), "Album Name", "The album to add the image to. It may contain variables.", "Basic Settings", null, 0)]
		public string AlbumName
		{
			get { return _albumName; }
			set { _albumName = value; }
		}

		[PropertyInfo(typeof(UploadToFirst4Fotos), "User Name", "The user name of your First4Fotos account.", "Basic Settings", null, 1)]
		public string UserName
		{
			get { return _userName; }
			set { _userName = value; }
		}

		[PropertyInfo(typeof(UploadToFirst4Fotos), "Password", "The password of your First4Fotos account.", "Basic Settings", null, 2, true, false)]
		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}

		/// <summary>
		/// The image goes up at quality 80 on a white matte, and comes back unchanged.
		/// </summary>
		public override Bitmap Apply(Bitmap bitmap, Region region)
		{
			PercentageChanged(0);
			// AppSettings gives null only for a missing key, so an empty configured value is still
			// used and only an absent key falls back to DefaultUrl.
			string url = ConfigurationManager.AppSettings["First4FotosUploadUrl"] ?? DefaultUrl;
			// The uploaded name always ends in .jpg to match the JPEG that Post produces, whatever
			// the original extension; e.g. "cat.png" is sent as "cat.jpg".
			string fileName = VariableUtils.ReplaceVariableTags("[OriginalFilenameNoExt].jpg", _variables);
			HTTPPostData data = new HTTPPostData();
			data.AddData("user", VariableUtils.ReplaceVariableTags(_userName, _variables));
			// The user name and password are expanded like the album, so each may come from
			// variables.
			data.AddData("password", VariableUtils.ReplaceVariableTags(_password, _variables));
			data.AddData("album", VariableUtils.ReplaceVariableTags(_albumName, _variables));
			MessageChanged("Uploading '" + fileName + "' to First4Fotos...");
			try
			{
				// Progress events from the HTTP client go through client_PercentProcessedChanged,
				// so the step's own percentage follows the upload.
				Post(url, data, bitmap, fileName, 80, Color.White, new PercentProcessedChangedHandler(client_PercentProcessedChanged));
			}
			catch (Exception ex)
			{
				ThrowException(new ProcessingException("Unable to upload '" + fileName + "' to '" + url + "' because: " + ex.Message, this, ex));
			}
			MessageChanged("Image uploaded");
			PercentageChanged(100);
			// A clone is returned rather than the input bitmap, so the next step gets its own
			// copy.
			return (Bitmap)bitmap.Clone();
		}

		private void client_PercentProcessedChanged(object sender, IPercentProcessedChangedArgs e)
		{
			PercentageChanged(e.Percentage);
		}

		/// <summary>
		/// Adds the image as the JPEG file "photo" and posts the data as a form; an answer other
		/// than 200 - OK throws.
		/// </summary>
		internal static void Post(string url, HTTPPostData data, Bitmap bitmap, string fileName, int quality, Color matte, PercentProcessedChangedHandler progress)
		{
			// The whole JPEG is held in memory and copied out with ToArray before it is added to
			// the form.
			MemoryStream jpeg = new MemoryStream();
			new ImageWriter().WriteJpegImage(jpeg, bitmap, quality, matte);
			data.AddData("photo", jpeg.ToArray(), "image/jpeg", fileName);
			HTTPClient client = new HTTPClient();
			// The handler is attached before the post starts, so progress from the beginning of
			// the transfer reaches the caller.
			client.PercentProcessedChanged += progress;
			client.Post(url, data);
		}

		public void Initialise()
		{
		}

		public bool IsValid()
		{
			// Only the account fields are required; an empty album name passes and is sent as an
			// empty field.
			if (_userName.Length == 0 || _password.Length == 0)
				ThrowException(new InvalidOperationSettingsException("The user name and password cannot be left blank.", this));
			return true;
		}

		public void PreProcessing()
		{
		}

		public void PostProcessing()
		{
		}

		public void AddCustomVariables()
		{
		}

		public void Dispose()
		{
		}
	}
}
