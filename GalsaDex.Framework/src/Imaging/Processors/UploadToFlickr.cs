/*
 * Sends the bitmap it is given to a Flickr upload endpoint as one HTTP POST and returns a copy of
 * that bitmap unchanged. The settings are plain properties that an editor shows through their
 * PropertyInfo attributes. For each image, Apply reads them and runs the text ones through
 * VariableUtils.ReplaceVariableTags against the inherited _variables. It then builds an
 * HTTPPostData form and hands it, with the bitmap, quality, matte and file name, to
 * UploadToFirst4Fotos.Post. Progress from that call is relayed between the 0 and 100 that Apply
 * reports itself, and IsValid checks only that the account fields are filled in.
 */
using System;
using System.Configuration;
using System.Drawing;
using GalsaDex.Framework.Common.Converters;
using GalsaDex.Framework.Common.Network.HTTP;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Common.Delegates;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.Imaging.Processors
{
	/// <summary>
	/// Uploads the current image as a JPEG to a Flickr account, with its title, description, tags
	/// and who may see it. The service's address is the program's app.config setting
	/// FlickrUploadUrl, or this machine's stand-in when the setting is absent.
	/// </summary>
	[Serializable]
	public class UploadToFlickr : ImageProcessor, IImageProcessor
	{
		public const string DefaultUrl = "http://127.0.0.1:8099/flickr/upload";

		private string _emailAddress = "";
		private string _password = "";
		private string _imageTitle = "";
		private string _imageDescription = "";
		private string _tags = "";
		private bool _visibleToFamily = false;
		private bool _visibleToFriends = false;
		private bool _visibleToPublic = true;
		private int _jpegQuality = 80;
		private Color _matte = Color.White;
		/// <summary>
		/// Bracketed tags such as this default are replaced from _variables in Apply, so the name
		/// sent can differ per image; the same resolved name is used in the progress message, the
		/// post and any error.
		/// </summary>
		private string _uploadAsFileName = "[OriginalFileName]";

		[PropertyInfo("Name", "The name of this image procesing action.", "Standard")]
		public string Name
		{
			get { return "Upload To Flickr"; }
		}

		[PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard")]
		public string Description
		{
			get { return "Uploads the image to your Flickr account."; }
		}

		[PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard")]
		public string CategoryPath
		{
			get { return "Sharing"; }
		}

		[PropertyInfo(typeof(UploadToFlickr), "Email Address", "The email address you log in to Flickr with.", "Account Settings", null, 0)]
		public string EmailAddress
		{
			get { return _emailAddress; }
			set { _emailAddress = value; }
		}

		[PropertyInfo(typeof(UploadToFlickr), "Password", "The password of your Flickr account.", "Account Settings", null, 1, true, false)]
		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}

		[PropertyInfo(typeof(UploadToFlickr), "Title", "The title of the image. It may contain variables.", "Image Settings", null, 2)]
		public string ImageTitle
		{
			get { return _imageTitle; }
			set { _imageTitle = value; }
		}

		[PropertyInfo(typeof(UploadToFlickr), "Description", "The description of the image. It may contain variables.", "Image Settings", null, 3, false, true)]
		public string ImageDescription
		{
			get { return _imageDescription; }
			set { _imageDescription = value; }
		}

		[PropertyInfo(typeof(UploadToFlickr), "Tags", "The tags of the image, separated by spaces. It may contain variables.", "Image Settings", null, 4)]
		public string Tags
		{
			get { return _tags; }
			set { _tags = value; }
		}

		[PropertyInfo(typeof(UploadToFlickr), "File Name", "The name the image is uploaded as. It may contain variables.", "Image Settings", null, 5)]
		public string UploadAsFileName
		{
			get { return _uploadAsFileName; }
			set { _uploadAsFileName = value; }
		}

		[PropertyInfo(typeof(UploadToFlickr), "Visible To Family", "Can your family see the image?", "Privacy Settings", typeof(BooleanConverter), 6)]
		public bool VisibleToFamily
		{
			get { return _visibleToFamily; }
			set { _visibleToFamily = value; }
		}

		[PropertyInfo(typeof(UploadToFlickr), "Visible To Friends", "Can your friends see the image?", "Privacy Settings", typeof(BooleanConverter), 7)]
		public bool VisibleToFriends
		{
			get { return _visibleToFriends; }
			set { _visibleToFriends = value; }
		}

		[PropertyInfo(typeof(UploadToFlickr), "Visible To Public", "Can everyone see the image?", "Privacy Settings", typeof(BooleanConverter), 8)]
		public bool VisibleToPublic
		{
			get { return _visibleToPublic; }
			set { _visibleToPublic = value; }
		}

		[PropertyInfo(typeof(UploadToFlickr), "Quality", "The JPEG quality the image is uploaded at, between 1 and 100.", "Jpeg Settings", null, 9, 1, 100, 1, "%")]
		public int JpegQuality
		{
			get { return _jpegQuality; }
			set
			{
				// Values outside 1 to 100 inclusive are rejected, so 0 or 101 throw and leave the
				// previous quality in place, while 1 and 100 are stored.
				if (value < 1 || value > 100)
					throw new InvalidPropertyValueException("The quality value '" + value + "' is invalid, it must be a whole number between 1 and 100.", this);
				_jpegQuality = value;
			}
		}

		[PropertyInfo(typeof(UploadToFlickr), "Matte", "The colour transparent pixels get in the JPEG.", "Jpeg Settings", null, 10)]
		public Color Matte
		{
			get { return _matte; }
			set { _matte = value; }
		}

		/// <summary>
		/// The image comes back unchanged.
		/// </summary>
		public override Bitmap Apply(Bitmap bitmap, Region region)
		{
			PercentageChanged(0);
			// The ?? falls back only when the FlickrUploadUrl key is missing; a key present with
			// an empty value is used as it is.
			string url = ConfigurationManager.AppSettings["FlickrUploadUrl"] ?? DefaultUrl;
			string fileName = VariableUtils.ReplaceVariableTags(_uploadAsFileName, _variables);
			HTTPPostData data = new HTTPPostData();
			// Credentials, title, description and tags are resolved from _variables just before
			// posting, so a tag in any of them takes the value current for this image.
			data.AddData("user", VariableUtils.ReplaceVariableTags(_emailAddress, _variables));
			data.AddData("password", VariableUtils.ReplaceVariableTags(_password, _variables));
			data.AddData("title", VariableUtils.ReplaceVariableTags(_imageTitle, _variables));
			data.AddData("description", VariableUtils.ReplaceVariableTags(_imageDescription, _variables));
			data.AddData("tags", VariableUtils.ReplaceVariableTags(_tags, _variables));
			// The three privacy flags are independent, none implies another, and each is sent as
			// "1" or "0".
			data.AddData("is_family", _visibleToFamily ? "1" : "0");
			data.AddData("is_friend", _visibleToFriends ? "1" : "0");
			data.AddData("is_public", _visibleToPublic ? "1" : "0");
			MessageChanged("Uploading '" + fileName + "' to Flickr...");
			try
			{
				// The form, bitmap and JPEG settings go to Post together; its progress callbacks
				// come back through client_PercentProcessedChanged.
				UploadToFirst4Fotos.Post(url, data, bitmap, fileName, _jpegQuality, _matte, new PercentProcessedChangedHandler(client_PercentProcessedChanged));
			}
			catch (Exception ex)
			{
				// Any failure is wrapped with the resolved file name and URL, keeping the original
				// as the inner exception, and passed to ThrowException.
				ThrowException(new ProcessingException("Unable to upload '" + fileName + "' to '" + url + "' because: " + ex.Message, this, ex));
			}
			MessageChanged("Image uploaded");
			PercentageChanged(100);
			// Clone gives the caller a separate bitmap, so disposing the result does not dispose
			// the input.
			return (Bitmap)bitmap.Clone();
		}

		private void client_PercentProcessedChanged(object sender, IPercentProcessedChangedArgs e)
		{
			// The upload's percentage is passed on without scaling.
			PercentageChanged(e.Percentage);
		}

		public void Initialise()
		{
		}

		public bool IsValid()
		{
			// Only the raw settings are checked, before variable replacement, so a field holding
			// just a tag passes here even if it later resolves to empty; title, description and
			// tags may be blank.
			if (_emailAddress.Length == 0 || _password.Length == 0)
				ThrowException(new InvalidOperationSettingsException("The email address and password cannot be left blank.", this));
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
