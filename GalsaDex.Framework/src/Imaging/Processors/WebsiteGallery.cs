/*
 * Builds a static web photo gallery from the images a workflow passes through it, and either
 * writes it to a local folder or uploads it by FTP. Apply runs once per image: it writes a
 * thumbnail and a larger JPEG into a temporary working folder and adds a GalleryImage entry to the
 * shared GalleryContent list. PostProcessing runs after the last image. It can merge the entries
 * saved in an earlier gallery's Content.xml, fills the chosen template's files by replacing
 * bracketed tags, writes Images.js and Content.xml, and then copies or uploads the whole working
 * folder. Apply must therefore be called before PostProcessing, which releases the working folder
 * and empties the list so the next run starts fresh.
 */
using System;
using System.IO;
using System.Drawing;
using System.Xml;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Common.Delegates;
using GalsaDex.Framework.Common.UserInterfaceHints;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.Common.Network.Ftp;
using GalsaDex.Framework.Common.Network.HTTP;
using GalsaDex.Framework.Common.Reflection;
using GalsaDex.Framework.Common.Types;
using GalsaDex.Framework.IO;
using GalsaDex.Framework.Imaging.PropertyDependencies;
using GalsaDex.Framework.Imaging.Converters;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.Imaging.IO;

namespace GalsaDex.Framework.Imaging.Processors
{
	public class WebsiteGallery : ImageProcessor, IImageProcessor, IFtpFolderConnector
	{
		/// <summary>
		/// Localizes every user-visible string: default title and description, progress messages
		/// and exception texts.
		/// </summary>
		private GlobalizationUtils _gu = new GlobalizationUtils();
		/// <summary>
		/// Working folder for one run. Apply creates its Thumbnails and Images subfolders,
		/// BuildGallery writes the finished pages into its root, and CopyGallery or UploadGallery
		/// sends everything in it to the destination.
		/// </summary>
		private TemporaryFolder _workingFolder = new TemporaryFolder();
		/// <summary>
		/// Image entries collected across Apply calls. PostProcessing merges earlier entries into
		/// it, builds pages from it in list order, writes it to Content.xml and then clears it.
		/// </summary>
		private GalleryContent _galleryContent = new GalleryContent();

		private string _localFolderPath = "";
		private string _remoteServer = "";
		private string _userName = "";
		private string _password = "";
		private string _remoteFolderPath = "";
		/// <summary>
		/// FTP settings passed straight to FtpClient.Connect in both GetRemoteContentXml and
		/// UploadGallery.
		/// </summary>
		private FtpConnectionMode _mode = FtpConnectionMode.Passive;
		private int _port = 21;
		private string _title = "";
		private string _description = "";
		/// <summary>
		/// Chooses the delivery branch. IsValid treats any value other than LocalFolder as FTP,
		/// while PostProcessing tests for RemoteFTPFolder explicitly.
		/// </summary>
		private WebsiteGalleryLocation _location = WebsiteGalleryLocation.LocalFolder;
		/// <summary>
		/// Bounding boxes in pixels for the two Resize passes in Apply: 100x100 for thumbnails and
		/// 500x500 for the larger image by default.
		/// </summary>
		private int _maxThumbnailWidth = 100;
		private int _maxThumbnailHeight = 100;
		private int _maxImageWidth = 500;
		private int _maxImageHeight = 500;
		/// <summary>
		/// JPEG quality handed to ImageWriter for both the thumbnail and the larger file.
		/// </summary>
		private int _qualityPercent = 80;
		/// <summary>
		/// Name of a subfolder under Templates/&lt;culture&gt; or Templates/Default.
		/// GetTemplateFolderPath turns it into a full path, and an empty value fails IsValid.
		/// </summary>
		private string _templateName = "";
		/// <summary>
		/// Any mode other than Overwrite makes PostProcessing merge the entries of an existing
		/// Content.xml with the new ones.
		/// </summary>
		private WebsiteGalleryIfExistingMode _existingMode = WebsiteGalleryIfExistingMode.AddImagesToEnd;
		private string _homepageUrl = "";
		/// <summary>
		/// Also passed to ImageWriter for every JPEG written in Apply, besides being substituted
		/// for the colour tags.
		/// </summary>
		private Color _backgroundColour = Color.White;
		private Color _titleTextColour = Color.Black;
		private Color _descriptionTextColour = Color.Black;
		private Color _galleryTextColour = Color.Black;

		/// <summary>
		/// Sets localized default texts and picks the first template found on disk. The template
		/// name stays empty when no Templates folder or template subfolder exists.
		/// </summary>
		public WebsiteGallery()
		{
			_title = _gu.GetText("My Photo Gallery");
			_description = _gu.GetText("Type your description here...");

			SetDefaultTemplate();
		}

		#region Properties

		/// <summary>
		/// These three read-only properties return fixed localized text for the host's UI and are
		/// not used in building the gallery.
		/// </summary>
		[PropertyInfo(typeof(WebsiteGallery), "Name", "The name of this image procesing action.", "Standard", (Type)null)]
		public string Name
		{
			get { return _gu.GetText("Website Gallery"); }
		}

		[PropertyInfo(typeof(WebsiteGallery), "Description", "A description of what this image procesing action will do.", "Standard", (Type)null)]
		public string Description
		{
			get { return _gu.GetText("Adds images to a website gallery. The gallery can be uploaded via FTP to a webserver or saved in a local folder on your computer."); }
		}

		[PropertyInfo(typeof(WebsiteGallery), "Category Path", "A suggested category of this image processing action.", "Standard", (Type)null)]
		public string CategoryPath
		{
			get { return _gu.GetText("Sharing"); }
		}

		/// <summary>
		/// Substituted for every [PageTitle] tag by ProcessBasicTagsOnly.
		/// </summary>
		[PropertyInfo(typeof(WebsiteGallery), "Gallery Title", "The title of this gallery.", "Basic Settings", (Type)null, 1)]
		public string GalleryTitle
		{
			get { return _title; }
			set { _title = value; }
		}

		/// <summary>
		/// Substituted for every [PageDescription] tag by ProcessBasicTagsOnly.
		/// </summary>
		[PropertyInfo(typeof(WebsiteGallery), "Gallery Description", "The description for this gallery.", "Basic Settings", (Type)null, 2, false, true)]
		public string GalleryDescription
		{
			get { return _description; }
			set { _description = value; }
		}

		[PropertyInfo(typeof(WebsiteGallery), "Gallery Template", "The template to use to generate this gallery.", "Basic Settings", (Type)null, 3, typeof(WebsiteGalleryTemplateHint))]
		public string GalleryTemplate
		{
			get { return _templateName;}
			set { _templateName = value; }
		}

		/// <summary>
		/// The four size setters reject values below 1 with InvalidPropertyValueException, so the
		/// Resize boxes built in Apply have a positive width and height.
		/// </summary>
		[PropertyInfo(typeof(WebsiteGallery), "Thumbnail Width", "The maximum width of the thumbnails in this gallery.", "Basic Settings", (Type)null, 4, 1d, 2147483647d, 1d, "pixels_lowercase")]
		public int ThumbnailWidth
		{
			get { return _maxThumbnailWidth;}
			set
			{
				if(value<1)
					throw new InvalidPropertyValueException(string.Format(_gu.GetText("The thumbnail width value '{0}' is invalid, it must be a whole number greater than zero."), value.ToString()), this);
				
				_maxThumbnailWidth = value; 
			}
		}

		[PropertyInfo(typeof(WebsiteGallery), "Thumbnail Height", "The maximum height of the thumbnails in this gallery.", "Basic Settings", (Type)null, 5, 1d, 2147483647d, 1d, "pixels_lowercase")]
		public int ThumbnailHeight
		{
			get { return _maxThumbnailHeight;}
			set
			{
				if(value<1)
					throw new InvalidPropertyValueException(string.Format(_gu.GetText("The thumbnail height value '{0}' is invalid, it must be a whole number greater than zero."), value.ToString()), this);
				
				_maxThumbnailHeight = value; 
			}
		}

		[PropertyInfo(typeof(WebsiteGallery), "Image Width", "The maximum width of the image in this gallery.", "Basic Settings", (Type)null, 6, 1d, 2147483647d, 1d, "pixels_lowercase")]
		public int ImageWidth
		{
			get { return _maxImageWidth;}
			set
			{
				if(value<1)
					throw new InvalidPropertyValueException(string.Format(_gu.GetText("The image width value '{0}' is invalid, it must be a whole number greater than zero."), value.ToString()), this);
				
				_maxImageWidth = value; 
			}
		}

		[PropertyInfo(typeof(WebsiteGallery), "Image Height", "The maximum height of the image in this gallery.", "Basic Settings", (Type)null, 7, 1d, 2147483647d, 1d, "pixels_lowercase")]
		public int ImageHeight
		{
			get { return _maxImageHeight;}
			set
			{
				if(value<1)
					throw new InvalidPropertyValueException(string.Format(_gu.GetText("The image height value '{0}' is invalid, it must be a whole number greater than zero."), value.ToString()), this);
				
				_maxImageHeight = value; 
			}
		}

		/// <summary>
		/// Accepts only 1 to 100 inclusive. For example, 0 or 101 is rejected and the previous
		/// value is kept.
		/// </summary>
		[PropertyInfo(typeof(WebsiteGallery), "Quality", "The quality level of each of the images between 1 and 100. High quality images are slower to download.", "Basic Settings", (Type)null, 8, 1d, 100d, 1d, "%")]
		public int Quality
		{
			get { return _qualityPercent;}
			set
			{
				if((value<1) || (value>100))
					throw new InvalidPropertyValueException(string.Format(_gu.GetText("The quality value '{0}' is invalid, it must be a whole number between 1 and 100."), value.ToString()), this);
				
				_qualityPercent = value; 
			}
		}

		/// <summary>
		/// Local folder versus FTP upload. IsValid checks different required settings for each.
		/// </summary>
		[PropertyInfo(typeof(WebsiteGallery), "Location", "Defines where the gallery should be saved, in a local folder on your computer or uploaded to a website via FTP.", "Basic Settings", typeof(WebsiteGalleryLocationConverter), typeof(WebsiteGalleryLocationDependency), 9)]
		public WebsiteGalleryLocation Location
		{
			get { return _location; }
			set { _location = value; }
		}

		/// <summary>
		/// Overwrite skips reading the earlier Content.xml. AddImagesToEnd and AddImagesToStart
		/// decide on which side of the earlier entries the new images go; see MergeContentXml.
		/// </summary>
		[PropertyInfo(typeof(WebsiteGallery), "If Existing", "If a gallery already exists in the location you have specified, should it be overwritten or added to?", "Basic Settings", typeof(WebsiteGalleryIfExistingModeConverter), 10)]
		public WebsiteGalleryIfExistingMode ExistingMode
		{
			get { return _existingMode; }
			set { _existingMode = value; }
		}

		/// <summary>
		/// Inserted as-is for [HomepageUrl]. An empty value simply removes the tag.
		/// </summary>
		[PropertyInfo(typeof(WebsiteGallery), "Homepage Url", "The url of the website homepage. Used to replace the HomepageUrl tag.", "Basic Settings", (Type)null, 11)]
		public string HomepageUrl
		{
			get { return _homepageUrl; }
			set { _homepageUrl = value; }
		}

		/// <summary>
		/// The four colours are converted to hex by ProcessBasicTagsOnly and fill both the plain
		/// and the 0x colour tags.
		/// </summary>
		[PropertyInfo(typeof(WebsiteGallery), "Background Colour", "The gallery background colour.", "Style Settings", (Type)null, 13)]
		public Color BackgroundColour
		{
			get { return _backgroundColour; }
			set { _backgroundColour = value; }
		}

		[PropertyInfo(typeof(WebsiteGallery), "Title Text Colour", "The title text colour.", "Style Settings", (Type)null, 14)]
		public Color TitleTextColour
		{
			get { return _titleTextColour; }
			set { _titleTextColour = value; }
		}

		[PropertyInfo(typeof(WebsiteGallery), "Description Text Colour", "The description text colour.", "Style Settings", (Type)null, 15)]
		public Color DescriptionTextColour
		{
			get { return _descriptionTextColour; }
			set { _descriptionTextColour = value; }
		}

		[PropertyInfo(typeof(WebsiteGallery), "Gallery Text Colour", "The normal gallery text colour.", "Style Settings", (Type)null, 16)]
		public Color GalleryTextColour
		{
			get { return _galleryTextColour; }
			set { _galleryTextColour = value; }
		}

		/// <summary>
		/// May contain workflow variable tags, which VariableUtils resolves at run time. The folder
		/// is created if it does not exist.
		/// </summary>
		[PropertyInfo(typeof(WebsiteGallery), "Local Folder Path", "The full path of the folder where the gallery files should be saved.", "Local Folder Settings", (Type)null, 17, typeof(FolderPathHint))]
		public string LocalFolderPath
		{
			get { return _localFolderPath; }
			set { _localFolderPath = value; }
		}

		/// <summary>
		/// Like the other FTP settings, resolved through VariableUtils before connecting. IsValid
		/// checks only the unresolved value for emptiness.
		/// </summary>
		[PropertyInfo(typeof(WebsiteGallery), "Remote Server", "The address of the ftp site to connect to.", "FTP Settings", (Type)null, 18)]
		public string RemoteServer
		{
			get { return _remoteServer; }
			set { _remoteServer = value; }
		}

		[PropertyInfo(typeof(WebsiteGallery), "User Name", "The user name of the account to use to login as.", "FTP Settings", (Type)null, 19)]
		public string UserName
		{
			get { return _userName; }
			set { _userName = value; }
		}

		[PropertyInfo(typeof(WebsiteGallery), "Password", "The password of the account to use to login as.", "FTP Settings", (Type)null, 20, true, false)]
		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}

		[PropertyInfo(typeof(WebsiteGallery), "Remote Folder Path", "The path of the folder on the remote server.", "FTP Settings", (Type)null, 21, typeof(FTPRemotePathHint))]
		public string RemoteFolderPath
		{
			get { return _remoteFolderPath; }
			set { _remoteFolderPath = value; }
		}

		[PropertyInfo(typeof(WebsiteGallery), "Mode", "Defines the file transfer mode, select either Passive or Active.", "FTP Settings", typeof(FtpConnectionModeConverter), 22)]
		public FtpConnectionMode ConnectionMode
		{
			get { return _mode; }
			set { _mode = value; }
		}

		/// <summary>
		/// Not range-checked here and passed unchanged to the FTP client.
		/// </summary>
		[PropertyInfo(typeof(WebsiteGallery), "Port", "The port to use when connecting to the remote server, the default is 21.", "FTP Settings", (Type)null, 23)]
		public int Port
		{
			get { return _port; }
			set { _port = value; }
		}
		#endregion

		#region GalleryUtilitys

		/// <summary>
		/// No per-run setup happens here. The run state lives in fields created with the object and
		/// reset at the end of PostProcessing.
		/// </summary>
		public void PreProcessing()
		{
		}

		/// <summary>
		/// Returns the name of the first subfolder under Templates/&lt;current culture name&gt;. If
		/// that culture folder is absent, it uses the first subfolder under Templates/Default
		/// instead. For example, with culture fr-FR and no fr-FR folder, the first template in
		/// Default is chosen. Returns an empty string when the Templates folder next to the
		/// executing assembly is missing.
		/// </summary>
		public string GetDefaultTemplateName()
		{
			string result = "";
			
			string templateFolderPath = Path.Combine(ReflectionUtils.GetExecutingAssemblyFolder(), "Templates");

			if(Directory.Exists(templateFolderPath))
			{
				
				// The culture name, such as en-US, is used directly as a folder name.
				string localCulture = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
				string cultureTemplateFolder = Path.Combine(templateFolderPath, localCulture);

				// If the culture folder exists but has no subfolders, the result stays empty and
				// Default is not tried. The invariant culture (no name) has no folder of its own.
				if(localCulture.Length>0 && Directory.Exists(cultureTemplateFolder))
				{
					string[] subNodes = Directory.GetDirectories(cultureTemplateFolder);

					if(subNodes.Length>0)
					{
						// Takes whichever subfolder GetDirectories returns first, which depends on
						// the file system's listing order.
						DirectoryInfo firstTemplate = new DirectoryInfo(subNodes[0]);
						result = firstTemplate.Name;
					}
				}
				else
				{
					string cultureDefaultTemplateFolder = Path.Combine(templateFolderPath, "Default");

					if(Directory.Exists(cultureDefaultTemplateFolder))
					{
						string[] subNodes = Directory.GetDirectories(cultureDefaultTemplateFolder);

						if(subNodes.Length>0)
						{
							DirectoryInfo firstTemplate = new DirectoryInfo(subNodes[0]);
							result = firstTemplate.Name;
						}
					}
				}
				
			}

			return result;
		}

		/// <summary>
		/// Resolves the selected template name to a folder by trying
		/// Templates/&lt;culture&gt;/&lt;name&gt; first and Templates/Default/&lt;name&gt; second.
		/// It returns an empty string when the name is empty or neither folder exists. Unlike
		/// GetDefaultTemplateName, the fallback is per template, so a template that exists only
		/// under Default is found even if a culture folder exists.
		/// </summary>
		private string GetTemplateFolderPath()
		{
			string result = "";

			if(_templateName.Length>0)
			{
				string templateFolderPath = Path.Combine(ReflectionUtils.GetExecutingAssemblyFolder(), "Templates");

				// For the invariant culture the name is empty, and Path.Combine with an empty
				// second part returns the first path, so the first try becomes Templates/<name>.
				string localCulture = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
				string cultureTemplateFolder = Path.Combine(templateFolderPath, localCulture);

				result = Path.Combine(cultureTemplateFolder, _templateName);

				if(Directory.Exists(result)==false)
				{
					//then try to use the default folder
					string cultureDefaultTemplateFolder = Path.Combine(templateFolderPath, "Default");
					
					result = Path.Combine(cultureDefaultTemplateFolder, _templateName);
					
					if(Directory.Exists(result)==false)
					{
						result = "";
					}
				}
			}
			
			return result;
		}

		/// <summary>
		/// Called from the constructor, so a new processor starts with a template chosen when one
		/// is found.
		/// </summary>
		private void SetDefaultTemplate()
		{
			_templateName = GetDefaultTemplateName();
		}

		public void Initialise()
		{
		}

		/// <summary>
		/// The _variables check has an empty body, so no variables are added.
		/// </summary>
		public void AddCustomVariables()
		{
			
			if(_variables!=null)
			{				
			}
		}

		/// <summary>
		/// Reports the first missing setting for the chosen location, then an empty template name,
		/// each through ThrowException with an InvalidOperationSettingsException. Returns true once
		/// the checks are passed.
		/// </summary>
		public bool IsValid()
		{

			if(_location == WebsiteGalleryLocation.LocalFolder)
			{
				if(_localFolderPath.Length==0)
				{
					ThrowException(new InvalidOperationSettingsException(_gu.GetText("You have chosen for your gallery to be saved in a local folder. The local folder path cannot be left blank."), this));
				}
			}
			else
			{
				// FTP branch: server, remote folder, user name and password must all be non-empty.
				// These are the raw settings, before variable tags are resolved.
				if(_remoteServer.Length==0)
				{
					ThrowException(new InvalidOperationSettingsException(_gu.GetText("You have chosen for your gallery to be uploaded to a remote FTP server. The remote server address cannot be left blank."), this));
				}
			
				if(_remoteFolderPath.Length==0)
				{
					ThrowException(new InvalidOperationSettingsException(_gu.GetText("You have chosen for your gallery to be uploaded to a remote FTP server. The remote folder path cannot be left blank."), this));
				}

				if(_userName.Length==0)
				{
					ThrowException(new InvalidOperationSettingsException(_gu.GetText("You have chosen for your gallery to be uploaded to a remote FTP server. The user name cannot be left blank."), this));
				}

				if(_password.Length==0)
				{
					ThrowException(new InvalidOperationSettingsException(_gu.GetText("You have chosen for your gallery to be uploaded to a remote FTP server. The password cannot be left blank."), this));
				}	
			}

			// Checked for both locations. The name is empty when no template was found at
			// construction and none was set.
			if(_templateName.Length==0)
			{
				ThrowException(new InvalidOperationSettingsException(_gu.GetText("You must select a template for this gallery to be based on, it cannot be left blank."), this));
			}
			
			return true;
		}

		#endregion

		/// <summary>
		/// Processes one image of the run. It writes a best-fit thumbnail and a larger best-fit
		/// JPEG into the working folder and records their paths, relative URLs, size and dates in a
		/// new GalleryImage. That entry is appended to the shared list for PostProcessing. Progress
		/// is reported at 0, 25, 50, 75 and 100 percent.
		/// </summary>
		public override Bitmap Apply(Bitmap bitmap, Region region)
		{
			
			// Clears the inherited _stopping flag at the start of each image.
			_stopping = false;

			PercentageChanged(0);

			// All resizing works on this copy, and the copy is what Apply returns to the caller.
			Bitmap source = CopyAndFormatBitmap(bitmap);

			int sourceWidth = source.Width;
			int sourceHeight = source.Height;

			MessageChanged(_gu.GetText("Creating thumbnail image..."));

			GalleryImage galleryImage = new GalleryImage();

			// A GUID gives a unique file name when the workflow supplies no original file name.
			string imageName = Guid.NewGuid().ToString();

			// When the OriginalFilenameNoExt variable exists, its value names the files. Two
			// images with the same original name map to the same file paths, so the later JPEGs
			// replace the earlier ones while both entries stay in the list.
			GalsaDex.Framework.Interfaces.WorkFlowManagement.IVariable var = _variables.FindByName("OriginalFilenameNoExt");
			if(var!=null)
			{
				imageName = var.Value.ToString();
			}

			// The URL-encoded name plus .jpg is used for both the thumbnail and the larger file,
			// so a name with spaces or symbols is encoded once and is usable in the relative URLs
			// below.
			string urlEncodedName = HTTPUtils.UrlEncode(imageName) + ".jpg";

			galleryImage.UrlEncodedFilename = urlEncodedName;
			
			//processing the thumbnail first
			Resize thumbnailResizer = new Resize(new ScreenMeasurement(_maxThumbnailWidth, ScreenUnits.Pixels), new ScreenMeasurement(_maxThumbnailHeight, ScreenUnits.Pixels), ResizeMode.BestFit, ResizeMethod.HighQualityBicubic);
			// BestFit with HighQualityBicubic, bounded by the thumbnail width and height settings.
			Bitmap thumbnailBitmap = thumbnailResizer.Apply(source);
			thumbnailResizer.Dispose();

			PercentageChanged(25);

			// Both JPEG folders live inside the working folder, which later becomes the gallery
			// root.
			string thumbnailFolderPath = _workingFolder.CreateSubFolder("Thumbnails");
			string thumbnailSavePath = Path.Combine(thumbnailFolderPath, urlEncodedName);

			galleryImage.ThumbnailImagePath = thumbnailSavePath;
			// Relative URL with a forward slash, valid from the generated pages that sit in the
			// gallery root.
			galleryImage.ThumbnailImageUrl = "Thumbnails/" + urlEncodedName;

			ImageWriter writer = new ImageWriter();
			
			// Quality and background colour settings are applied to the thumbnail here and again
			// to the larger image below.
			writer.WriteJpegImage(thumbnailSavePath, thumbnailBitmap, _qualityPercent, _backgroundColour);

			thumbnailBitmap.Dispose();
			
			PercentageChanged(50);

			MessageChanged(_gu.GetText("Creating large version of the image..."));

			//now process the big one
			Resize imageResizer = new Resize(new ScreenMeasurement(_maxImageWidth, ScreenUnits.Pixels), new ScreenMeasurement(_maxImageHeight, ScreenUnits.Pixels), ResizeMode.BestFit, ResizeMethod.HighQualityBicubic);
			// Second resize from the same formatted copy, bounded by the image width and height
			// settings.
			Bitmap imageBitmap = imageResizer.Apply(source);

			imageResizer.Dispose();
			
			string largeFolderPath = _workingFolder.CreateSubFolder("Images");
			string largeSavePath = Path.Combine(largeFolderPath, urlEncodedName);

			galleryImage.FullSizeImagePath = largeSavePath;
			galleryImage.FullSizeImageUrl = "Images/" + urlEncodedName;

			writer.WriteJpegImage(largeSavePath, imageBitmap, _qualityPercent, _backgroundColour);

			imageBitmap.Dispose();
			
			// The date taken is read from the EXIF data of the bitmap passed in, not from the
			// copy.
			galleryImage.DateTaken = ExifProperties.FormatExifDateTime(ExifProperties.GetImageProperty(bitmap, ExifPropertyTags.ExifDateTaken));

			// These are the dimensions of the copy before resizing. For example, a 3000x2000
			// source with a 500x500 box still records 3000 and 2000 for the [ImageWidth] and
			// [ImageHeight] tags.
			galleryImage.FullSizeImageWidth = sourceWidth;
			galleryImage.FullSizeImageHeight = sourceHeight;

			PercentageChanged(75);
			
			// The byte size comes from the larger JPEG just written and feeds [ImageSizeBytes] and
			// [ImageSize].
			FileInfo largeJpegDetails = new FileInfo(largeSavePath);
			
			galleryImage.FullSizeImageSize = largeJpegDetails.Length;
			
			
			FileInfo originalImageDetails = null;
			
			//see if there is an OriginalFullPath variable
			if(_variables!=null)
			{
				// The OriginalFullPath variable supplies the local file details. Without it these
				// fields keep their defaults: empty strings and the entry's construction time.
				GalsaDex.Framework.Interfaces.WorkFlowManagement.IVariable variable = _variables.FindByName("OriginalFullPath");
				
				if(variable!=null)
				{
					//then use this information to create a Url at the end
					string originalPath = variable.Value.ToString();
					
					originalImageDetails = new FileInfo(originalPath);
					
					galleryImage.OriginalImageLocalPath = originalImageDetails.FullName;
					galleryImage.OriginalImageLocalFolderName = originalImageDetails.Directory.Name;
					galleryImage.OriginalImageLocalFolderPath = originalImageDetails.Directory.FullName;

					galleryImage.OriginalImageDateTimeCreated = originalImageDetails.CreationTime;
					galleryImage.OriginalImageDateTimeModified = originalImageDetails.LastWriteTime;
				}
			}
			
			// New entries are appended, so the order of Apply calls is the gallery order of the
			// new images.
			_galleryContent.Images.Add(galleryImage);

			MessageChanged(_gu.GetText("This image is now ready for adding to the gallery"));
			PercentageChanged(100);
			// Returns the formatted copy, not the bitmap received.
			return source;

		}
		
		/// <summary>
		/// Builds and delivers the gallery once all images have passed through Apply. It resolves
		/// the template folder, merges earlier entries unless the mode is Overwrite, fills the
		/// template into the working folder, and then uploads or copies that folder. It finishes by
		/// releasing the working folder and clearing the list.
		/// </summary>
		public void PostProcessing()
		{
			
			PercentageChanged(0);

			DateTime galleryCreatedDate = DateTime.Now;

			// Nothing is built without images. ProcessBasicTagsOnly also reads the first and last
			// entries, so the list must not be empty.
			if(_galleryContent.Images.Count>0)
			{
				
				MessageChanged(_gu.GetText("Creating the gallery, this may take a few minutes..."));
			
				// An empty result means the template was not found. Directory.Exists returns false
				// for an empty string, so the first check already reports that case.
				string templateFolderPath = GetTemplateFolderPath();

				if(Directory.Exists(templateFolderPath)==false)
					ThrowException(new ProcessingException(_gu.GetText("Unable to create the website gallery because the template folder does not exist."), this));
				else if(templateFolderPath.Length==0)
					ThrowException(new ProcessingException(_gu.GetText("Unable to create the website gallery because the template folder does not exist."), this));

				// The same folder that already holds the Thumbnails and Images subfolders from
				// Apply.
				string temporaryGalleryFolderPath = _workingFolder.FullPath;

				//now if we are not overwriting then we need to download the existing xml file first
				if(_existingMode != WebsiteGalleryIfExistingMode.Overwrite)
				{
				
					// Both helpers return a path to a Content.xml file, or an empty string when no
					// earlier gallery is found.
					string existingContentXml = "";

					if(_location == WebsiteGalleryLocation.RemoteFTPFolder)
					{
						// The remote copy is downloaded into the root of the working folder as
						// Downloaded_Content.xml, so it is part of what is later delivered.
						existingContentXml = GetRemoteContentXml(temporaryGalleryFolderPath);
					}
					else
					{
						existingContentXml = GetLocalContentXml();
					}

					if(existingContentXml.Length>0)
					{
						// Inserts the earlier entries before or after the new ones depending on
						// the mode. Overwrite never reaches this point.
						_galleryContent.MergeContentXml(existingContentXml, _existingMode);
					}
				}
			
				// The gallery is built completely before any delivery starts, so copying and
				// uploading work on finished files.
				BuildGallery(templateFolderPath, temporaryGalleryFolderPath);

				if(_location == WebsiteGalleryLocation.RemoteFTPFolder)
				{
					UploadGallery(temporaryGalleryFolderPath);
				}
				else
				{
					CopyGallery(temporaryGalleryFolderPath);
				}

				// This cleanup happens only on the path where the gallery was built, so the next
				// run starts with an empty list.
				_workingFolder.Dispose();
				_galleryContent.Images.Clear();
				
				MessageChanged(_gu.GetText("Gallery created successfully"));
			}
			else
			{
				MessageChanged(_gu.GetText("Unable to create website gallery because no images where added"));
			}
		
			PercentageChanged(100);
		}

		/// <summary>
		/// Same cleanup as the end of PostProcessing, for a host that ends the processor without a
		/// completed run.
		/// </summary>
		public void Dispose()
		{
			_workingFolder.Dispose();
			_galleryContent.Images.Clear();
		}


		/// <summary>
		/// Turns the template folder into the gallery inside the working folder. Top-level files
		/// are dispatched by name. Images.js is written after them, and template subfolders are
		/// copied as they are. Content.xml is written last and records the full merged list of
		/// entries.
		/// </summary>
		private void BuildGallery(string templateFolderPath, string temporaryGalleryFolderPath)
		{
			
			DateTime galleryCreatedDate = DateTime.Now;

			string templateDetailsPath = Path.Combine(templateFolderPath, "Settings.xml");

			//work out the images per page
			int numOfImagesPerPage = CalculateImagesPerPage(templateFolderPath);

			// Only top-level files are processed for tags. Subfolders are copied without changes
			// further down.
			string[] templateFiles = Directory.GetFiles(templateFolderPath);
			foreach(string templateFile in templateFiles)
			{
				
				string templateFileName = Path.GetFileName(templateFile);

				// The dispatch is case-insensitive on a prefix: page.* files become paginated
				// pages, and showimage.* gets only the gallery-wide tags.
				if(templateFileName.ToLower().StartsWith("page."))
				{
					ProcessTemplatePage(templateFile, temporaryGalleryFolderPath, numOfImagesPerPage, galleryCreatedDate, false);
				}
				else if(templateFileName.ToLower().StartsWith("showimage."))
				{
					ProcessShowImagePage(templateFile, temporaryGalleryFolderPath, numOfImagesPerPage, galleryCreatedDate);
				}
				else
				{
					//can't use the extension method because then certain content such as .htaccess wont be
					//uploaded because its extension method is blank

					if(templateFileName.ToLower().EndsWith(".jpg") ||
						templateFileName.ToLower().EndsWith(".gif") ||
						templateFileName.ToLower().EndsWith(".png") ||
						templateFileName.ToLower().EndsWith(".jpeg") ||
						templateFileName.ToLower().EndsWith(".swf"))
					{
						// preview.jpg is never copied into the gallery. Other image and swf files
						// are copied byte for byte, replacing files of the same name.
						if(templateFileName.ToLower() != "preview.jpg")
						{
							File.Copy(templateFile, Path.Combine(temporaryGalleryFolderPath, Path.GetFileName(templateFile)), true);
						}
					}
					else
					{
						// Everything else, such as css, js, html or extension-less files, goes
						// through ProcessPage. A file is copied unchanged only when ProcessPage
						// reports it did not handle it.
						bool wasProcessed = ProcessPage(templateFile, temporaryGalleryFolderPath, numOfImagesPerPage, galleryCreatedDate);
						if(wasProcessed==false)
							File.Copy(templateFile, Path.Combine(temporaryGalleryFolderPath, Path.GetFileName(templateFile)), true);
					}
				}
			}
		
			// Written after the pages and listing every entry in the merged list order.
			CreateJavascriptImageListFile(temporaryGalleryFolderPath);


			// Copied into the same root that holds Thumbnails and Images, with no tag replacement
			// inside these folders.
			string[] templateFolders = Directory.GetDirectories(templateFolderPath);
			foreach(string templateFolder in templateFolders)
			{
				DirectoryInfo di = new DirectoryInfo(templateFolder);
				FileUtils.CopyFolder(templateFolder, Path.Combine(temporaryGalleryFolderPath, di.Name));
			}

			// Written last from the merged list, so a later run in a non-Overwrite mode can read
			// these entries back.
			_galleryContent.SaveAsXml(Path.Combine(temporaryGalleryFolderPath, "Content.xml"));

		}

		/// <summary>
		/// Handles template files that are neither Page nor ShowImage files. It first treats the
		/// file as a paginated template written under its own name. Only when no page was written
		/// does it replace just the gallery-wide tags. It returns true when the file has been
		/// written either way.
		/// </summary>
		private bool ProcessPage(string templateFile, string temporaryGalleryPath, int numOfImagesPerPage, DateTime galleryCreatedDate)
		{
		
			//e.g. some template files wont have any images on them e.g. css, js files etc
			//we need to just process the tags that are global on these

			//work out the images per page for non html files
			if(numOfImagesPerPage==0)
			{
				// Without a Page file, the file's own thumbnail slots decide the per-page count.
				numOfImagesPerPage = CalculateImagesInFile(templateFile);
			}
	
			//see if its a template
			bool result = ProcessTemplatePage(templateFile, temporaryGalleryPath, numOfImagesPerPage, galleryCreatedDate, true);

			// Fallback path: only the gallery-wide tags are replaced, and the file keeps its name.
			if(result==false)
			{
			
				//just do the basic tags because it isn't an image template
				StreamReader templateReader = new StreamReader(templateFile);
				string html = templateReader.ReadToEnd();
				templateReader.Close();

				int numTotalImages = _galleryContent.Images.Count;
				// Page count for the [TotalPageCount] tag. For example, 30 images with 12 per page
				// gives Ceiling(2.5) = 3.
				int numOfPages = (int)Math.Ceiling((float)numTotalImages/(float)numOfImagesPerPage);

				html = ProcessBasicTagsOnly(html, numOfPages, numTotalImages, galleryCreatedDate);
		
				string filename = Path.GetFileName(templateFile);

				StreamWriter sw = new StreamWriter(Path.Combine(temporaryGalleryPath, filename), false);
				sw.Write(html);
				sw.Close();

				result = true;
			}

			return result;
		}

		/// <summary>
		/// Writes the ShowImage template once under its own name with only the gallery-wide tags
		/// filled. The links built in ProcessImageTags pass each image's zero-based index to it as
		/// ?i=.
		/// </summary>
		private void ProcessShowImagePage(string templateFile, string temporaryGalleryPath, int numOfImagesPerPage, DateTime galleryCreatedDate)
		{
			StreamReader templateReader = new StreamReader(templateFile);
			string html = templateReader.ReadToEnd();
			templateReader.Close();

			int numTotalImages = _galleryContent.Images.Count;
			int numOfPages = (int)Math.Ceiling((float)numTotalImages/(float)numOfImagesPerPage);

			html = ProcessBasicTagsOnly(html, numOfPages, numTotalImages, galleryCreatedDate);
			
			string filename = Path.GetFileName(templateFile);
			StreamWriter sw = new StreamWriter(Path.Combine(temporaryGalleryPath, filename), false);
			sw.Write(html);
			sw.Close();
		}


		/// <summary>
		/// Writes Images.js into the gallery root. It declares an _images array of URL-encoded file
		/// names in list order, plus _hiResCount. For example, two entries produce "var _images =
		/// new Array(2);" followed by "_images[0] = ..." and "_images[1] = ..." lines, then the
		/// count.
		/// </summary>
		private void CreateJavascriptImageListFile(string folderPath)
		{
			int hiResCount = 0;

			string jsPath = Path.Combine(folderPath, "Images.js");

			StringBuilder js = new StringBuilder();
			js.Append("var _images = new Array(" + _galleryContent.Images.Count + ");\r\n");

			for(int i = 0; i < _galleryContent.Images.Count; i++)
			{
				GalleryImage image = (GalleryImage)_galleryContent.Images[i];

				js.Append("_images[" + i.ToString() + "] = \"" + image.UrlEncodedFilename + "\";\r\n");
				
				// Apply never sets HiResImageUrl, so this count only includes merged entries whose
				// stored value is non-empty.
				if(image.HiResImageUrl.Length>0)
				{
					hiResCount++;
				}
			}

			js.Append("var _hiResCount = " + hiResCount + ";\r\n");
		
			StreamWriter sw = new StreamWriter(jsPath, false);
			sw.Write(js.ToString());
			sw.Close();
		}

		/// <summary>
		/// Reads the template once, fills the gallery-wide tags, then writes one file per page.
		/// Each page gets its paging tags and its slice of images, and its unused tags are removed.
		/// Returns true if at least one page was written.
		/// </summary>
		private bool ProcessTemplatePage(string templateFile, string temporaryGalleryPath, int numOfImagesPerPage, DateTime galleryCreatedDate, bool keepOriginalName)
		{
			bool result = false;
			
			//ok so get the file extension
			string ext = Path.GetExtension(templateFile);

			StreamReader templateReader = new StreamReader(templateFile);
			string html = templateReader.ReadToEnd();
			templateReader.Close();

			//work out how many pages should be in this gallery
			int numTotalImages = _galleryContent.Images.Count;
			// Page count for this template. For example, 25 images with 10 slots per page gives
			// Ceiling(2.5) = 3 pages.
			int numOfPages = (int)Math.Ceiling((float)numTotalImages/(float)numOfImagesPerPage);
			html = ProcessBasicTagsOnly(html, numOfPages, numTotalImages, galleryCreatedDate);

			//now go through each page
			for(int pageNum = 1; pageNum <= numOfPages; pageNum++)
			{
				string pageHtml = html;

				// With extension .html, the pages are named default.html, page2.html, page3.html,
				// and so on. ProcessPagingTags builds its links with the same scheme.
				string filename = "page" + pageNum + ext;
				if(pageNum==1)
				{
					filename = "default" + ext;
				}

				// When the original name is kept, every page is written under the template's own
				// name, so each iteration replaces the same file and the last page's output
				// remains.
				if(keepOriginalName)
					filename = Path.GetFileName(templateFile);
				
				//replacing tags again because they will be different on each page
				pageHtml = ProcessBasicTagsOnly(pageHtml, numOfPages, numTotalImages, galleryCreatedDate);

				// Filled per page, after the shared tags, because it differs on each page.
				pageHtml = pageHtml.Replace("[CurrentPageNumber]", pageNum.ToString());
				pageHtml = ProcessPagingTags(pageHtml, pageNum, numOfPages, ext);

				//now do each image
				for(int imageNum = 1; imageNum <= numOfImagesPerPage; imageNum++)
				{
					
					// Maps a slot on a page to a list index. For example, page 2 with 12 slots per
					// page and slot 3 gives index 14 and image number 15.
					int currentImageIndex = ((pageNum-1)*numOfImagesPerPage) + (imageNum-1); 
					int currentImageNumber = currentImageIndex + 1;

					// The last page can have more slots than remaining images. The unfilled slots
					// are left for RemoveUnusedTags to clear.
					if(currentImageIndex<_galleryContent.Images.Count)
					{
						//we have another image to process
						GalleryImage currentImage = (GalleryImage)_galleryContent.Images[currentImageIndex];

						// Each call fills only the first remaining occurrence of each tag, so the
						// slots on a page are filled in document order, one image at a time.
						pageHtml = ProcessImageTags(pageHtml, currentImage, currentImageNumber, ext);
					}
				}

				//now we have got this far, lets remove all the tags that weren't used
				pageHtml = RemoveUnusedTags(pageHtml);

				
				// Overwrites any file of the same name already in the working folder.
				StreamWriter sw = new StreamWriter(Path.Combine(temporaryGalleryPath, filename), false);
				sw.Write(pageHtml);
				sw.Close();

				result=true;
			}

			return result;
		}

		/// <summary>
		/// Clears whatever slot tags remain after the images have been placed. Unfilled image and
		/// hi-res blocks are cut out together with their content, and single tags become empty
		/// strings.
		/// </summary>
		private string RemoveUnusedTags(string html)
		{
			html = html.Replace("[ThumbnailImage]", "");
			html = html.Replace("[ThumbnailImageNoLink]", "");
			html = html.Replace("[CurrentImageNumber]", "");
			html = html.Replace("[ThumbnailImageHRef]", "");
			html = html.Replace("[ImageHRef]", "");
			html = html.Replace("[HiResHRef]", "");
			// Removes whole blocks: Start2/End2 pairs that ProcessImageTags renamed for images
			// without a hi-res URL, and the Start/End pairs of slots that received no image.
			html = RemoveImageBlocks(html, "[HiResBlockStart]", "[HiResBlockEnd]");
			html = RemoveImageBlocks(html, "[HiResBlockStart2]", "[HiResBlockEnd2]");
			
			//need to do these individually for the case of the blocks inside the hires blocks
			html = html.Replace("[HiResBlockStart]", "");
			html = html.Replace("[HiResBlockEnd]", "");
			html = html.Replace("[HiResBlockStart2]", "");
			html = html.Replace("[HiResBlockEnd2]", "");

			html = html.Replace("[ShowImageHRef]", "");
			html = html.Replace("[ImageWidth]", "");
			html = html.Replace("[ImageHeight]", "");
			html = html.Replace("[ImageFilename]", "");
			html = html.Replace("[ImageFilenameNoExt]", "");
			html = html.Replace("[ImageLocalPath]", "");
			html = html.Replace("[ImageLocalFolderName]", "");
			html = html.Replace("[ImageLocalFolderPath]", "");
			html = html.Replace("[ImageDateCreateLong]", "");
			html = html.Replace("[ImageDateCreateShort]", "");
			html = html.Replace("[ImageTimeCreate]", "");
			html = html.Replace("[ImageDateModifiedLong]", "");
			html = html.Replace("[ImageDateModifiedShort]", "");
			html = html.Replace("[ImageTimeModified]", "");
			html = html.Replace("[ImageDateTakenLong]", "");
			html = html.Replace("[ImageDateTakenShort]", "");
			html = html.Replace("[ImageTimeTaken]", "");
			html = html.Replace("[ImageSizeBytes]", "");
			html = html.Replace("[ImageSize]", "");
			// ProcessImageTags strips only the block markers of filled slots, so any pair still
			// present belongs to an empty slot and is removed with its content.
			html = RemoveImageBlocks(html, "[ImageBlockStart]", "[ImageBlockEnd]");
			html = html.Replace("[ImageBlockStart]", "");
			html = html.Replace("[ImageBlockEnd]", "");

			// [ThumbnailMarker] only counts as a slot in CalculateImagesInFile. It has no content
			// and is simply stripped.
			html = html.Replace("[ThumbnailMarker]", "");
			// ProcessBasicTagsOnly has already replaced these in ProcessTemplatePage, so these
			// calls only remove what is still present.
			html = html.Replace("[HomepageUrl]", "");

			html = html.Replace("[BackgroundColour]", "");
			html = html.Replace("[TitleTextColour]", "");
			html = html.Replace("[DescriptionTextColour]", "");
			html = html.Replace("[GalleryTextColour]", "");
			html = html.Replace("[BackgroundColour0x]", "");
			html = html.Replace("[TitleTextColour0x]", "");
			html = html.Replace("[DescriptionTextColour0x]", "");
			html = html.Replace("[GalleryTextColour0x]", "");
			
			return html;
		}

		/// <summary>
		/// Repeatedly removes the first start tag and the first end tag after it, together with
		/// everything between them. It stops when no start tag remains or a start tag has no end
		/// after it; that lone marker is left for the caller's Replace. For example, "a[S]x[E]b"
		/// becomes "ab".
		/// </summary>
		private string RemoveImageBlocks(string html, string startTag, string endTag)
		{

			bool finished = false;

			while(finished==false)
			{
				
				int startFind = html.IndexOf(startTag);

				if(startFind >= 0)
				{
					// The end tag is searched for from the start tag's position, so an end tag
					// that comes before it is ignored.
					int endFind = html.IndexOf(endTag, startFind);

					if(endFind >= 0)
					{
						// The removed length covers the end tag as well as the text from the start
						// tag to it.
						html = html.Remove(startFind, ((endFind - startFind) + endTag.Length));
					}
					else
					{
						//need to exit the loop
						finished = true;
					}
				}
				else
				{
					finished = true;
				}
			}

			return html;
		}

		/// <summary>
		/// Replaces only the first occurrence of a tag. For example, with three [ImageHRef] slots
		/// the first call fills slot one and the next image's call fills slot two.
		/// </summary>
		private string ReplaceCurrentImageTag(string html, string tag, string data)
		{
			int index = html.IndexOf(tag);
			if(index >= 0)
			{
				html = html.Remove(index, tag.Length);
				html = html.Insert(index, data);
			}
			
			return html;
		}

		/// <summary>
		/// Fills the first free slot of each per-image tag with data from one image. It builds the
		/// thumbnail link, the ShowImage link, the sizes and dates, and the local file details, and
		/// it resolves that slot's hi-res block.
		/// </summary>
		private string ProcessImageTags(string html, GalleryImage currentImage, int currentImageNumber, string ext)
		{

			int arrayOffset = currentImageNumber - 1;
			string filenameWithoutPath = Path.GetFileName(currentImage.FullSizeImagePath);

			string thumbHref = currentImage.ThumbnailImageUrl;
			string bigHref = currentImage.FullSizeImageUrl;
			string hiresHref = currentImage.HiResImageUrl;
			// Uses the page template's extension and a zero-based index. For example, image number
			// 15 with .html gives "ShowImage.html?i=14", matching the _images index in Images.js.
			string showHref = "ShowImage" + ext + "?i=" + arrayOffset;
			
			// The thumbnail is linked to the ShowImage page and opens in a new window.
			html = ReplaceCurrentImageTag(html, "[ThumbnailImage]", "<a target=\"_blank\" href=\"" + showHref + "\"><img src=\"" + thumbHref + "\" border=\"0\" alt=\"Click here to see a larger version of this image.\"></a>");
			html = ReplaceCurrentImageTag(html, "[ThumbnailImageNoLink]", "<img src=\"" + thumbHref + "\" border=\"0\">");

			html = ReplaceCurrentImageTag(html, "[CurrentImageNumber]", currentImageNumber.ToString());

			html = ReplaceCurrentImageTag(html, "[ThumbnailImageHRef]", thumbHref);
			html = ReplaceCurrentImageTag(html, "[ImageHRef]", bigHref);
			html = ReplaceCurrentImageTag(html, "[ShowImageHRef]", showHref);

			html = ReplaceCurrentImageTag(html, "[ImageWidth]", currentImage.FullSizeImageWidth.ToString());
			html = ReplaceCurrentImageTag(html, "[ImageHeight]", currentImage.FullSizeImageHeight.ToString());
			html = ReplaceCurrentImageTag(html, "[ImageFilename]", filenameWithoutPath);
			html = ReplaceCurrentImageTag(html, "[ImageFilenameNoExt]", Path.GetFileNameWithoutExtension(currentImage.FullSizeImagePath));
			// Stripping only this slot's block markers keeps the block's content for a filled
			// slot.
			html = ReplaceCurrentImageTag(html, "[ImageBlockStart]", "");
			html = ReplaceCurrentImageTag(html, "[ImageBlockEnd]", "");
			html = ReplaceCurrentImageTag(html, "[ImageDateTakenLong]", currentImage.DateTaken.ToLongDateString());
			html = ReplaceCurrentImageTag(html, "[ImageDateTakenShort]", currentImage.DateTaken.ToShortDateString());
			html = ReplaceCurrentImageTag(html, "[ImageTimeTaken]", currentImage.DateTaken.ToShortTimeString());
			html = ReplaceCurrentImageTag(html, "[ImageSizeBytes]", currentImage.FullSizeImageSize.ToString());
			// FileUtils formats the byte count as readable text, while [ImageSizeBytes] gets the
			// raw number.
			html = ReplaceCurrentImageTag(html, "[ImageSize]", FileUtils.MakeFileSizeText(currentImage.FullSizeImageSize));

			html = ReplaceCurrentImageTag(html, "[ImageLocalPath]", currentImage.OriginalImageLocalPath);
			html = ReplaceCurrentImageTag(html, "[ImageLocalFolderName]", currentImage.OriginalImageLocalFolderName);
			html = ReplaceCurrentImageTag(html, "[ImageLocalFolderPath]", currentImage.OriginalImageLocalFolderPath);
			html = ReplaceCurrentImageTag(html, "[ImageDateCreateLong]", currentImage.OriginalImageDateTimeCreated.ToLongDateString());
			html = ReplaceCurrentImageTag(html, "[ImageDateCreateShort]", currentImage.OriginalImageDateTimeCreated.ToShortDateString());
			html = ReplaceCurrentImageTag(html, "[ImageTimeCreate]", currentImage.OriginalImageDateTimeCreated.ToShortTimeString());
			html = ReplaceCurrentImageTag(html, "[ImageDateModifiedLong]", currentImage.OriginalImageDateTimeModified.ToLongDateString());
			html = ReplaceCurrentImageTag(html, "[ImageDateModifiedShort]", currentImage.OriginalImageDateTimeModified.ToShortDateString());
			html = ReplaceCurrentImageTag(html, "[ImageTimeModified]", currentImage.OriginalImageDateTimeModified.ToShortTimeString());
			
			html = ReplaceCurrentImageTag(html, "[HiResHRef]", hiresHref);

			//hires blocks
			if(hiresHref.Length>0)
			{
				// With a hi-res URL the markers are removed and the content stays. Otherwise they
				// are renamed to Start2/End2. Renaming moves them out of the way of the next
				// image's call, which would otherwise match this slot's first marker again, and
				// RemoveUnusedTags later deletes the renamed block with its content.
				html = ReplaceCurrentImageTag(html, "[HiResBlockStart]", "");
				html = ReplaceCurrentImageTag(html, "[HiResBlockEnd]", "");
			}
			else
			{
				html = ReplaceCurrentImageTag(html, "[HiResBlockStart]", "[HiResBlockStart2]");
				html = ReplaceCurrentImageTag(html, "[HiResBlockEnd]", "[HiResBlockEnd2]");
			}

			return html;
		}

		/// <summary>
		/// Fills first, previous, next and last buttons and hrefs for one page. The links follow
		/// the default/pageN naming used when the files are written. For example, on page 1 of 3
		/// the first and previous tags are blank, next is page2 and last is page3. On page 3 of 3
		/// the next and last tags are blank.
		/// </summary>
		private string ProcessPagingTags(string html, int currentPage, int numOfPages, string ext)
		{
			
			string firstPagePath = "default" + ext;
			string lastPagePath = "page" + numOfPages.ToString() + ext;

			// Computed for every page but only used where the checks below allow them.
			string nextPagePath = "page" + (currentPage+1).ToString() + ext;
			string previousPagePath = "page" + (currentPage-1).ToString() + ext;
			// No page1 file exists, because the first page is written as default.
			if(currentPage==2)
			{
				previousPagePath = firstPagePath;
			}
		

			// Page 1 has no first or previous link, so those tags become empty.
			if(currentPage>1)
			{
				html = html.Replace("[FirstPageButton]", "<a href=\"" + firstPagePath + "\"><img src=\"First.gif\" border=\"0\" alt=\"Go to the first page in this gallery.\"></a>");
				html = html.Replace("[PreviousPageButton]", "<a href=\"" + previousPagePath + "\"><img src=\"Previous.gif\" border=\"0\"alt=\"Move back to the previous page.\"></a>");

				html = html.Replace("[FirstPageHRef]", firstPagePath);
				html = html.Replace("[PreviousPageHRef]", previousPagePath);
			}
			else
			{
				html = html.Replace("[FirstPageButton]", "");
				html = html.Replace("[PreviousPageButton]", "");

				html = html.Replace("[FirstPageHRef]", "");
				html = html.Replace("[PreviousPageHRef]", "");
			}

			// The last page has no next or last link.
			if(currentPage<numOfPages)
			{
				html = html.Replace("[LastPageButton]", "<a href=\"" + lastPagePath + "\"><img src=\"Last.gif\" border=\"0\" alt=\"Go to the last page in this gallery.\"></a>");
				html = html.Replace("[NextPageButton]", "<a href=\"" + nextPagePath + "\"><img src=\"Next.gif\" border=\"0\" alt=\"Move forward to the next page.\"></a>");
			
				html = html.Replace("[LastPageHRef]", lastPagePath);
				html = html.Replace("[NextPageHRef]", nextPagePath);
			}
			else
			{
				html = html.Replace("[LastPageButton]", "");
				html = html.Replace("[NextPageButton]", "");

				html = html.Replace("[LastPageHRef]", "");
				html = html.Replace("[NextPageHRef]", "");
			}
			
			return html;
		}

		/// <summary>
		/// Replaces the tags that are the same on every page: title, description, counts, creation
		/// date and time, homepage URL, colours, and links to the first and last images. It indexes
		/// the first and last list entries, so at least one image must be in the list.
		/// </summary>
		private string ProcessBasicTagsOnly(string html, int numOfPages, int numOfTotalImages, DateTime galleryCreatedDate)
		{

			html = html.Replace("[PageTitle]", _title);
			html = html.Replace("[PageDescription]", _description);

			html = html.Replace("[TotalPageCount]", numOfPages.ToString());
			html = html.Replace("[TotalImagesCount]", numOfTotalImages.ToString());

			html = html.Replace("[TodayDateLong]", galleryCreatedDate.ToLongDateString());
			html = html.Replace("[TodayDateShort]", galleryCreatedDate.ToShortDateString());
			html = html.Replace("[TimeNow]", galleryCreatedDate.ToShortTimeString());

			html = html.Replace("[HomepageUrl]", _homepageUrl);

			// Each colour is converted once and used twice. The 0x variants swap '#' for "0x", so
			// a hex value such as "#102030" becomes "0x102030".
			string hexBackground = GalsaDex.Framework.Controls.ColourPicker.Utils.ColourConverter.ColorToHex(_backgroundColour);
			string hexTitleText = GalsaDex.Framework.Controls.ColourPicker.Utils.ColourConverter.ColorToHex(_titleTextColour);
			string hexDescriptionText = GalsaDex.Framework.Controls.ColourPicker.Utils.ColourConverter.ColorToHex(_descriptionTextColour);
			string hexGalleryText = GalsaDex.Framework.Controls.ColourPicker.Utils.ColourConverter.ColorToHex(_galleryTextColour);

			html = html.Replace("[BackgroundColour]", hexBackground);
			html = html.Replace("[TitleTextColour]", hexTitleText);
			html = html.Replace("[DescriptionTextColour]", hexDescriptionText);
			html = html.Replace("[GalleryTextColour]", hexGalleryText);
			
			html = html.Replace("[BackgroundColour0x]", hexBackground.Replace("#", "0x"));
			html = html.Replace("[TitleTextColour0x]", hexTitleText.Replace("#", "0x"));
			html = html.Replace("[DescriptionTextColour0x]", hexDescriptionText.Replace("#", "0x"));
			html = html.Replace("[GalleryTextColour0x]", hexGalleryText.Replace("#", "0x"));
			
			//now the first image
			GalleryImage firstImage = (GalleryImage)_galleryContent.Images[0];

			// The first and last image links are rebuilt from the file names of the stored local
			// paths, prefixed with the gallery's folder names, rather than taken from the stored
			// URLs.
			string thumbFirstFilename = Path.GetFileName(firstImage.ThumbnailImagePath);
			string fullFirstFilename = Path.GetFileName(firstImage.FullSizeImagePath);

			html = html.Replace("[FirstThumbnailHRef]", "Thumbnails/" + thumbFirstFilename);
			html = html.Replace("[FirstImageHRef]", "Images/" + fullFirstFilename);

			//now the last image
			GalleryImage lastImage = (GalleryImage)_galleryContent.Images[(_galleryContent.Images.Count-1)];

			// The last entry of the merged list, which depends on the merge mode.
			string thumLastFilename = Path.GetFileName(lastImage.ThumbnailImagePath);
			string fullLastFilename = Path.GetFileName(lastImage.FullSizeImagePath);

			html = html.Replace("[LastThumbnailHRef]", "Thumbnails/" + thumLastFilename);
			html = html.Replace("[LastImageHRef]", "Images/" + fullLastFilename);

			return html;
		}

		

		#region helper methods

	
		/// <summary>
		/// Counts the slots in the first file that matches Page.* in the template folder. Returns 0
		/// when there is none. Only one Page file decides the count for the whole gallery.
		/// </summary>
		private int CalculateImagesPerPage(string templateFolderPath)
		{
			
			int numOfImagesPerPage = 0;
			string[] templateFiles = Directory.GetFiles(templateFolderPath, "Page.*");
			if(templateFiles.GetLength(0)>0)
			{
				string firstPageFile = templateFiles[0];
				numOfImagesPerPage = CalculateImagesInFile(firstPageFile);
			}
			
			return numOfImagesPerPage;
		}

		/// <summary>
		/// Counts the three slot tags in one file. For example, 8 [ThumbnailImage] tags and 4
		/// [ThumbnailMarker] tags give 12 images per page.
		/// </summary>
		private int CalculateImagesInFile(string filePath)
		{
			int numOfImagesPerPage = 0;
			StreamReader firstPageReader = new StreamReader(filePath);
			string html = firstPageReader.ReadToEnd();
			firstPageReader.Close();
			
			numOfImagesPerPage = CountSubStrings(html, "[ThumbnailImage]");
			numOfImagesPerPage += CountSubStrings(html, "[ThumbnailImageNoLink]");
			numOfImagesPerPage += CountSubStrings(html, "[ThumbnailMarker]");

			return numOfImagesPerPage;
		}

		/// <summary>
		/// The brackets are escaped because otherwise the pattern would be a character class
		/// matching any single listed character. Other regex symbols are not escaped, and the tags
		/// passed in contain none.
		/// </summary>
		private int CountSubStrings(string html, string subString)
		{
			subString = subString.Replace("[", @"\[");
			subString = subString.Replace("]", @"\]");
			
			Regex reg = new Regex(subString);
			MatchCollection matches = reg.Matches(html);

			return matches.Count;
		}

		/// <summary>
		/// Returns the path of Content.xml in the resolved local destination folder, or an empty
		/// string if that file does not exist. PostProcessing passes it to MergeContentXml as a
		/// path.
		/// </summary>
		private string GetLocalContentXml()
		{
			
			string result;

			string folderPath = VariableUtils.ReplaceVariableTags(_localFolderPath, _variables);
			
			result = Path.Combine(folderPath, "Content.xml");

			if(File.Exists(result)==false)
				result = "";

			return result;
		}

		/// <summary>
		/// Downloads the remote Content.xml into the working folder and returns the local path, or
		/// an empty string when it cannot be fetched. Settings are resolved and checked the same
		/// way as in UploadGallery.
		/// </summary>
		private string GetRemoteContentXml(string temporaryGalleryFolderPath)
		{
			string result = "";

			string remoteValue = VariableUtils.ReplaceVariableTags(_remoteServer, _variables);
			
			string remoteFolderValue = VariableUtils.ReplaceVariableTags(_remoteFolderPath, _variables);
			string userName = VariableUtils.ReplaceVariableTags(_userName, _variables);
			string password = VariableUtils.ReplaceVariableTags(_password, _variables);

			// Backslashes become forward slashes and doubled slashes are collapsed. For example,
			// "photos\gallery" becomes "photos/gallery".
			remoteFolderValue = remoteFolderValue.Replace(@"\", @"/");
			remoteFolderValue = remoteFolderValue.Replace(@"//", @"/");

			if(remoteValue.Length==0)
				ThrowException(new ProcessingException(_gu.GetText("Unable to upload the gallery because the remote server is empty."), this));
			
			if(remoteFolderValue.Length==0)
				ThrowException(new ProcessingException(_gu.GetText("Unable to upload the gallery because the remote folder path is empty."), this));

			if(userName.Length==0)
				ThrowException(new ProcessingException(_gu.GetText("Unable to upload the gallery because the user name is empty."), this));

			if(password.Length==0)
				ThrowException(new ProcessingException(_gu.GetText("Unable to upload the gallery because the password is empty."), this));
			
			// The connection is made before the try block, so a failure to connect is not caught
			// by the FtpException handler here.
			IFtpClient ftp = new FtpClient();

			ftp.Connect(remoteValue, _port, userName, password, _mode, FtpTransferMode.Binary);

			//We will try to download the Content.xml file, if this file is not there then it is the first time this gallery has been created in this FTP folder,
			//then we will catch the exception thrown by the FTP and not create a Content.xml file so it will overwrite it as it doesn't exist...
			try
			{
				ftp.ChangeWorkingDirectory(remoteFolderValue);

				// Saved in the working folder root, next to the files that are later uploaded.
				result = Path.Combine(temporaryGalleryFolderPath, "Downloaded_Content.xml");
				ftp.DownloadFile(result, "Content.xml");
				ftp.Disconnect();
			}
			catch(FtpException)
			{
				// A missing remote folder or Content.xml counts as no earlier gallery, so nothing
				// is merged.
				result = "";
			}

			return result;
		}

		/// <summary>
		/// Resolves the local destination, creates it if needed, and copies the whole working
		/// folder into it, including Thumbnails, Images, the pages and Content.xml.
		/// </summary>
		private void CopyGallery(string temporaryGalleryPath)
		{
			string localValue = VariableUtils.ReplaceVariableTags(_localFolderPath, _variables);
			
			if(localValue.Length==0)
				ThrowException(new ProcessingException(_gu.GetText("Unable to save the gallery in a local folder because the local folder path was empty."), this));

			//create if it doesn't exist
			if(Directory.Exists(localValue)==false)
				Directory.CreateDirectory(localValue);
			
			MessageChanged(_gu.GetText("Saving the gallery files into the local folder..."));

			FileUtils.CopyFolder(temporaryGalleryPath, localValue);
		}

		/// <summary>
		/// Resolves and checks the FTP settings, connects, and enters the remote folder with the
		/// client's second argument set to true. It then uploads the whole working folder and
		/// disconnects. Progress from the folder upload is forwarded to the host through
		/// ftp_PercentProcessedChanged.
		/// </summary>
		private void UploadGallery(string temporaryGalleryPath)
		{
			
			string remoteValue = VariableUtils.ReplaceVariableTags(_remoteServer, _variables);
			string remoteFolderValue = VariableUtils.ReplaceVariableTags(_remoteFolderPath, _variables);
			string userName = VariableUtils.ReplaceVariableTags(_userName, _variables);
			string password = VariableUtils.ReplaceVariableTags(_password, _variables);

			remoteFolderValue = remoteFolderValue.Replace(@"\", @"/");
			remoteFolderValue = remoteFolderValue.Replace(@"//", @"/");

			if(remoteValue.Length==0)
				ThrowException(new ProcessingException(_gu.GetText("Unable to upload the gallery because the remote server is empty."), this));
			
			if(remoteFolderValue.Length==0)
				ThrowException(new ProcessingException(_gu.GetText("Unable to upload the gallery because the remote folder path is empty."), this));

			if(userName.Length==0)
				ThrowException(new ProcessingException(_gu.GetText("Unable to upload the gallery because the user name is empty."), this));

			if(password.Length==0)
				ThrowException(new ProcessingException(_gu.GetText("Unable to upload the gallery because the password is empty."), this));
			
			IFtpClient ftp = new FtpClient();

			ftp.Connect(remoteValue, _port, userName, password, _mode, FtpTransferMode.Binary);

			//NOTE: chained events
			ftp.FolderUploadPercentProcessedChanged += new PercentProcessedChangedHandler(ftp_PercentProcessedChanged);
			
			// An FtpException while entering the folder is wrapped in a ProcessingException that
			// keeps it as the inner exception.
			try
			{
				ftp.ChangeWorkingDirectory(remoteFolderValue, true);
			}
			catch(FtpException ex)
			{
				ThrowException(new ProcessingException(_gu.GetText("Unable to upload the gallery beacuase the remote folder path was invalid."), this, ex));
			}
			
			MessageChanged(_gu.GetText("Uploading the gallery files to the ftp server..."));

			try
			{
				// Uploads the working folder's content, which includes any downloaded Content.xml
				// copy.
				ftp.UploadFolder(temporaryGalleryPath);
			}
			catch(FtpException fex)
			{
				ThrowException(new ProcessingException("The gallery failed to upload because: " + fex.Message, this, fex));
			}

			ftp.Disconnect();

			MessageChanged(_gu.GetText("Uploading complete"));

		}

		/// <summary>
		/// Passes the FTP client's upload percentage on as this processor's progress.
		/// </summary>
		private void ftp_PercentProcessedChanged(object sender, IPercentProcessedChangedArgs e)
		{
			this.PercentageChanged(e.Percentage);
		}

		#endregion

		#region ClassHelpers

		/// <summary>
		/// Holds the gallery's GalleryImage entries in display order. It reads earlier entries from
		/// a Content.xml file and writes the current list back in the same element layout.
		/// </summary>
		private class GalleryContent
		{

			/// <summary>
			/// An untyped list. Callers cast each item to GalleryImage.
			/// </summary>
			private ArrayList _images = new ArrayList();

			public GalleryContent()
			{
			}

			public ArrayList Images
			{
				get { return _images; }
			}

			/// <summary>
			/// Loads a Content.xml file from the given path and inserts its entries before or after
			/// the current ones according to the mode. Overwrite is never passed here, and any
			/// other mode would add nothing.
			/// </summary>
			public void MergeContentXml(string contentXmlFilePath, WebsiteGalleryIfExistingMode mode)
			{
				
				XmlDocument doc = new XmlDocument();
				// With no resolver, external resources referenced by the XML document are not
				// fetched while loading.
				doc.XmlResolver = null;
				doc.Load(contentXmlFilePath);

				ArrayList importedImages = new ArrayList();

				// Reads only the direct Image children of the root element, which is the layout
				// SaveAsXml writes.
				XmlNodeList nodes = doc.DocumentElement.SelectNodes("Image");
				
				foreach(XmlElement node in nodes)
				{
					GalleryImage image = new GalleryImage();
					
					// Every child element must be present. SelectSingleNode returns null for a
					// missing one, and reading InnerText on that null throws.
					image.FullSizeImageUrl = node.SelectSingleNode("FullSizeImageUrl").InnerText;
					image.ThumbnailImageUrl = node.SelectSingleNode("ThumbnailImageUrl").InnerText;
					image.HiResImageUrl = node.SelectSingleNode("HiResImageUrl").InnerText;
					
					image.FullSizeImagePath = node.SelectSingleNode("FullSizeImagePath").InnerText;
					image.ThumbnailImagePath = node.SelectSingleNode("ThumbnailImagePath").InnerText;
					image.HiResImagePath = node.SelectSingleNode("HiResImagePath").InnerText;

					image.FullSizeImageWidth = int.Parse(node.SelectSingleNode("FullSizeImageWidth").InnerText);
					image.FullSizeImageHeight = int.Parse(node.SelectSingleNode("FullSizeImageHeight").InnerText);

					// Dates are written by SaveAsXml with ToString and read back with
					// DateTime.Parse, both under the current culture, so the text round-trips only
					// when both runs use the same culture settings.
					image.DateTaken = DateTime.Parse(node.SelectSingleNode("DateTaken").InnerText);
					
					image.FullSizeImageSize = long.Parse(node.SelectSingleNode("FullSizeImageSize").InnerText);
					
					image.OriginalImageLocalPath = node.SelectSingleNode("OriginalImageLocalPath").InnerText;

					image.OriginalImageLocalFolderName = node.SelectSingleNode("OriginalImageLocalFolderName").InnerText;
					image.OriginalImageLocalFolderPath = node.SelectSingleNode("OriginalImageLocalFolderPath").InnerText;

					image.OriginalImageDateTimeCreated = DateTime.Parse(node.SelectSingleNode("OriginalImageDateTimeCreated").InnerText);
					image.OriginalImageDateTimeModified = DateTime.Parse(node.SelectSingleNode("OriginalImageDateTimeModified").InnerText);
					
					image.UrlEncodedFilename = node.SelectSingleNode("UrlEncodedFilename").InnerText;
					
					importedImages.Add(image);
				}

				if(importedImages.Count>0)
				{
					if(mode == WebsiteGalleryIfExistingMode.AddImagesToEnd)
					{
						
						// Earlier entries go first, so new images come after them. For example,
						// earlier A and B with new C gives A, B, C.
						_images.InsertRange(0, importedImages);
					}
					else if(mode == WebsiteGalleryIfExistingMode.AddImagesToStart)
					{
						// New images stay first and earlier entries follow. For example, new C
						// with earlier A and B gives C, A, B.
						_images.AddRange(importedImages);
					}
				}
			}

			/// <summary>
			/// Writes the list as Content.xml in UTF-8. FileMode.Create replaces an existing file.
			/// The element names and order match what MergeContentXml reads back.
			/// </summary>
			public void SaveAsXml(string filePath)
			{
				
				FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write);

				XmlTextWriter wr = new XmlTextWriter(fs, System.Text.Encoding.UTF8);
				
				wr.WriteStartDocument();
				
				wr.WriteStartElement("Images");

				foreach(GalleryImage image in _images)
				{
					wr.WriteStartElement("Image");

					wr.WriteStartElement("FullSizeImageUrl");
					wr.WriteString(image.FullSizeImageUrl);
					wr.WriteEndElement();

					wr.WriteStartElement("ThumbnailImageUrl");
					wr.WriteString(image.ThumbnailImageUrl);
					wr.WriteEndElement();

					wr.WriteStartElement("HiResImageUrl");
					wr.WriteString(image.HiResImageUrl);
					wr.WriteEndElement();
					

					wr.WriteStartElement("FullSizeImagePath");
					wr.WriteString(image.FullSizeImagePath);
					wr.WriteEndElement();

					wr.WriteStartElement("ThumbnailImagePath");
					wr.WriteString(image.ThumbnailImagePath);
					wr.WriteEndElement();

					wr.WriteStartElement("HiResImagePath");
					wr.WriteString(image.HiResImagePath);
					wr.WriteEndElement();


					wr.WriteStartElement("FullSizeImageWidth");
					wr.WriteString(image.FullSizeImageWidth.ToString());
					wr.WriteEndElement();

					wr.WriteStartElement("FullSizeImageHeight");
					wr.WriteString(image.FullSizeImageHeight.ToString());
					wr.WriteEndElement();

					wr.WriteStartElement("DateTaken");
					// Written in the current culture's default date and time format, which
					// DateTime.Parse reads back in MergeContentXml.
					wr.WriteString(image.DateTaken.ToString());
					wr.WriteEndElement();

					wr.WriteStartElement("FullSizeImageSize");
					wr.WriteString(image.FullSizeImageSize.ToString());
					wr.WriteEndElement();


					wr.WriteStartElement("OriginalImageLocalPath");
					wr.WriteString(image.OriginalImageLocalPath);
					wr.WriteEndElement();

					wr.WriteStartElement("OriginalImageLocalFolderName");
					wr.WriteString(image.OriginalImageLocalFolderName);
					wr.WriteEndElement();
					
					wr.WriteStartElement("OriginalImageLocalFolderPath");
					wr.WriteString(image.OriginalImageLocalFolderPath);
					wr.WriteEndElement();

					wr.WriteStartElement("OriginalImageDateTimeCreated");
					wr.WriteString(image.OriginalImageDateTimeCreated.ToString());
					wr.WriteEndElement();

					wr.WriteStartElement("OriginalImageDateTimeModified");
					wr.WriteString(image.OriginalImageDateTimeModified.ToString());
					wr.WriteEndElement();

					wr.WriteStartElement("UrlEncodedFilename");
					wr.WriteString(image.UrlEncodedFilename);
					wr.WriteEndElement();

					wr.WriteEndElement();
				}

				wr.WriteEndElement();

				wr.WriteEndDocument();
				// Flushes the writer before the stream is flushed and both are closed, so all
				// buffered XML reaches the file.
				wr.Flush();
				
				fs.Flush();

				wr.Close();
				fs.Close();
			}
		}

		/// <summary>
		/// Plain data record for one gallery image. It holds the relative URLs used in pages, the
		/// working-folder paths of the files, the size and dates, and details of the original local
		/// file.
		/// </summary>
		private class GalleryImage
		{
			private string _fullSizeImageUrl = "";			//for the web address
			private string _thumbnailImageUrl = "";			//for the web address
			private string _hiresImageUrl = "";				//for the web address

			private string _fullSizeImagePath = "";			//for uploading the file
			private string _thumbnailImagePath = "";		//for uploading the file
			private string _hiresImagePath = "";			//for uploading the file
			
			/// <summary>
			/// Dimensions of the image before resizing, as recorded in Apply, not of the larger
			/// JPEG.
			/// </summary>
			private int _imageWidth = 0;
			private int _imageHeight = 0;
			
			/// <summary>
			/// Defaults to construction time. Apply replaces DateTaken with the EXIF value, while
			/// the original-file dates keep this default when there is no OriginalFullPath
			/// variable.
			/// </summary>
			private DateTime _dateTaken = DateTime.Now;
			/// <summary>
			/// Byte length of the larger JPEG written in Apply.
			/// </summary>
			private long _imageSize = 0;
			
			private string _originalImageLocalPath = "";
			private string _originalImageLocalFolderName = "";
			private string _originalImageLocalFolderPath = "";
			private DateTime _originalImageDateTimeCreated = DateTime.Now;
			private DateTime _originalImageDateTimeModified = DateTime.Now;

			/// <summary>
			/// Written into Images.js and used as the file name for both JPEGs.
			/// </summary>
			private string _urlEncodedFilename = "";

			public GalleryImage()
			{
			}

			public string UrlEncodedFilename
			{
				get { return _urlEncodedFilename; }
				set { _urlEncodedFilename = value; }
			}

			public string FullSizeImageUrl
			{
				get { return _fullSizeImageUrl; }
				set { _fullSizeImageUrl = value; }
			}

			public string ThumbnailImageUrl
			{
				get { return _thumbnailImageUrl; }
				set { _thumbnailImageUrl = value; }
			}

			public string HiResImageUrl
			{
				get { return _hiresImageUrl; }
				set { _hiresImageUrl = value; }
			}

			public string FullSizeImagePath
			{
				get { return _fullSizeImagePath; }
				set { _fullSizeImagePath = value; }
			}

			public string ThumbnailImagePath
			{
				get { return _thumbnailImagePath; }
				set { _thumbnailImagePath = value; }
			}

			public string HiResImagePath
			{
				get { return _hiresImagePath; }
				set { _hiresImagePath = value; }
			}

			public int FullSizeImageWidth
			{
				get { return _imageWidth; }
				set { _imageWidth = value; }
			}

			public int FullSizeImageHeight
			{
				get { return _imageHeight; }
				set { _imageHeight = value; }
			}

			public DateTime DateTaken
			{
				get { return _dateTaken; }
				set { _dateTaken = value; }
			}

			public long FullSizeImageSize
			{
				get { return _imageSize; }
				set { _imageSize = value; }
			}

			public string OriginalImageLocalPath
			{
				get { return _originalImageLocalPath; }
				set { _originalImageLocalPath = value;}
			}
			
			public string OriginalImageLocalFolderName
			{
				get { return _originalImageLocalFolderName; }
				set { _originalImageLocalFolderName = value;}
			}

			public string OriginalImageLocalFolderPath
			{
				get { return _originalImageLocalFolderPath; }
				set { _originalImageLocalFolderPath = value;}
			}

			public DateTime OriginalImageDateTimeCreated
			{
				get { return _originalImageDateTimeCreated; }
				set { _originalImageDateTimeCreated = value;}
			}

			public DateTime OriginalImageDateTimeModified
			{
				get { return _originalImageDateTimeModified; }
				set { _originalImageDateTimeModified = value;}
			}
		}




		#endregion
	}
}
