using System;
using System.Drawing;
using System.Drawing.Design;

using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.Imaging.Processors
{ 
	/// <summary>
	/// Sets the specified EXIF property for an image to the specificed value.
	/// </summary>
	/// @stereotype operation
	[Serializable]
	public class SetEXIFProperty : ImageProcessor, IImageProcessor
	{
		#region Member Variables
		private SetEXIFPropertyTag _tag = SetEXIFPropertyTag.Title;
		private string _text = "";
		#endregion
	
		#region Constructors
		public SetEXIFProperty()
		{
		}

		public SetEXIFProperty(SetEXIFPropertyTag tag, string text)
		{
			Tag = tag;
			Text = text;
		}
		#endregion

		#region Properties
		/// <summary>
		/// The name of the processing action.
		/// </summary>
		/// @semantics This value should remain consitant and can be used to identify the processing action.
		[PropertyInfo("Name", "The name of this image procesing action.", "Standard")]
		public string Name
		{
			get {return "Set EXIF Property";}
		}
	
		/// <summary>
		/// A description of what the processing action does.
		/// </summary>
		/// @semantics Use this description to describe the purpose of this action in a user interface.
		[PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard")]
		public string Description
		{
			get {return "Sets a given EXIF property in the image to the specified text value. These EXIF metadata tags can only be saved in formats that support them.";}
		}

		/// <summary>
		/// The suggested category path of the processing action.
		/// </summary>
		/// @semantics Use this value to arrange the processing actions into a hierachy in a user interface. 
		/// 
		/// Implement hiearchy paths by separating the top level category, sub category and 
		/// sub sub category etc. (to any level required) with the forward slash character '/'.
		/// 
		/// For example, an action may return a value such as: 
		/// 
		///      Transform/Resize
		///      
		/// This action would appear in the category named 'Resize', under the parent category named 'Transform' in a user 
		/// interface. If the 'Transform' or 'Resize' categories don't already exist, they will be created automatically in the user interface. 
		[PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard")]
		public string CategoryPath
		{
			get {return "EXIF";}
		}

		/// <summary>
		/// The EXIF tag to set.
		/// </summary>
		[PropertyInfo("Tag", "The EXIF tag to set.", "Basic Settings", null, 0)]
		public SetEXIFPropertyTag Tag
		{
			get {return _tag;}
			set {_tag = value;}
		}

		/// <summary>
		/// The value to save in the EXIF metadata tag.
		/// </summary>
		[PropertyInfo("Text", "The value to save in the EXIF metadata tag.", "Basic Settings", null, 1)]
		public string Text
		{
			get {return _text;}
			set {_text = value;}
		}
		#endregion

		#region IImageProcessor Members
		public void PreProcessing()
		{
			
		}

		/// <summary>
		/// Works on a formatted copy and returns it, so the input bitmap is never changed. The
		/// Region is ignored because metadata applies to the whole image.
		/// </summary>
		public override Bitmap Apply(Bitmap bitmap, Region region)
		{
			// We're starting
			_stopping = false;
			PercentageChanged(0);
			MessageChanged("Setting property...");

			// Replace variable tags in the text
			string text = VariableUtils.ReplaceVariableTags(_text, _variables);

			// Copy and convert the image to a format we're going to be working with
			Bitmap newBitmap = CopyAndFormatBitmap(bitmap);

			// Set the property
			switch (_tag)
			{
				// Each menu choice maps to one EXIF tag. Comments are written to the EXIF user
				// comment tag, not to a separate comment field. A tag value not listed here leaves
				// the copy without any change.
				case SetEXIFPropertyTag.Artist:
					ExifProperties.SetImageProperty(newBitmap, ExifPropertyTags.Artist, text);
					break;
				case SetEXIFPropertyTag.Comments:
					ExifProperties.SetImageProperty(newBitmap, ExifPropertyTags.ExifUserComment, text);
					break;
				case SetEXIFPropertyTag.Copyright:
					ExifProperties.SetImageProperty(newBitmap, ExifPropertyTags.Copyright, text);
					break;
				case SetEXIFPropertyTag.Description:
					ExifProperties.SetImageProperty(newBitmap, ExifPropertyTags.ImageDescription, text);
					break;
				case SetEXIFPropertyTag.Title:
					ExifProperties.SetImageProperty(newBitmap, ExifPropertyTags.ImageTitle, text);
					break;
			}

			// Fire an event if we are complete
			MessageChanged("Set EXIF complete");
			// There is no per-pixel work, so progress jumps straight from 0 to 100 and the stop
			// flag is never checked.
			PercentageChanged(100);

			// Return the new bitmap
			return newBitmap;
		}

		public void Dispose()
		{

		}

		public void PostProcessing()
		{
		
		}

		/// <summary>
		/// Checks that the processing action is currently in a valid and usable state.
		/// </summary>
		/// <returns>True if the processing action is in a valid and usable state, otherwise false.</returns>
		public bool IsValid()
		{
			return true;
		}

		/// <summary>
		/// Runs any initialise routines required by the processing action.
		/// </summary>
		public void Initialise()
		{
			
		}

		/// <summary>
		/// Adds any custom variables (used to create custom file and folder names) required by the processing action.
		/// </summary>
		public void AddCustomVariables()
		{
			if (_variables != null)
			{
			}
		}
		#endregion
	}
}
