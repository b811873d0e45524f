namespace GalsaDex.Framework.Imaging
{
    /// <summary>
    /// Defines the min and max luminance cut-off values for an image, and the amount left outside those points.
    /// </summary>
    public class HistogramCutOffs
    {
        #region Private Properties
        private byte _redMin = 0;
        private byte _redMax = 255;

        private byte _greenMin = 0;
        private byte _greenMax = 255;

        private byte _blueMin = 0;
        private byte _blueMax = 255;

        private byte _luminanceMin = 0;
        private byte _luminanceMax = 255;

        /// <summary>
        /// Filled in by whoever computes the cut-offs, and is zero until then.
        /// </summary>
        private float _cutOffValue = 0;
        private float _cutOffPercentage = 0;        
        #endregion

        /// <summary>
        /// Only the percentage is set here; all the min and max values start at the full 0 to 255
        /// range.
        /// </summary>
        public HistogramCutOffs(float percent)
        {
            _cutOffPercentage = percent;
        }

        /// <summary>
        /// Gets or sets the cut of precentage for this cut off point.
        /// </summary>
        public float CutOffPercentage
        {
            get { return _cutOffPercentage; }
            set { _cutOffPercentage = value; }
        }

        /// <summary>
        /// Gets or sets the maxmimum red pixel value.
        /// </summary>
        public byte RedMax
        {
            get { return _redMax; }
            set { _redMax = value; }
        }

        /// <summary>
        /// Gets or sets the minimum red pixel value.
        /// </summary>
        public byte RedMin
        {
            get { return _redMin; }
            set { _redMin = value; }
        }

        /// <summary>
        /// Gets or sets the maxmimum green pixel value.
        /// </summary>
        public byte GreenMax
        {
            get { return _greenMax; }
            set { _greenMax = value; }
        }

        /// <summary>
        /// Gets or sets the minimum green pixel value.
        /// </summary>
        public byte GreenMin
        {
            get { return _greenMin; }
            set { _greenMin = value; }
        }

        /// <summary>
        /// Gets or sets the maxmimum blue pixel value.
        /// </summary>
        public byte BlueMax
        {
            get { return _blueMax; }
            set { _blueMax = value; }
        }

        /// <summary>
        /// Gets or sets the minimum blue pixel value.
        /// </summary>
        public byte BlueMin
        {
            get { return _blueMin; }
            set { _blueMin = value; }
        }

        /// <summary>
        /// Gets or sets the maxmimum luminance value.
        /// </summary>
        public byte LuminanceMax
        {
            get { return _luminanceMax; }
            set { _luminanceMax = value; }
        }

        /// <summary>
        /// Gets or sets the minimum luminance value.
        /// </summary>
        public byte LuminanceMin
        {
            get { return _luminanceMin; }
            set { _luminanceMin = value; }
        }

        /// <summary>
        /// Gets or sets the cut off value need to achieve the cut off percentage value.
        /// </summary>
        public float CutOffValue
        {
            get { return _cutOffValue; }
            set { _cutOffValue = value; }
        }
    }
}
