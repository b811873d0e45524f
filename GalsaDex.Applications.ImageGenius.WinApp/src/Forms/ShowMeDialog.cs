/*
 * Runs one operation on a sample image in a separate application instance and shows the before and
 * after images. On load, the dialog asks for a sample image path if the stored one is missing. It
 * then copies the operation through serialization, builds a start, open-image, operation and end
 * workflow, and runs it. Progress, message, error and finished events are passed through
 * BeginInvoke before they touch controls. Image-changed events fill the original first and the
 * result second, and a clean finish with both images opens a viewer and closes the dialog with OK.
 */
#region

using System;
using System.Drawing;
using GalsaDex.Applications.ImageGenius.Interfaces;
using GalsaDex.Applications.ImageGenius.Interfaces.Delegates;
using GalsaDex.Framework.Common.Reflection;
using GalsaDex.Framework.Controls.Forms;
using GalsaDex.Framework.Imaging.ImageProcessing;
using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Common.Delegates;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement;

#endregion

namespace GalsaDex.Applications.ImageGenius.WinApp.Forms
{
    public class ShowMeDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The operation the caller passed in. It is never run itself; the pipeline runs a
        /// deserialized copy of it.
        /// </summary>
        private IOperation _operation = null;
        private IImageGeniusApplication _application = null;
        /// <summary>
        /// The first bitmap reported by ImageChanged, cloned so this dialog owns it and disposes it
        /// after the viewer closes.
        /// </summary>
        private Bitmap _showMeOriginalImage = null;
        private Bitmap _showMeResultsImage = null;
        /// <summary>
        /// Set by the Cancel button. Together with _errored, it stops HandleFinishedProcessing from
        /// opening the viewer.
        /// </summary>
        private bool _cancelled = false;
        private bool _errored = false;
        /// <summary>
        /// The separate application instance that runs the pipeline. Cancel uses it to stop the
        /// pipeline in progress.
        /// </summary>
        private IImageGeniusApplication _showMeApplication = null;
        private System.Windows.Forms.ProgressBar _progressBar;
        private System.Windows.Forms.Button _cancel;
        private System.Windows.Forms.Label _message;

        /// <summary>
        /// These delegate types give BeginInvoke a signature that matches each handler it queues.
        /// </summary>
        private delegate void HandleFinishedProcessingDelegate();

        private delegate void HandleRunnerExceptionDelegate(object sender, IExceptionEventArgs e);

        private delegate void HandleWorkFlowItemInformationMessageChangedDelegate(object sender, IInformationMessageChangedArgs e);

        private delegate void HandleWorkFlowItemPercentProcessedChangedDelegate(object sender, IPercentProcessedChangedArgs e);

        /// <summary>
        /// The application supplies the settings, variable store, edition and running mode used
        /// when the dialog loads.
        /// </summary>
        public ShowMeDialog(IOperation operation, IImageGeniusApplication application)
        {
            _operation = operation;
            _application = application;
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowMeDialog));
            _progressBar = new System.Windows.Forms.ProgressBar();
            _cancel = new System.Windows.Forms.Button();
            _message = new System.Windows.Forms.Label();
            SuspendLayout();
            _progressBar.Location = new System.Drawing.Point(12, 87);
            _progressBar.Name = "_progressBar";
            _progressBar.Size = new System.Drawing.Size(264, 23);
            _progressBar.TabIndex = 0;
            _cancel.Location = new System.Drawing.Point(282, 87);
            _cancel.Name = "_cancel";
            _cancel.Size = new System.Drawing.Size(75, 23);
            _cancel.TabIndex = 1;
            _cancel.Text = "Cancel";
            _cancel.UseVisualStyleBackColor = true;
            _cancel.Click += new System.EventHandler(_cancel_Click);
            _message.AutoSize = true;
            _message.Location = new System.Drawing.Point(9, 13);
            _message.Name = "_message";
            _message.Size = new System.Drawing.Size(103, 13);
            _message.TabIndex = 2;
            _message.Text = "Processing Image...";
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(369, 122);
            Controls.Add(_message);
            Controls.Add(_cancel);
            Controls.Add(_progressBar);
            Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ShowMeDialog";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Show Me";
            Load += new System.EventHandler(ShowMeDialog_Load);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// BeginInvoke queues the handler on the thread that owns the form's handle and returns at
        /// once, so the caller does not wait for the UI update.
        /// </summary>
        private void HandleRunnerExceptionInUIThread(object sender, IExceptionEventArgs e)
        {
            HandleRunnerExceptionDelegate method = HandleRunnerException;
            BeginInvoke(method, new object[] { sender, e });
        }

        private void HandleWorkFlowItemPercentProcessedChangedInUIThread(object sender, IPercentProcessedChangedArgs e)
        {
            HandleWorkFlowItemPercentProcessedChangedDelegate method = HandleWorkFlowItemPercentProcessedChanged;
            BeginInvoke(method, new object[] { sender, e });
        }

        private void HandleWorkFlowItemInformationMessageChangedInUIThread(object sender, IInformationMessageChangedArgs e)
        {
            HandleWorkFlowItemInformationMessageChangedDelegate method = HandleWorkFlowItemInformationMessageChanged;
            BeginInvoke(method, new object[] { sender, e });
        }

        /// <summary>
        /// Queues HandleFinishedProcessing in the same way, with no arguments.
        /// </summary>
        private void HandleFinishedProcessingInUIThread()
        {
            BeginInvoke(new HandleFinishedProcessingDelegate(HandleFinishedProcessing));
        }

        /// <summary>
        /// The viewer opens only when both bitmaps were captured, nothing was cancelled or errored,
        /// and the operation is an IImageProcessor. In any other case the dialog stays open showing
        /// its last message until the user clicks Cancel.
        /// </summary>
        private void HandleFinishedProcessing()
        {
            if ((_showMeOriginalImage != null) && (_showMeResultsImage != null) && !_cancelled && !_errored)
            {
                if (ReflectionUtils.ImplementsInterface(_operation, typeof(IImageProcessor)))
                {
                    // ShowDialog blocks until the viewer is closed. Only after that are both
                    // bitmaps disposed and cleared.
                    ImageViewerDialog imageViewerDialog = new ImageViewerDialog(_showMeResultsImage, _showMeOriginalImage);
                    imageViewerDialog.ShowDialog();
                    _showMeResultsImage.Dispose();
                    _showMeResultsImage = null;
                    _showMeOriginalImage.Dispose();
                    _showMeOriginalImage = null;
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    Close();
                }
            }
        }

        private void HandleRunnerException(object sender, IExceptionEventArgs e)
        {
            // Marking the error stops the later finish event from opening the viewer, and the
            // error text stays visible.
            _errored = true;
            _message.Text = "Error: " + e.Exception.Message;
        }

        private void HandleWorkFlowItemPercentProcessedChanged(object sender, IPercentProcessedChangedArgs e)
        {
            // The bar keeps its default range of 0 to 100, so a percentage outside that range
            // makes this assignment throw.
            _progressBar.Value = e.Percentage;
        }

        private void HandleWorkFlowItemInformationMessageChanged(object sender, IInformationMessageChangedArgs e)
        {
            // These handlers are attached only to the operation's workflow item, so the sender is
            // that item. For an operation named Blur with the message done, the label reads "Blur:
            // done", or "Blur - Error: done" for an error message.
            IWorkFlowItem item = (IWorkFlowItem)sender;
            IOperation operation = item.Operation;
            _message.Text = operation.Name;
            if (e.Type == InformationMessageType.Error)
            {
                _errored = true;
                _message.Text += " - Error";
            }
            _message.Text += ": " + e.Message;
        }

        private void ShowMeDialog_Load(object sender, System.EventArgs e)
        {
            if (_operation != null)
            {
                // If no valid path is stored, the user is asked for one. A chosen file is saved in
                // the application settings, so later runs reuse it without asking. If the user
                // cancels the file dialog, the path stays invalid and the dialog closes below.
                if (string.IsNullOrEmpty(_application.Settings.ShowMeImagePath) || !System.IO.File.Exists(_application.Settings.ShowMeImagePath))
                {
                    SupportedFormats supportedFormats = new SupportedFormats();
                    System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
                    openFileDialog.Multiselect = false;
                    openFileDialog.Filter = supportedFormats.Filter();
                    openFileDialog.CheckFileExists = true;
                    openFileDialog.CheckPathExists = true;
                    openFileDialog.Title = "Select an image to apply this operation to";
                    if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        _application.Settings.ShowMeImagePath = openFileDialog.FileName;
                    }
                }
                if (!string.IsNullOrEmpty(_application.Settings.ShowMeImagePath) && System.IO.File.Exists(_application.Settings.ShowMeImagePath))
                {
                    Text = Text + " - " + _operation.Name;
                    // Serializing and then deserializing into a new instance of the same type
                    // gives a separate object with the same settings. Activator.CreateInstance
                    // needs that type to have a public parameterless constructor.
                    string operationXml = _operation.Serialize();
                    IOperation operationCopy = (IOperation)Activator.CreateInstance(_operation.GetType());
                    operationCopy.Deserialize(operationXml);
                    // The workflow uses the main application's variable store, so the operation
                    // copy sees the same variables.
                    IPipeline pipeline = new Pipeline(string.Empty, string.Empty, null, new ImageProcessingWorkFlow(_application.VariableStore));
                    pipeline.WorkFlow.FirstItem = new WorkFlowItem(new StartOperation());
                    IWorkFlowItem openImageWorkFlowItem = new WorkFlowItem(new GalsaDex.Framework.Imaging.Processors.OpenImage());
                    pipeline.WorkFlow.Link(pipeline.WorkFlow.FirstItem, openImageWorkFlowItem);
                    IWorkFlowItem operationWorkFlowItem = new WorkFlowItem(operationCopy);
                    operationWorkFlowItem.PercentProcessedChanged += new PercentProcessedChangedHandler(_operationWorkFlowItem_PercentProcessedChanged);
                    operationWorkFlowItem.InformationMessageChanged += new InformationMessageChangedHandler(_operationWorkFlowItem_InformationMessageChanged);
                    pipeline.WorkFlow.Link(openImageWorkFlowItem, operationWorkFlowItem);
                    // An analyzer gets one end item linked for each possible answer. With two
                    // answers, for example, two end items follow the operation. Any other
                    // operation gets a single end item.
                    if (ReflectionUtils.ImplementsInterface(_operation, typeof(IAnalyzer)))
                    {
                        IAnalyzer analyzer = (IAnalyzer)_operation;
                        foreach (Enum answer in analyzer.PossibleAnswers)
                        {
                            IWorkFlowItem endWorkFlowItem = new WorkFlowItem(new EndOperation());
                            pipeline.WorkFlow.Link(operationWorkFlowItem, endWorkFlowItem);
                        }
                    }
                    else
                    {
                        IWorkFlowItem endWorkFlowItem = new WorkFlowItem(new EndOperation());
                        pipeline.WorkFlow.Link(operationWorkFlowItem, endWorkFlowItem);
                    }
                    // The only runnable is the sample image's path, so the pipeline processes that
                    // one file.
                    System.Collections.Generic.List<object> runnables = new System.Collections.Generic.List<object>();
                    runnables.Add(new ProcessingPath(_application.Settings.ShowMeImagePath));
                    // A fresh application instance copies the edition and running mode. Its events
                    // are subscribed before RunPipeline, so events raised early in the run are not
                    // missed.
                    _showMeApplication = new ImageGeniusApplication();
                    _showMeApplication.Edition = _application.Edition;
                    _showMeApplication.RunningMode = _application.RunningMode;
                    _showMeApplication.ImageChanged += new GalsaDex.Framework.Interfaces.Common.Delegates.ImageChangedHandler(showMeApplication_ImageChanged);
                    _showMeApplication.FinishedProcessing += new PipelineEventHandler(showMeApplication_FinishedProcessing);
                    _showMeApplication.WorkFlowRunnerExceptionThrown += new ExceptionEventHandler(_showMeApplication_WorkFlowRunnerExceptionThrown);
                    _showMeApplication.RunPipeline(pipeline, runnables);
                }
                else
                {
                    Close();
                }
            }
        }

        /// <summary>
        /// The runner, work-flow-item and finished handlers below do nothing themselves. They
        /// forward to the BeginInvoke wrappers so the real work happens on the form's thread.
        /// </summary>
        private void _showMeApplication_WorkFlowRunnerExceptionThrown(object sender, IExceptionEventArgs e)
        {
            HandleRunnerExceptionInUIThread(sender, e);
        }

        private void _operationWorkFlowItem_InformationMessageChanged(object sender, IInformationMessageChangedArgs e)
        {
            HandleWorkFlowItemInformationMessageChangedInUIThread(sender, e);
        }

        private void _operationWorkFlowItem_PercentProcessedChanged(object sender, IPercentProcessedChangedArgs e)
        {
            HandleWorkFlowItemPercentProcessedChangedInUIThread(sender, e);
        }

        private void _cancel_Click(object sender, System.EventArgs e)
        {
            // The flag is set before stopping the pipeline, so a finish event that is already
            // queued will not open the viewer. The stop is requested only when the helper
            // application has a pipeline in progress.
            _cancelled = true;
            if ((_showMeApplication != null) && (_showMeApplication.PipelineBeingProcessed != null))
            {
                _showMeApplication.StopProcessingPipeline(_showMeApplication.PipelineBeingProcessed);
            }
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private void showMeApplication_FinishedProcessing(object sender, IPipelineEventArgs e)
        {
            HandleFinishedProcessingInUIThread();
        }

        /// <summary>
        /// The first image reported becomes the original and the second becomes the result; any
        /// later reports are ignored. This order depends on the open-image step reporting before
        /// the operation does. Cloning keeps the stored bitmaps separate from the ones passed in
        /// the event.
        /// </summary>
        private void showMeApplication_ImageChanged(object sender, GalsaDex.Framework.Interfaces.Common.ImageChangedArgs e)
        {
            if (_showMeOriginalImage == null)
            {
                _showMeOriginalImage = (Bitmap)e.Bitmap.Clone();
            }
            else if (_showMeResultsImage == null)
            {
                _showMeResultsImage = (Bitmap)e.Bitmap.Clone();
            }
        }
    }
}
