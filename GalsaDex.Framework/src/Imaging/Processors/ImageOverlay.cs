using GalsaDex.Framework.Common.Converters;
using BooleanConverter = GalsaDex.Framework.Common.Converters.BooleanConverter;
using GalsaDex.Framework.Common.Types;
using GalsaDex.Framework.Common.UserInterfaceHints;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Imaging.Converters;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Framework.Imaging.PropertyDependencies;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using GalsaDex.Framework.Common.Serialization;

namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// Defines an action to overlay an image on top of an image.
    /// </summary>
    [Serializable()]
    public class ImageOverlay : ProcessorUsingMarginsAndAlignment, IImageProcessor
    {
        #region Private Variables

        private int          _opacity = 100;
        private float        _rotation = 0.0f;
        private bool         _useTransparencyKey = false;
        private System.Drawing.Color  _transparencyKey = System.Drawing.Color.White;
        private string       _filepath = "";
        private Bitmap       _overlay = null;
        private bool         _resizeOverlay = false;
        private ScreenMeasurement _resizeWidth = new ScreenMeasurement(100,ScreenUnits.Percent);
        private ScreenMeasurement _resizeHeight = new ScreenMeasurement(100, ScreenUnits.Percent);
        private ResizeMode   _resizeMode = ResizeMode.Exact;
        private ResizeMethod _resizeMethod = ResizeMethod.HighQualityBicubic;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs an ImageOverlay action.
        /// </summary>
        public ImageOverlay()
        {
        }

        /// <summary>
        /// Constructs an ImageOverlay action with variables for the data.
        /// </summary>
        /// <param name="overlayPath">The path of the image to overlay</param>
        /// <param name="opacity">The opacity of the image between 1 and 100%</param>
        /// <param name="rotation">The amount to rotate the image by between 0 and 360</param>
        /// <param name="useTransparencyKey">Should the transparency key be used when overlaying the image</param>
        /// <param name="transparencyKey">The colour in the overlay to treat as transparent</param>
        /// <param name="position">The alignment of the image position</param>
        /// <param name="leftMargin">The left margin measurement</param>
        /// <param name="rightMargin">The right margin measurement</param>
        /// <param name="topMargin">The top margin measurement</param>
        /// <param name="bottomMargin">The bottom margin measurement</param>
        public ImageOverlay(string overlayPath, int opacity, float rotation, bool useTransparencyKey, System.Drawing.Color transparencyKey, System.Drawing.ContentAlignment position, 
                            ScreenMeasurement leftMargin, ScreenMeasurement rightMargin, ScreenMeasurement topMargin, ScreenMeasurement bottomMargin)
        {
            OverlayPath  = overlayPath;
            Opacity      = opacity;
            Rotation     = rotation;
            UseTransparencyKey = useTransparencyKey;
            TransparencyKey = transparencyKey;
            Position     = position;
            LeftMargin   = leftMargin;
            RightMargin  = rightMargin;
            TopMargin    = topMargin;
            BottomMargin = bottomMargin;
        }

        /// <summary>
        /// Constructs an ImageOverlay action with a bitmap as the overlay.
        /// </summary>
        /// <param name="overlay">The Bitmap of the image to overlay</param>
        /// <param name="opacity">The opacity of the image between 1 and 100%</param>
        /// <param name="rotation">The amount to rotate the image by between 0 and 360</param>
        /// <param name="useTransparencyKey">Should the transparency key be used when overlaying the image</param>
        /// <param name="transparencyKey">The colour in the overlay to treat as transparent</param>
        /// <param name="position">The alignment of the image position</param>
        /// <param name="leftMargin">The left margin measurement</param>
        /// <param name="rightMargin">The right margin measurement</param>
        /// <param name="topMargin">The top margin measurement</param>
        /// <param name="bottomMargin">The bottom margin measurement</param>
        public ImageOverlay(Bitmap overlay, int opacity, float rotation, bool useTransparencyKey, System.Drawing.Color transparencyKey, System.Drawing.ContentAlignment position, ScreenMeasurement leftMargin, ScreenMeasurement rightMargin, ScreenMeasurement topMargin, ScreenMeasurement bottomMargin)
        {
            OverlayImage = overlay;
            Opacity      = opacity;
            Rotation     = rotation;
            UseTransparencyKey = useTransparencyKey;
            TransparencyKey = transparencyKey;
            Position     = position;
            LeftMargin   = leftMargin;
            RightMargin  = rightMargin;
            TopMargin    = topMargin;
            BottomMargin = bottomMargin;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The name of this action.
        /// </summary>
        [PropertyInfo("Name", "The name of this image procesing action.", "Standard")]
        public string Name
        {
            get
            {                
                return "Image Watermark";
            }
        }

        /// <summary>
        /// The description of this action.
        /// </summary>
        [PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard")]
        public string Description
        {
            get
            {
                return "Overlays an image watermark on top of your image.";
            }
        }

        /// <summary>
        /// A suggested category path for this action.
        /// </summary>        
        [PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard")]
        public string CategoryPath
        {
            get
            {
                return "Watermark";
            }
        }

        /// <summary>
        /// The bitmap of the image to overlay.
        /// If this has been set the OverlayPath will have no effect.
        /// </summary>
        [Browsable(false)]
        public Bitmap OverlayImage
        {
            get
            {
                return _overlay;
            }
            set
            {
                 // The previous overlay is disposed when it is replaced, because this object owns
                 // the supplied bitmap. A caller must not keep using a bitmap after replacing it
                 // or after Dispose.
                 if (_overlay != null)
                {
                    _overlay.Dispose();
                    _overlay = null;
                }                
                _overlay = value;
            }
        }

        /// <summary>
        /// The path of the image to overlay.
        /// If an image was supplied as the overlay this property is ignored.
        /// If the path is to an image that is animated (ie. gif) then the first frame is used only.
        /// </summary>
        [PropertyInfo(typeof(ImageOverlay), "Overlay Path", "The file path of the image to use as the overlay.", "Basic Settings", null, 0, typeof(ImageFilePathForOpeningHint))]
        public string OverlayPath
        {
            get
            {
                return _filepath;
            }
            set
            {
                _filepath = value;
            }
        }

        /// <summary>
        /// The opacity of the overlay, between 1 and 100.
        /// </summary>
        [PropertyInfo(typeof(ImageOverlay), "Opacity", "The percentage of opacity of the overlay image between 1 and 100", "Basic Settings", null, 1, 1, 100, 1, "%")]
        public int Opacity
        {
            get
            {
                return _opacity;
            }
            set
            {
                // The range 1 to 100 matches the percentage that Apply divides by 100 to get the
                // alpha factor.
                if (value < 1 || value > 100)
                {
                    throw new InvalidPropertyValueException(string.Format(_gu.GetText("The opacity value '{0}' is invalid, it must be a whole number between 1 and 100."), value.ToString()), this);
                }
                    
                _opacity = value;
            }
        }

        /// <summary>
        /// The number of degress to rotate the overlay by (clockwise).
        /// </summary>
        [PropertyInfo(typeof(ImageOverlay), "Rotation", "The number of degrees to rotate the overlay image by between 0 and 360", "Basic Settings", null, 2, 0, 360, 1, "degrees")]
        public float Rotation
        {
            get
            {
                return _rotation;
            }
            set
            {
                // 0 and 360 are both accepted. They give the same orientation, but only 0 skips
                // the rotation path in Apply.
                if (value < 0.0 || value > 360.0)
                {
                    throw new InvalidPropertyValueException(string.Format(_gu.GetText("The rotation value '{0}' is invalid, it must be a number between 0 and 360."), value.ToString()), this);
                }
                    
                _rotation = value;
            }
        }

        /// <summary>
        /// Should the transparency key colour be used when overlaying the image.
        /// </summary>
        [PropertyInfo(typeof(ImageOverlay), "Use Transparency Key", "Should the transparency key colour be used when overlaying the image?", "Basic Settings", typeof(BooleanConverter), typeof(ImageOverlayUseTransparencyKeyDependency), 3)]
        public bool UseTransparencyKey
        {
            get
            {
                return _useTransparencyKey;
            }
            set
            {
                _useTransparencyKey = value;
            }
        }

        /// <summary>
        /// Should the overlay image be resized before overlaying it onto the image?
        /// </summary>
        [PropertyInfo(typeof(ImageOverlay), "Resize Overlay", "Should the overlay image be resized before it is overlaid?", "Basic Settings", typeof(BooleanConverter), typeof(ImageOverlayResizeDependency), 5)]
        public bool ResizeOverlay
        {
            get
            {
                return _resizeOverlay;
            }
            set
            {
                _resizeOverlay = value;
            }
        }

        /// <summary>
        /// The colour in the overlay to replace with a transparency or 
        /// Color.Transparent if this overlay image already has some transparency
        /// </summary>
        [PropertyInfo(typeof(ImageOverlay), "Transparency Key", "The pixel colour in the overlay to be made transparent.", "Transparency Settings", null,4)]
        public Color TransparencyKey
        {
            get
            {
                return _transparencyKey;
            }
            set
            {
                _transparencyKey = value;
            }
        }

        /// <summary>
        /// Defines the width of the overlay image.
        /// </summary>
        [PropertyInfo(typeof(ImageOverlay), "Overlay Width", "Defines the width of the overlay image.", "Resize Overlay", null, 6, 1, Int32.MaxValue, 1)]
        public ScreenMeasurement OverlayWidth
        {
            get
            {
                return _resizeWidth;
            }
            set
            {
                _resizeWidth = value;
            }
        }

        /// <summary>
        /// Defines the height of the overlay image.
        /// </summary>
        [PropertyInfo(typeof(ImageOverlay), "Overlay Height", "Defines the height of the overlay image.", "Resize Overlay", null, 7, 1, Int32.MaxValue, 1)]
        public ScreenMeasurement OverlayHeight
        {
            get
            {
                return _resizeHeight;
            }
            set
            {
                _resizeHeight = value;
            }
        }

        /// <summary>
        /// Determines how the overlay image should be resized, either by a percentage of the 
        /// current image or a size in pixels.
        /// </summary>
        [PropertyInfo(typeof(ImageOverlay), "Mode", "Determines how the overlay image should be resized, either by a percentage of the current image or a size in pixels.", "Resize Overlay", typeof(ResizeModeConverter), 8)]
        public ResizeMode OverlayResizeMode
        {
            get
            {
                return _resizeMode;
            }
            set
            {
                _resizeMode = value;
            }
        }

        /// <summary>
        /// Determines the method that is used to resize the overlay image. This settings
        /// affects the quality of the resized image.
        /// </summary>
        [PropertyInfo(typeof(ImageOverlay), "Method", "Determines the method that is used to resize the overlay image. This settings affects the quality of the resized overlay image.", "Resize Overlay", typeof(ResizeMethodConverter), 9)]
        public ResizeMethod OverlayResizeMethod
        {
            get
            {
                return _resizeMethod;
            }
            set
            {
                _resizeMethod = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Performs any pre processing before the non parallelisable action is done.
        /// </summary>
        public void PreProcessing()
        {
        }

        /// <summary>
        /// Performs the calculation for this action.
        /// </summary>
        /// <param name="bitmap">The Bitmap image to process</param>
        /// <param name="region">The part of the bitmap to process</param>
        /// <returns>The image with the overlay drawn on top of it</returns>
        public override Bitmap Apply(Bitmap bitmap, Region region)
        {
            _stopping = false;
            PercentageChanged(0);
            Bitmap overlayBitmap = null;

            //Load the overlay image
            if (_overlay == null)
            {
                // Variable tags in the path are replaced per run, so one setting can point to
                // different overlay files.
                string path = VariableUtils.ReplaceVariableTags(_filepath, _variables);
                if (path.Length == 0)
                {
                    ThrowException(new ProcessingException(_gu.GetText("An overlay image was not supplied."), this));
                }

                // A missing file is reported as a processing error here, before any reading is
                // attempted.
                if (!System.IO.File.Exists(path))
                {
                    ThrowException(new ProcessingException(_gu.GetText("The overlay file does not exist."), this));
                }
                else
                {
                    try
                    {
                        MessageChanged(_gu.GetText("Loading overlay image..."));
                        ImageReader reader = new ImageReader();
                        overlayBitmap = reader.Read(path);
                        MessageChanged(_gu.GetText("Overlay image loaded"));
                    }
                    catch (Exception)
                    {
                        // Any read failure is reported as a ProcessingException naming the
                        // resolved path.
                        ThrowException(new ProcessingException(string.Format(_gu.GetText("Unable to load the overlay image file '{0}'."), path), this));
                    }
                }
            }
            else
            {
                overlayBitmap = _overlay;
            }

            MessageChanged(_gu.GetText("Preparing image..."));            
            // All drawing happens on a formatted copy, and the result goes into a new bitmap, so
            // the caller's bitmap is never drawn on.
            Bitmap transformed_bitmap = CopyAndFormatBitmap(bitmap);
            
            PercentageChanged(25);

            int image_width           = transformed_bitmap.Width;
            int image_height          = transformed_bitmap.Height;
            // The setter keeps _opacity within 1 to 100, so this factor is always between 0.01 and
            // 1.0 and the overlay never vanishes entirely.
            float image_opacity       = (float)_opacity/100f;

            //Calculate the margins
            Margins margins_pixels    = ConvertMarginsToCoordinates(image_width, image_height);            

            //If we are to resize the overlay: Resize the overlay image
            if (_resizeOverlay)
            {
                int width  = _resizeWidth.Value;
                int height = _resizeHeight.Value;

                if (_resizeWidth.Unit == ScreenUnits.Percent)
                    width = (int)Math.Round((double)(((float)image_width / 100f) * (float)_resizeWidth.Value));

                if (_resizeHeight.Unit == ScreenUnits.Percent)
                    height = (int)Math.Round((double)(((float)image_height / 100f) * (float)_resizeHeight.Value));

                Resize resizer = new Resize(new ScreenMeasurement(width, ScreenUnits.Pixels), new ScreenMeasurement(height, ScreenUnits.Pixels), _resizeMode, _resizeMethod);
                // A transparent background keeps any padding from non-exact resize modes from
                // hiding the image underneath.
                resizer.BackgroundColour = System.Drawing.Color.Transparent;
                Bitmap resized_overlay = resizer.Apply(overlayBitmap);
                // The supplied overlay belongs to this object and is reused for every image, so
                // only a bitmap loaded from file on this call is disposed here.
                if (overlayBitmap != _overlay)
                    overlayBitmap.Dispose();
                GC.Collect();
                overlayBitmap = resized_overlay;
            }

            //Work out the bounds of the overlay image
            Rectangle overlay_image_bounds = new Rectangle(0,0,overlayBitmap.Width,overlayBitmap.Height);

            PercentageChanged(50);
            
            //Work out the bounds of the overlay image in case it is to be rotated
            Point rotated_image_point = new Point(0,0);
            // A rotation of 0 skips the bounds calculation and the graphics transform, so the
            // overlay is drawn unrotated at its aligned point.
            if (_rotation > 0)
            {                
                // Rotation grows the bounding box, so the rotated width and height replace the
                // overlay's own size before alignment. rotated_image_point is filled by ref with
                // the offset of the rotated content inside that box.
                Size rotated_size = ImagingUtils.GetBoundsAndPositionOfRotatedObject(_rotation, overlay_image_bounds.Width, overlay_image_bounds.Height, ref rotated_image_point);
                overlay_image_bounds.Width  = rotated_size.Width;
                overlay_image_bounds.Height = rotated_size.Height;                
            }            

            //Calculate the x and y coords of where the overlay image should be positioned
            rotated_image_point = GetObjectsTopLeftPosition(overlay_image_bounds, margins_pixels, rotated_image_point);

            //Create a new image to hold the original source plus the transparrent overlay ontop of it
            Bitmap overlay_and_source = new Bitmap(image_width, image_height, transformed_bitmap.PixelFormat);
            // The new bitmap would otherwise have no metadata, so the source image's properties
            // are copied onto the result.
            ExifProperties.CopyImageProperties(bitmap, overlay_and_source);
            Graphics g_overlay = Graphics.FromImage(overlay_and_source);
            g_overlay.Clear(Color.Transparent);

            // The source is drawn first so that the overlay lands on top of it.
            g_overlay.DrawImage(transformed_bitmap, 0 , 0, image_width, image_height);
            PercentageChanged(75);

            //Create an image attributes object
            ImageAttributes image_attr = new ImageAttributes();
            
            if (_useTransparencyKey)
            {
                //Create a color map that will map the transparency key colour to full transparency
                ColorMap transparencyMap = new ColorMap();
                transparencyMap.OldColor = _transparencyKey;
                // The key colour becomes fully transparent black (alpha 0). Only exact matches of
                // the ARGB value are remapped, not near colours.
                transparencyMap.NewColor = Color.FromArgb(0, 0, 0, 0);
                ColorMap[] remapTable = { transparencyMap };

                //Attach the remap object
                image_attr.SetRemapTable(remapTable, ColorAdjustType.Bitmap);                
            }

            //Create a ColorMatrix object that will be used to set the opacity of the overlay
            float[][] opacityMatrixElements = 
            { 
                new float[] {1,  0,  0,  0, 0},        // red
                new float[] {0,  1,  0,  0, 0},        // green
                new float[] {0,  0,  1,  0, 0},        // blue
                new float[] {0,  0,  0,  image_opacity, 0},     // alpha
                new float[] {0,  0,  0,  0, 1}};       // push threshold up
            ColorMatrix opacity_matrix = new ColorMatrix(opacityMatrixElements);
            // The colour matrix and the remap table both use ColorAdjustType.Bitmap, so both apply
            // in the single DrawImage call below.
            image_attr.SetColorMatrix(opacity_matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            //Rotate the overlay image
            if (_rotation > 0)
            {
                Matrix graphics_rotation = new Matrix();
                graphics_rotation.Rotate(_rotation, MatrixOrder.Append);
                // Append order matters: the rotation is applied first about the origin, then the
                // result is moved by the aligned point. Reversing the order would rotate the
                // offset as well and move the overlay off its aligned place.
                graphics_rotation.Translate(rotated_image_point.X, rotated_image_point.Y, MatrixOrder.Append);
                g_overlay.Transform = graphics_rotation; 

                //The new overlay point is top left again
                rotated_image_point = new Point(0,0);
            }

            //Draw the overlay over the original image
            MessageChanged(_gu.GetText("Drawing the overlay..."));
            // Draws the overlay through image_attr, so the key colour is remapped and the alpha is
            // scaled by the opacity in the same pass. When rotated, the graphics transform
            // positions the overlay, so the destination point is zero. The width and height here
            // are the rotated bounds, not the overlay's own size.
            g_overlay.DrawImage(overlayBitmap, new Rectangle(rotated_image_point.X, rotated_image_point.Y, overlay_image_bounds.Width, overlay_image_bounds.Height), 
                                          0, 0, overlay_image_bounds.Width, overlay_image_bounds.Height, GraphicsUnit.Pixel, image_attr);
            g_overlay.Dispose();
            transformed_bitmap.Dispose();

            //Clear up the image we loaded or resized if it isn't the supplied one
            if (overlayBitmap != _overlay)
                overlayBitmap.Dispose();

            MessageChanged(_gu.GetText("Image overlay complete"));
            PercentageChanged(100);
            return overlay_and_source;
        }

        /// <summary>
        /// Releases any resources used by this type.
        /// </summary>
        public void Dispose()
        {
            // Releases the owned overlay and clears the field, so calling Dispose a second time
            // does nothing.
            if (_overlay != null)
            {
                _overlay.Dispose();
                _overlay = null;
            }
        }

        /// <summary>
        /// Performs any post processing after the non parallelisable action is done.
        /// </summary>
        public void PostProcessing()
        {
        }

        /// <summary>
        /// Confirm that the current settings are valid and the operation can be performed.
        /// An exception of type InvalidOperationSettingsException with a description of the problem is thrown if they are not.
        /// </summary>
        /// <returns>True if the settings are valid</returns>
        public bool IsValid()
        {
            // The file path is only required when no OverlayImage has been supplied.
            if (_overlay == null && _filepath.Length == 0)
            {
                ThrowException(new InvalidOperationSettingsException(_gu.GetText("The file path cannot be left blank."), this));
            }
            return true;
        }

        /// <summary>
        /// The method that is called to initialise the processor.
        /// </summary>
        public void Initialise()
        {
        }

        /// <summary>
        /// A method that is called after the variables have been prepared for use but before the processing begins.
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
