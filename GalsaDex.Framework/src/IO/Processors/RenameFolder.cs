namespace GalsaDex.Framework.IO.Processors {
    #region Using Directives

    using System;
    using System.Drawing;
    using System.IO;
    using System.IO.Compression;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    using GalsaDex.Framework;
    using GalsaDex.Framework.Common.PropertyInfo;
    using GalsaDex.Framework.Common.UserInterfaceHints;
    using GalsaDex.Framework.WorkFlowManagement;
    using GalsaDex.Framework.WorkFlowManagement.Exceptions;
    using GalsaDex.Framework.Interfaces.WorkFlowManagement;

    #endregion

    
    /// <summary>
    /// This processor renames a folder.
    /// </summary>
    [System.Serializable]
    public class RenameFolder : 
        ProcessorWithPrePostSupport, 
        GalsaDex.Framework.Interfaces.WorkFlowManagement.IWorkFlowProcessor {
        #region Constructors and Destructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public RenameFolder() {
        }

        /// <summary>
        /// Custom constructor.
        /// </summary>
        /// <param name="folderPath">The full path and name of the folder to rename</param>
        /// <param name="newFolderName">The new name for the folder.</param> 
        public RenameFolder(string folderPath, string newFolderName) {
            // The constructor stores the values unchanged; blank values are only rejected later by
            // IsValid or at run time.
            this.FolderPath = folderPath;
            this.NewFolderName = newFolderName;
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
                return "Rename Folder";
            }
        }

        /// <summary>
        /// Gets the description of this operation.
        /// </summary>
        [PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard", null)]
        public string Description {
            get {
                return "Renames a given folder with a new folder name.";
            }
        }

        /// <summary>
        /// Gets the category of where this operation should sit.
        /// </summary>
        [PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard", null)]
        public string CategoryPath {
            get {
                return "Folders";
            }
        }
        #endregion
        #region Category - Basic

        /// <summary>
        /// Starts as an empty string rather than null so the Length checks in IsValid and
        /// InternalApply never meet a null field.
        /// </summary>
        private string _folderPath = "";
        /// <summary>
        /// Gets or sets the folder path.
        /// </summary>
        [PropertyInfo("Folder Path", "The full path of the folder to rename.", "Basic Settings", null, 0, typeof(FolderPathHint))]
        public string FolderPath {
            get {
                return _folderPath;
            }
            set {
                _folderPath = value;
            }
        }

        private string _newFolderName = "";
        /// <summary>
        /// Gets or sets the new folder name.
        /// </summary>
        [PropertyInfo("New Folder Name", "The new name to give the selected folder.", "Basic Settings", null, 1)]
        public string NewFolderName {
            get {
                return _newFolderName;
            }
            set {
                _newFolderName = value;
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
                // The rename can run once before the batch, once per image and once after,
                // depending on which flags are set; the flags are independent.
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
                // With the per-image flag set, the same folder is renamed for every image, so the
                // second call fails unless the path holds variables that change between images.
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
        /// Starts the processing of renaming the folder.
        /// </summary>
        private void InternalApply() {
            //set message
            this.PercentageChanged(0);

            //do actual work here
            string folderPath = VariableUtils.ReplaceVariableTags(this._folderPath, _variables);
            // Variable tags are replaced on every call, so the path and name can change per image;
            // the stored fields keep their tags.
            string newFolderName = VariableUtils.ReplaceVariableTags(this._newFolderName, _variables);

            //check a folder selected
            if (folderPath.Length == 0) {
                // An empty result is checked after substitution because tags can resolve to
                // nothing even when IsValid accepted the raw setting.
                this.ThrowException(new ProcessingException("Unable to rename the folder because the path is empty.", this));
            }
            //check a new folder name selected
            if (newFolderName.Length == 0) {
                // If ThrowException returns instead of throwing, execution continues into the
                // rename with an empty name and fails inside the try block below.
                this.ThrowException(new ProcessingException("Unable to rename the folder because the new folder name is empty.", this));
            }
            
            //now do actual process
            try {
                //get the path of the folder
                DirectoryInfo originalDir = new DirectoryInfo(folderPath);
                
                //generate the path to the new folder
                string newFolderPath = Path.Combine(originalDir.Parent.FullName, newFolderName);

                //show message
                this.MessageChanged("Renaming folder '" + folderPath + "' to '" + newFolderPath + "'...");

                //rename the folder
                FileUtils.MoveFolder(folderPath, newFolderPath);
                // The new folder sits beside the original: the new name is combined with the
                // parent of the original folder, so "C:\Images\Old" with name "New" becomes
                // "C:\Images\New". A root folder has no parent, so the Parent access throws and is
                // reported through the catch.
                this.MessageChanged("Folder renamed successfully");
            }
            catch (Exception ex) {
                // Every failure, including one from the parent lookup, is wrapped in a
                // ProcessingException that keeps the inner exception and both the resolved path
                // and the new name.
                this.ThrowException(new ProcessingException("Unable to rename the folder '" + folderPath + "' with the new name of '" + newFolderName + "' for the following reason: " + ex.Message, this, ex));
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
            //check a folder selected
            if (this._folderPath.Length == 0) {
                // IsValid checks the raw settings before variable substitution, so a value made
                // only of tags passes here even if it later resolves to empty.
                this.ThrowException(new InvalidOperationSettingsException("The folder path cannot be left blank.", this));
            }
            //check a new folder name selected
            if (this._newFolderName.Length == 0) {
                this.ThrowException(new InvalidOperationSettingsException("The new folder name cannot be left blank.", this));
            }
            
            // True is returned only when ThrowException has not already thrown for a blank
            // setting.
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
    }
}
