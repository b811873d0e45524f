/*
 * Blends an image with either a solid colour or a second image, weighting each pixel by the
 * brightness of a greyscale mask. Apply gets the mask, and in image mode the blend image, either
 * from bitmaps assigned directly or by loading them from paths after variable substitution. It
 * resizes them to the input's dimensions and then walks the pixels of a working bitmap through
 * locked FastBitmaps. Bitmaps assigned through MaskImage and BlendImage belong to this object and
 * are freed by Dispose or when replaced, while bitmaps loaded from file are freed at the end of
 * Apply. IsValid checks that a mask source, and in image mode a blend source, is configured.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using GalsaDex.Framework.Imaging.PropertyDependencies;
using GalsaDex.Framework.Imaging.Converters;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.UserInterfaceHints;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.Imaging.IO;
using System.Drawing.Drawing2D;

namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// Mask
    /// </summary>
    [Serializable()]
    public class Mask : ImageProcessor, IImageProcessor
    {
        #region member variables

        /// <summary>
        /// A mask bitmap assigned directly; when set, it takes precedence over MaskPath and
        /// GetMaskImage returns it without loading anything.
        /// </summary>
        private Bitmap _maskImage = null;

        /// <summary>
        /// A blend bitmap assigned directly; it is only consulted in Image mode and, when set,
        /// takes precedence over BlendImagePath.
        /// </summary>
        private Bitmap _blendImage = null;
        /// <summary>
        /// Selects whether pixels are blended with _blendColour or with the blend image; defaults
        /// to Colour, so no blend image is needed unless this is changed.
        /// </summary>
        private MaskMode _mode = MaskMode.Colour;
        private string _maskImagePath = "";
        private Color _blendColour = Color.White;
        private string _blendImagePath = "";

        /// <summary>
        /// Used to translate every user-facing name, message and exception text produced by this
        /// processor.
        /// </summary>
        private GlobalizationUtils _gu = new GlobalizationUtils();

        #endregion

        #region constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Mask()
        {
        }

        /// <summary>
        /// Constructor for Mask operation.
        /// </summary>
        /// <param name="mode">The mask mode</param>
        /// <param name="maskPath">The file path of the mask image</param>
        /// <param name="blendColour">The blend colour</param>
        /// <param name="blendImagePath">The file path of the blend image</param>
        public Mask(MaskMode mode, string maskPath, Color blendColour, string blendImagePath)
        {
            // Only paths are stored here; the files are not read until Apply calls GetMaskImage
            // and GetBlendImage.
            this.Mode = mode;
            this.MaskPath = maskPath;
            this.BlendColour = blendColour;
            this.BlendImagePath = blendImagePath;
        }

        /// <summary>
        /// Constructor for Mask operation.
        /// </summary>
        /// <param name="mode">The mask mode</param>
        /// <param name="maskImage">The mask image</param>
        /// <param name="blendColour">The blend colour</param>
        /// <param name="blendImage">The blend image</param>
        public Mask(MaskMode mode, Bitmap maskImage, Color blendColour, Bitmap blendImage)
        {
            // Assigning through the properties hands ownership of both bitmaps to this object, so
            // Dispose will free them later.
            this.MaskImage = maskImage;
            this.BlendImage = blendImage;
            this.Mode = mode;
            this.BlendColour = blendColour;
        }

        #endregion

        #region public properties

        /// <summary>
        /// Name of this image processor.
        /// </summary>
        [PropertyInfo("Name", "The name of this image procesing action.", "Standard", null)]
        public string Name
        {
            get
            {
                // The name is translated on every read, so it follows the current language rather
                // than being cached.
                return _gu.GetText("Mask");
            }
        }

        /// <summary>
        /// A description of what this image processor does.
        /// </summary>
        [PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard", null)]
        public string Description
        {
            get
            {
                return _gu.GetText("Applies a greyscale mask to your image.");
            }
        }

        /// <summary>
        /// Suggested category
        /// </summary>
        [PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard", null)]
        public string CategoryPath
        {
            get
            {
                return _gu.GetText("Effects");
            }
        }

        /// <summary>
        /// The greyscale mask image used for this mask operation.
        /// </summary>
        [Browsable(false)]
        public Bitmap MaskImage 
        {
            get { return _maskImage; }
            // Assigning a new bitmap disposes the one held before, so callers must not keep using
            // a bitmap after replacing it here.
            set
            {
                if (_maskImage != null)
                {
                    _maskImage.Dispose();
                    _maskImage = null;
                }
                _maskImage = value;
            }
        }

        /// <summary>
        /// The blend image used for this mask operation.
        /// </summary>
        [Browsable(false)]
        public Bitmap BlendImage 
        {
            get { return _blendImage; }
            // Same ownership rule as MaskImage: the previously held blend bitmap is disposed when
            // a new one is assigned.
            set
            {
                if (_blendImage != null)
                {
                    _blendImage.Dispose();
                    _blendImage = null;
                }
                _blendImage = value;
            }
        }

        /// <summary>
        /// The file path to the mask image
        /// </summary>
        [PropertyInfo(typeof(Mask), "Mask Path", "The file path of the greyscale image to use as the mask.", "Basic Settings", null, 0, typeof(ImageFilePathForOpeningHint))]
        public string MaskPath
        {
            get { return _maskImagePath; }
            // May contain variable tags; they are only substituted inside GetMaskImage, not when
            // the path is stored.
            set { _maskImagePath = value; }
        }
        
        /// <summary>
        /// The masking mode to use
        /// </summary>
        [PropertyInfo(typeof(Mask), "Mode", "The masking mode to use. Should the image be blended with a colour or another image?", "Basic Settings", typeof(MaskModeConverter), typeof(MaskModeDependency), 1)]
        public MaskMode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        /// <summary>
        /// The colour to blend the image with (if used).
        /// </summary>
        [PropertyInfo(typeof(Mask), "Blend Colour", "The colour to blend the image with.", "Colour Mask Settings", null, 2)]
        public Color BlendColour
        {
            get { return _blendColour; }
            // Only the R, G and B channels are used in blending; the colour's alpha is ignored and
            // the source pixel keeps its own alpha.
            set { _blendColour = value; }
        }

        /// <summary>
        /// The file path to the blend image (if used).
        /// </summary>
        [PropertyInfo(typeof(Mask), "Blend Image Path", "The file path of the image to use when blending.", "Image Mask Settings", null, 3, typeof(ImageFilePathForOpeningHint))]
        public string BlendImagePath
        {
            get { return _blendImagePath; }
            set { _blendImagePath = value; }
        }

        #endregion

        #region public methods

        /// <summary>
        /// This will be called before processing starts.
        /// </summary>
        public void PreProcessing()
        {
        }

        /// <summary>
        /// Apply this operation
        /// </summary>
        /// <param name="bitmap">The bitmap to mask</param>
        /// <param name="region">The region within the bitmap to mask</param>
        /// <returns>The masked image</returns>
        public override unsafe Bitmap Apply(Bitmap bitmap, Region region)
        {
            // Clears any earlier stop request so a previous cancelled run does not end this one at
            // once.
            _stopping = false;

            PercentageChanged(0);
            
            // Loaded before the mode check because a mask is needed in both modes; a blend image
            // is only fetched in Image mode.
            Bitmap maskImage = GetMaskImage();
            Bitmap blendImage = null;
            Bitmap resizedMask = null;
            Bitmap resizedBlend = null;

            if (_mode == MaskMode.Image)
            {
                blendImage = GetBlendImage();
            }

            // Resize
            MessageChanged(_gu.GetText("Resizing mask image as required..."));
            // Resizing the mask and blend image to the input's exact width and height lets the
            // loop read all three bitmaps at the same (x, y) without any coordinate mapping.
            Resize resizer = new Resize(bitmap.Width, bitmap.Height, ResizeMethod.HighQualityBicubic);
            resizedMask = resizer.Apply(maskImage);

            if (_mode == MaskMode.Image)
            {
                MessageChanged(_gu.GetText("Resizing blend image as required..."));
                resizedBlend = resizer.Apply(blendImage);
            }

            // Mask
            MessageChanged(_gu.GetText("Preparing image..."));
            // All writes go to this working bitmap, so the caller's bitmap is read from but not
            // written to by the loop.
            Bitmap newBitmap = CopyAndFormatBitmap(bitmap);

            int width = newBitmap.Width;
            int height = newBitmap.Height;
            // For a 100 by 100 image totalpixels is 10000, and the percentage reaches 1 when
            // pixelsprocessed hits 100.
            int totalpixels = width * height;
            int pixelsprocessed = 1;
            int lastPercentage = 0;
            int percentage = 0;

            // Create fastbitmaps
            FastBitmap newFastBmp = new FastBitmap(newBitmap);
            newFastBmp.LockBitmap();

            FastBitmap maskFastBmp = new FastBitmap(resizedMask);
            // The mask and blend bitmaps are locked read-only because the loop only reads from
            // them; only the working bitmap is written.
            maskFastBmp.ReadOnly = true;
            maskFastBmp.LockBitmap();

            FastBitmap blendFastBmp = null;
            if (_mode == MaskMode.Image)
            {
                blendFastBmp = new FastBitmap(resizedBlend);
                blendFastBmp.ReadOnly = true;
                blendFastBmp.LockBitmap();
            }

            MessageChanged(_gu.GetText("Processing image..."));
            // Rows are walked top to bottom and each row left to right, reading mask, blend and
            // source at the same coordinate.
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // Read pixel & get its greyscale value
                    PixelDataARGB* pixelData = maskFastBmp.ReadPixelAtARGB(x, y);
                    byte r = pixelData->Red;
                    byte g = pixelData->Green;
                    byte b = pixelData->Blue;
                    byte greyscale = 0;
                    // When all three channels are equal the pixel is already grey, so its value is
                    // used directly and no floating-point rounding can change it.
                    if (r == g && r == b)
                    {
                        greyscale = r;
                    }
                    else
                    {
                        // Standard luma weights; for a mask pixel of (200, 100, 50) this gives
                        // 59.8 + 58.7 + 5.7 = 124.2, truncated to 124.
                        greyscale = (byte)(0.299 * r + 0.587 * g + 0.114 * b);
                    }

                    // Get the factors
                    float factor1 = greyscale / 255f;
                    // factor1 is how much of the original pixel survives and factor2 how much of
                    // the blend; a white mask pixel keeps the original, a black one gives pure
                    // blend. A mask value of 124 gives about 0.486 and 0.514.
                    float factor2 = 1 - factor1;

                    // Get the blend pixel
                    byte blendR = 0;
                    byte blendG = 0;
                    byte blendB = 0;
                    // In Colour mode the same blend values are used for every pixel; in the other
                    // branch they come from the resized blend image at this coordinate.
                    if (_mode == MaskMode.Colour)
                    {
                        blendR = this._blendColour.R;
                        blendG = this._blendColour.G;
                        blendB = this._blendColour.B;
                    }
                    else
                    {
                        PixelDataARGB* blendPixelData = blendFastBmp.ReadPixelAtARGB(x, y);
                        blendR = blendPixelData->Red;
                        blendG = blendPixelData->Green;
                        blendB = blendPixelData->Blue;
                    }

                    // Get the new pixel
                    PixelDataARGB* newPixelData = newFastBmp.ReadPixelAtARGB(x, y);
                    byte newR = newPixelData->Red;
                    byte newG = newPixelData->Green;
                    byte newB = newPixelData->Blue;
                    // The source alpha is kept so that masking changes only colour, never
                    // transparency.
                    byte newA = newPixelData->Alpha;

                    // Adjust the pixel values
                    newR = (byte)((float)newR * factor1 + (float)blendR * factor2);
                    newG = (byte)((float)newG * factor1 + (float)blendG * factor2);
                    newB = (byte)((float)newB * factor1 + (float)blendB * factor2);

                    // Write the pixel
                    PixelDataARGB* resultPixelData = newFastBmp.WritePixelAtARGB(x, y);
                    resultPixelData->Red = newR;
                    resultPixelData->Green = newG;
                    resultPixelData->Blue = newB;
                    resultPixelData->Alpha = newA;

                    // Progress is only reported when the whole-number percentage changes, which
                    // limits the calls to about one hundred however large the image is.
                    percentage = (int)(((float)pixelsprocessed / (float)totalpixels) * 100f);
                    if (percentage != lastPercentage)
                    {
                        PercentageChanged(percentage);
                        lastPercentage = percentage;
                    }

                    pixelsprocessed++;
                    // A stop request is checked after every pixel; this break only leaves the
                    // current row, so the outer check below is needed to leave the loop entirely.
                    if (_stopping)
                    {
                        break;
                    }
                }

                if (_stopping)
                {
                    break;
                }
            }
            // Cleanup also runs after a stop, so a cancelled run still returns the working bitmap
            // with the pixels after the stop point left as they were before the loop.
            MessageChanged(_gu.GetText("Cleaning up..."));
            newFastBmp.UnlockBitmap();
            Bitmap newbmp = newFastBmp.Bitmap;

            // Carries the input image's properties over to the result, since the loop only
            // rewrites pixel data.
            ExifProperties.CopyImageProperties(bitmap, newbmp);

            resizer.Dispose();
            resizedMask.Dispose();
            newBitmap.Dispose();

            if (resizedBlend != null)
            {
                resizedBlend.Dispose();
            }

            // A mask taken from the _maskImage field belongs to this object and is left for
            // Dispose; only a mask that GetMaskImage loaded from file is disposed here.
            if (_maskImage == null)
            {
                if (maskImage != null)
                {
                    maskImage.Dispose();
                }
            }

            // Same ownership rule for the blend image: it is disposed here only if it was loaded
            // from file during this call.
            if (_blendImage == null)
            {
                if (blendImage != null)
                {
                    blendImage.Dispose();
                }
            }

            // Forces a collection and waits for finalizers so the memory of the bitmaps disposed
            // above is reclaimed before returning.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            MessageChanged(_gu.GetText("Mask complete"));
            // Reported after the loop so listeners always see 100 at the end, even though the
            // loop's last report may fall short of it.
            PercentageChanged(100);

            return newbmp;
        }

        /// <summary>
        /// Free any loaded resources
        /// </summary>
        public void Dispose()
        {
            // Releases only the bitmaps assigned through the properties; bitmaps loaded during
            // Apply are already freed by then.
            if (_maskImage != null)
            {
                _maskImage.Dispose();
                _maskImage = null;
            }
            if (_blendImage != null)
            {
                _blendImage.Dispose();
                _blendImage = null;
            }
        }

        /// <summary>
        /// This will be called after processing is complete.
        /// </summary>
        public void PostProcessing()
        {
        }

        /// <summary>
        /// This is called to determine if this operation is valid.
        /// </summary>
        /// <returns>Returns true if the operation parameters are valid</returns>
        public bool IsValid()
        {
            // A mask is acceptable from either source: a non-empty path or a directly assigned
            // bitmap.
            if (_maskImagePath.Length == 0 && _maskImage == null)
            {
                ThrowException(new InvalidOperationSettingsException(_gu.GetText("The mask image path cannot be left blank."), this));
            }
            // The blend source is only required in Image mode; in Colour mode BlendImagePath and
            // BlendImage may both be empty.
            if (_mode == MaskMode.Image)
            {
                if (_blendImagePath.Length == 0 && _blendImage == null)
                {
                    ThrowException(new InvalidOperationSettingsException(_gu.GetText("You have selected to use an image to blend with. The blend image path cannot be left blank."), this));
                }
            }
            return true;
        }
        #endregion

        #region private methods

        /// <summary>
        /// Gets the mask image used for this mask.
        /// </summary>
        /// <returns>The mask image used for this mask</returns>
        private Bitmap GetMaskImage()
        {
            // When _maskImage is set it is returned as is, so callers must not dispose the result
            // without first checking who owns it.
            Bitmap maskImage = null;
            if (_maskImage == null)
            {
                // Apply variable replacement
                string maskImagePath = VariableUtils.ReplaceVariableTags(_maskImagePath, _variables);
                if (maskImagePath.Length == 0)
                {
                    ThrowException(new ProcessingException(_gu.GetText("A mask image was not supplied."), this));
                }
                // The file's existence is checked before reading so a missing file gives a clearer
                // message than a failed load would.
                if (!File.Exists(maskImagePath))
                {
                    ThrowException(new ProcessingException(_gu.GetText("The mask file does not exist."), this));
                }
                else
                {
                    try
                    {
                        MessageChanged(_gu.GetText("Loading mask image..."));
                        ImageReader reader = new ImageReader();
                        maskImage = reader.Read(maskImagePath);
                        MessageChanged(_gu.GetText("Mask image loaded"));
                    }
                    catch (Exception)
                    {
                        ThrowException(new ProcessingException(string.Format(_gu.GetText("Unable to load the mask image file '{0}'."), maskImagePath), this));
                    }
                }
            }
            else
            {
                maskImage = _maskImage;
            }
            return maskImage;
        }

        /// <summary>
        /// Gets the blend image used for this image.
        /// </summary>
        /// <returns>The blend image used for this image</returns>
        private Bitmap GetBlendImage()
        {
            // Mirrors GetMaskImage for the blend image, and is only called from Apply in Image
            // mode.
            Bitmap blendImage = null;
            if (_blendImage == null)
            {
                // Apply variable replacement
                string blendImagePath = VariableUtils.ReplaceVariableTags(_blendImagePath, _variables);
                if (blendImagePath.Length == 0)
                {
                    ThrowException(new ProcessingException(_gu.GetText("A blend image was not supplied."), this));
                }
                if (!File.Exists(blendImagePath))
                {
                    ThrowException(new ProcessingException(_gu.GetText("The blend file does not exist."), this));
                }
                else
                {
                    try
                    {
                        MessageChanged(_gu.GetText("Loading blend image..."));
                        ImageReader reader = new ImageReader();
                        blendImage = reader.Read(blendImagePath);
                        MessageChanged(_gu.GetText("Blend image loaded"));
                    }
                    catch (Exception)
                    {
                        // A failed load is reported with the substituted path, so the message
                        // shows the file that was actually tried.
                        ThrowException(new ProcessingException(string.Format(_gu.GetText("Unable to load the blend image file '{0}'."), blendImagePath), this));
                    }
                }
            }
            else
            {
                blendImage = _blendImage;
            }
            return blendImage;
        }

        #endregion

        #region IImageProcessor Members

        /// <summary>
        /// This will be called to ensure that the operation is initialised.
        /// </summary>
        public void Initialise()
        {
        }

        /// <summary>
        /// Adds any custom variables available.
        /// </summary>
        public void AddCustomVariables()
        {
            // Nothing is added in either case, so this processor defines no custom variables of
            // its own.
            if (_variables != null)
            {
            }
        }

        #endregion
    }
}
