namespace GalsaDex.Framework.IO.Processors {
    #region Using Directives

    using System;

    using GalsaDex.Framework.Common;
    using GalsaDex.Framework.Common.Network.HTTP;
    using GalsaDex.Framework.Common.PropertyInfo;
    using GalsaDex.Framework.Common.UserInterfaceHints;
    using GalsaDex.Framework.Interfaces.Common;
    using GalsaDex.Framework.WorkFlowManagement;
    using GalsaDex.Framework.WorkFlowManagement.Exceptions;
    using GalsaDex.Framework.Interfaces.WorkFlowManagement;

    #endregion

    /// <summary>
    /// This processor downloads a file.
    /// </summary>
    [System.Serializable]
    public class HTTPDownloadFile :
        ProcessorWithPrePostSupport, 
        GalsaDex.Framework.Interfaces.WorkFlowManagement.IWorkFlowProcessor {
        #region Constructors and Destructors
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public HTTPDownloadFile() {        
        }

        /// <summary>
        /// Custom constructor
        /// </summary>
        public HTTPDownloadFile(string url, string saveAsPath) {
            // Values are stored unchanged; the scheme is added and blanks are rejected only when
            // the download runs.
            this.Url = url;
            this.SaveAsPath = saveAsPath;
        }
        #endregion

        #region Properties

        #region Category - Internal
        /// <summary>
        /// Gets the name of this operation.
        /// </summary>
        [PropertyInfo("Name", "The name of this image procesing action.", "Standard", null)]
        public string Name {
            get {
                return "HTTP Download File";
            }
        }

        /// <summary>
        /// Gets the description of this operation.
        /// </summary>
        [PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard", null)]
        public string Description {
            get {
                return "Downloads a file from a remote web server over HTTP.";
            }
        }

        /// <summary>
        /// Gets the category of where this operation should sit.
        /// </summary>
        [PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard", null)]
        public string CategoryPath {
            get {
                return "HTTP";
            }
        }

        #endregion
        #region Category - Basic
        
        private string _url = "http://";
        /// <summary>
        /// Gets or sets the url.
        /// </summary>
        [PropertyInfo("Url Address", "The url of the remote file to download.", "Basic Settings", null, 0)]
        public string Url {
            get {
                return _url;
            }
            set {
                _url = value;
            }
        }

        private string _saveAsPath = "";
        /// <summary>
        /// Gets or sets the save as path.
        /// </summary>
        [PropertyInfo("Save As Path", "The full path of where the downloaded file should be saved.", "Basic Settings", null, 1, typeof(FilePathHint))]
        public string SaveAsPath {
            get {
                return _saveAsPath;
            }
            set {
                _saveAsPath = value;
            }
        }
        #endregion
        #endregion

        #region Methods
        #region Pre - Processing
        /// <summary>
        /// Called before all images are processed (at the start of a WorkFlow).
        /// </summary>
        public void PreProcessing() {
            //check if apply is set to before all
            if (_applyBeforeProcessing) {
                // The download can run before the batch, per image and after it, each controlled
                // by its own flag.
                InternalApply();
            }
        }
        #endregion

        #region Per Image Processing
        /// <summary>
        /// Called for each image being processed.
        /// </summary>
        public override void Apply() {
            if (_applyEveryTime) {
                // Per-image mode downloads again for every image, writing to the same path unless
                // it contains variables that resolve differently.
                InternalApply();
            }
        }
        #endregion
        
        #region Post - Processing
        /// <summary>
        /// Called after all images are processed (at the end of a WorkFlow).
        /// </summary>
        public void PostProcessing() {
            //check if apply is set to after all
            if (_applyAfterProcessing) {
                InternalApply();
            }
        }
        #endregion

        /// <summary>
        /// Starts the processing of downloading the file.
        /// </summary>
        private void InternalApply() {
            //set message
            this.PercentageChanged(0);

            //do actual work here
            string url = VariableUtils.ReplaceVariableTags(this._url, _variables);
            // Substitution happens on each run, so the URL and target path can vary per image
            // while the stored settings keep their tags.
            string saveAsPath = VariableUtils.ReplaceVariableTags(this._saveAsPath, _variables);
            
            //check a url has been entered
            if (url.Length == 0) {
                // Checked after substitution because tags may resolve to an empty string even when
                // the raw value passed IsValid.
                this.ThrowException(new ProcessingException("Unable to download the file because the url address is empty.", this));
            }
            //check a save as path has been entered
            if (saveAsPath.Length == 0) {
                this.ThrowException(new ProcessingException("Unable to download the file because the save as path is empty.", this));
            }
            

            //format url
            if (!url.ToLower().StartsWith("http://") && !url.ToLower().StartsWith("https://")) {
                url = "http://" + url;
            }

            // A new client is created per run and its progress is forwarded to this processor's
            // progress.
            HTTPClient httpClient = new HTTPClient();
            // The handler is attached before the download starts so progress from the very first
            // chunk is reported.
            httpClient.PercentProcessedChanged += new GalsaDex.Framework.Interfaces.Common.Delegates.PercentProcessedChangedHandler(httpClient_PercentProcessedChanged);
            
            try {
                this.MessageChanged("Downloading file...");
                httpClient.DownloadFile(url, saveAsPath);
                this.MessageChanged("Downloaded file successfully");
            }
            catch (Exception ex) {
                // The error message shows the URL after the scheme was added, which can differ
                // from what the user entered.
                this.ThrowException(new ProcessingException("Unable to download the file from '" + url + "' to '" + saveAsPath + "' for the following reason: " + ex.Message, this, ex));
            }

         
            //update progress
            this.PercentageChanged(100);
        }

        /// <summary>
        /// Destroys this instance.
        /// </summary>
        public void Dispose() {
        }

        /// <summary>
        /// Check this processor has all the info it needs.
        /// </summary>
        public bool IsValid() {
            //check a url entered
            if (this._url.Length == 0) {
                this.ThrowException(new InvalidOperationSettingsException("The url cannot be left blank.", this));
            }
            //check a save as path entered
            if (this._saveAsPath.Length == 0) {
                this.ThrowException(new InvalidOperationSettingsException("The save as path cannot be left blank.", this));
            }
            
            return true;
        }

        /// <summary>
        /// Allow this object to inialise itself before it is serialised to XML
        /// Note: only called by the user interface.
        /// </summary>
        public void Initialise() { }

        /// <summary>
        /// Allow any custom variables to be added before being shown to the user.
        /// Note: only called by the user interface.
        /// </summary>
        public void AddCustomVariables() {
            if (_variables != null) {
        
            }
        }
        #endregion

        #region HTTP Client Events

        void httpClient_PercentProcessedChanged(object sender, IPercentProcessedChangedArgs e) {
            // The client's percentage is passed through unchanged, and PercentageChanged(100)
            // still follows once the download ends.
            this.PercentageChanged(e.Percentage);
        }
        #endregion
    }
}
