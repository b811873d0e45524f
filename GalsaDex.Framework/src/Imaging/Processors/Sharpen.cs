/*
 * Sharpens a bitmap by filling a 3x3 convolution kernel and handing the pixel work to a
 * Convolution filter that each Sharpen instance owns. The corner cells are 0, the four edge
 * neighbours are -2, and the centre is 14 minus Level. Level therefore runs from 1 to 5, giving a
 * centre of 13 down to 9. Progress events from the filter are relayed as this processor's own
 * percentage, and Stop is passed on to the filter before the base class.
 */
using System;
using System.Drawing;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.Types;
using GalsaDex.Framework.Imaging.Converters;
using GalsaDex.Framework.Imaging.PropertyDependencies;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.Imaging.Exif;
using System.Drawing.Imaging;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.Interfaces.Common.Delegates;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.Imaging.Processors
{
    [Serializable]
    public class Sharpen : ImageProcessor, IImageProcessor
    {        
        #region Private Variables

        private int _level = 1;
        /// <summary>
        /// A single filter is created per instance and reused by every Apply call; only its kernel
        /// is replaced each time.
        /// </summary>
        private Convolution _convolutionFilter = new Convolution();

        #endregion

        #region Constructors

        public Sharpen() : base()
        {
            // The handler is attached in the parameterless constructor, which Sharpen(int) chains
            // to, so progress is relayed whichever constructor is used.
            _convolutionFilter.PercentProcessedChanged += new PercentProcessedChangedHandler(_convolutionFilter_PercentProcessedChanged);            
        }

        public Sharpen(int level) : this()
        {
            // Assigns through the property, so a level outside 1 to 5 throws here.
            this.Level = level;
        }

        #endregion

        #region Interface Properties

        [PropertyInfo("Name", "The name of this image procesing action.", "Standard", null)]
        public string Name
        {
            get { return "Sharpen"; }
        }

        [PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard", null)]
        public string Description
        {
            get { return "This action will sharpen your images by a specified amount."; }
        }

        [PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard", null)]
        public string CategoryPath
        {
            get { return "Filters"; }
        }

        #endregion

        #region Processor Specific Properties

        [PropertyInfo("Level", "The level of sharpening to apply to the image. Valid values are between 1 and 5.", "Basic Settings", null, 0, 1, 5, 1)]
        public int Level
        {
            get { return _level; }
            set 
            {
                // Out-of-range levels are rejected, which keeps the kernel's centre cell between 9
                // and 13.
                if (value < 1 || value > 5)
                    throw new InvalidPropertyValueException("The level value '" + value.ToString() + "' is invalid, it must be a whole number between 1 and 5.", this);

                _level = value; 
            }
        }

        #endregion

        #region Interface Methods

        public void PreProcessing()
        {
            
        }

        public override Bitmap Apply(Bitmap bitmap, Region region)
        {
            PercentageChanged(0);
            MessageChanged("Processing image...");

            KernalMatrix km = new KernalMatrix(3);            

            km.Cells[0, 0] = 0; km.Cells[1, 0] = -2;  km.Cells[2, 0] =  0;
            // The centre depends on Level. At level 1 the cells sum to 13 - 8 = 5; at level 5 they
            // sum to 9 - 8 = 1.
            km.Cells[0, 1] = -2; km.Cells[1, 1] = 14 - _level;  km.Cells[2, 1] = -2;
            km.Cells[0, 2] = 0; km.Cells[1, 2] = -2;  km.Cells[2, 2] = 0;

            // Called only after every cell is filled, because the centre cell can change between
            // calls.
            km.UpdateFactor();
            km.OffSet = 0;

            // The kernel is rebuilt on every call, so a Level change takes effect on the next
            // Apply.
            _convolutionFilter.Kernal = km;
            // The region is passed through unchanged; the filter produces the bitmap that is
            // returned.
            Bitmap mBitmap = _convolutionFilter.Apply(bitmap, region);

            MessageChanged("Sharpen complete");
            PercentageChanged(100);

            return mBitmap;
        }

        public void Dispose()
        {
            
        }

        public void PostProcessing()
        {
            
        }

        public bool IsValid()
        {
            return true;
        }
        
        public void Initialise()
        {
            
        }
        
        public void AddCustomVariables()
        {
            if (_variables != null)
            {

            }
        }

        #endregion

        #region Event Handling Methods

        private void _convolutionFilter_PercentProcessedChanged(object sender, IPercentProcessedChangedArgs e)
        {
            // Forwards the filter's progress so that callers watching this processor see the
            // convolution advance between 0 and 100.
            PercentageChanged(e.Percentage);
        }

        #endregion

        public override void Stop()
        {
            // Stops the running filter first, so the convolution ends before the base class
            // handles its own stop.
            _convolutionFilter.Stop();

            base.Stop();
        }
    }
}
