using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.Reflection;
using System.Windows.Forms;
using GalsaDex.Framework.Common.Reflection;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;
using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Framework.Controls.CustomOpenFileDialog;
using GalsaDex.Framework.Controls.CustomOpenFileDialog.Controls;
using GalsaDex.Framework.Controls.CustomOpenFileDialog.OS;

namespace GalsaDex.Framework.Imaging.ImageProcessing.ImageSources
{
   /// <summary>
   /// A simple image source which allows the user to select files for imaging processing.
   /// </summary>
   public class FileImageSource : IImageSource
   {
      #region Private Data

      /// <summary>
      /// Paths from the latest OK from ShowDialog; each new selection replaces the previous one.
      /// </summary>
      private List<IProcessingPath> _paths = new List<IProcessingPath>();
      private object _tag = null;
      private bool _selected = false;
      private bool _recursive = false;

      #endregion

      #region Constructor

      /// <summary>
      /// Constructor
      /// </summary>
      public FileImageSource()
      {

      }

      #endregion

      #region IImageSource Members

      /// <summary>
      /// Gets the name of this source.
      /// </summary>
      public string Name
      {
         get { return "Files"; }
      }

      /// <summary>
      /// Gets the description of this source.
      /// </summary>
      public string Description
      {
         get { return "Select images to process by specifying their full file paths."; }
      }

      /// <summary>
      /// Gets the details of this source.
      /// </summary>
      public string Details
      {
         get { return ""; }
      }

      /// <summary>
      /// Gets a flag indicating if it is safe to call GetProcessingPaths prior to invoking the
      /// complete process.
      /// </summary>
      public bool SafeToGetProcessingPathsPriorToProcessing
      {
         // Paths are fixed once the dialog closes, so reading them early gives the same result.
         get { return true; }
      }

      /// <summary>
      /// Determines if the valid processing paths which could be generated could contain
      /// folder paths.
      /// </summary>
      public bool ProcessingPathsCouldContainFolders
      {
         // Only file names from the dialog are ever added, never folders.
         get { return false; }
      }

      /// <summary>
      /// Indicates if this image source should be applied recursively if relevant.
      /// </summary>
      public bool Recursive
      {
         get
         {
            return _recursive;
         }
         set
         {
            _recursive = value;
         }
      }

      /// <summary>
      /// Gets/Sets the nominated tag value for use by clients.
      /// </summary>
      public object Tag
      {
         get
         {
            return _tag;
         }
         set
         {
            _tag = value;
         }
      }

      /// <summary>
      /// Indicates if this source is currently selected.
      /// </summary>
      public bool Selected
      {
         get
         {
            return _selected;
         }
         set
         {
            _selected = value;
         }
      }


      /// <summary>
      /// Gets the icon to show in the source selection form.
      /// </summary>
      public Bitmap ImageSourceIcon
      {
         get
         {
            return ReflectionUtils.GetEmbeddedResourceBitmap(Assembly.GetExecutingAssembly(), "FileImageSourceIcon.gif");
         }
      }


      /// <summary>
      /// Gets the processing paths from this source. This method won't be invoked until the
      /// showdialog method finishes.
      /// </summary>
      /// <returns></returns>
      public List<IProcessingPath> GetProcessingPaths()
      {
         // The live list is returned, so changes the caller makes alter this source's paths.
         return _paths;
      }


      /// <summary>
      /// Shows a dialog allowing the source to gather the required information
      /// from the user to generate the processing paths (not called from wizards).
      /// </summary>
      /// <param name="parent">Parent of the dialog</param>
      /// <returns>DialogResult. Only DialogResult.OK will cause the image processing to continue.</returns>
      public DialogResult ShowDialog(Control parent)
      {
         SupportedFormats formats = new SupportedFormats();

         FormOpenFileDialog dialog = new FormOpenFileDialog();
         dialog.StartLocation = AddonWindowLocation.Right;
         dialog.DefaultViewMode = FolderViewMode.Thumbnails;
         dialog.OpenDialog.Multiselect = true;
         // The extra "All Files" entry lets users pick files outside the supported formats;
         // failures on those are dealt with in the loop below.
         dialog.OpenDialog.Filter = formats.Filter() + "|All Files (*.*)|*.*";
         dialog.OpenDialog.CheckFileExists = true;
         dialog.OpenDialog.CheckPathExists = true;
         dialog.OpenDialog.Title = "Select Images To Process";

         DialogResult result = dialog.ShowDialog(parent);

         // On Cancel the dialog result is passed back and the existing paths are left unchanged.
         if (result == DialogResult.OK)
         {
            // The wait cursor is not restored if an exception escapes the loop, though
            // ProcessingPath failures are caught inside it.
            Cursor.Current = Cursors.WaitCursor;

            _paths.Clear();

            foreach (string path in dialog.OpenDialog.FileNames)
            {
               // A file whose ProcessingPath cannot be built is left out, so the list may be
               // shorter than the selection, or even empty, with the result still OK.
               try
               {
                  IProcessingPath normalPath = new ProcessingPath(path, false);
                  _paths.Add(normalPath);
               }
               catch (Exception)
               {
                  //the processing path can't be created for this file, so it is skipped
               }
            }

            Cursor.Current = Cursors.Default;
         }

         return result;
      }

      /// <summary>
      /// Serializes this image source.
      /// </summary>
      public void Serialize(XmlTextWriter writer)
      {
         //nothing required
      }

      /// <summary>
      /// Creates a copy of this image source from an xml string.
      /// </summary>
      /// <param name="xml">The serialized image source</param>
      public void Deserialize(string xml)
      {
         //nothing required
      }

      #endregion
   }
}
