/*
 * Routes the main window's UI events into the shared `_application` object and then calls the
 * window's refresh methods so the display matches the new state. On load, a licence or trial check
 * decides whether startup continues. If it does, the window subscribes to the application's
 * processing, variable and image-source events, runs `Setup`, opens any file queued for load and
 * holds the splash screen for at least two seconds. `_application.SelectedPipeline` is set by tab
 * selection and is read by the title bar, settings and flow-chart handlers. Those handlers copy
 * each flow-chart edit into that pipeline's `WorkFlow`. Closing goes through unsaved-change
 * prompts and a block while a pipeline is processing, then saves settings and the docking layout.
 */
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Security;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Data;
using System.Drawing;
using System.Text;
using System.Xml.Serialization;
using Crownwood.Magic.Docking;
using ICSharpCode.SharpZipLib.Zip;
using GalsaDex.Applications.ImageGenius;
using GalsaDex.Applications.ImageGenius.Interfaces;
using GalsaDex.Applications.ImageGenius.Interfaces.Delegates;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing.Delegates;
using GalsaDex.Framework.Interfaces.Imaging.IO;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Interfaces.WorkFlowManagement.Delegates;
using GalsaDex.Framework.Controls;
using GalsaDex.Framework.Controls.Events;
using GalsaDex.Framework.Controls.Forms;
using GalsaDex.Framework.Controls.UserControls;
using GalsaDex.Framework.Imaging;
using GalsaDex.Framework.Imaging.ImageProcessing;
using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Framework.Common.Deployment;
using GalsaDex.Framework.Common.Reflection;
using GalsaDex.Applications.ImageGenius.WinApp.Controls;
using GalsaDex.Applications.ImageGenius.Wizards;

namespace GalsaDex.Applications.ImageGenius.WinApp.Forms
{
	public partial class MainWindow : Form
	{

		#region Events

		/// <summary>
		/// Copies each row's on-screen selection onto the object held in its `Tag`, so the
		/// processing paths and image sources carry their own `Selected` state. Rows whose `Tag` is
		/// neither type are left alone.
		/// </summary>
		private void _filePathList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			foreach(ListViewItem item in _filePathList.Items)
			{
				// The processing-path test is made first, so a `Tag` that passes both tests is
				// treated as a path only.
				if(ReflectionUtils.ImplementsInterface(item.Tag, typeof(IProcessingPath)))
				{
					IProcessingPath path = (IProcessingPath)item.Tag;
					path.Selected = item.Selected;
				}
				else if(ReflectionUtils.ImplementsInterface(item.Tag, typeof(IImageSource)))
				{
					IImageSource imageSource = (IImageSource)item.Tag;
					imageSource.Selected = item.Selected;
				}
			}

			// Runs once after the whole loop, so the viewer sees the final selection rather than a
			// partial one.
			RefreshImageViewer();
		}

		/// <summary>
		/// Accepts only file drops. A `.txt` file is read as a list of paths to import, and any
		/// other file is added directly as an image path.
		/// </summary>
		private void _filePathList_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			//Check that these are files being dropped and not something else..

			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				// The dropped paths are sorted with the default string comparison, so items are
				// added in path order rather than in the order the shell supplied them.
				ArrayList files = new ArrayList((string[])e.Data.GetData(DataFormats.FileDrop));
				files.Sort();

				foreach(string file in files)
				{
					// The extension is lower-cased before comparing, so "List.TXT" is also
					// imported as a path list. Files with any other extension, including non-image
					// files, go to `AddImagePathToProcess`.
					if(Path.GetExtension(file).ToLower().Equals(".txt"))
					{
						//Read through this file as a list of files to add..

						_application.ImportImagePathsToProcess(file);
					}
					else
					{
						//Add the image to the filePaths..
						_application.AddImagePathToProcess(file, true);
					}

				}
				// The list is rebuilt once after every dropped file has been handled, not once per
				// file.
				RefreshObjectsToProcessList();
			}

		}

		private void _filePathList_Resize(object sender, System.EventArgs e)
		{
			// Column 2 takes whatever width is left after columns 0, 1 and 3 and a fixed margin of
			// 25. For example, a list 600 wide with those columns at 100, 150 and 80 gives
			// 600-100-150-80-25 = 245.
			int width = (_filePathList.Width - _filePathList.Columns[0].Width - _filePathList.Columns[1].Width - _filePathList.Columns[3].Width - 25);
			// When the list is narrower than the fixed columns, the result is zero or negative,
			// and column 2 keeps its previous width instead.
			if(width > 0)
				_filePathList.Columns[2].Width = width;

		}

		/// <summary>
		/// The Copy effect is offered only for file drops, which matches the check in the DragDrop
		/// handler. Any other data shows the no-drop cursor.
		/// </summary>
		private void _filePathList_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			//The drag has entered our client area. Prepare to handle files based on whether they match our file types...
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
				e.Effect = DragDropEffects.Copy;
			else
				e.Effect = DragDropEffects.None;

		}

		private void _variables_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Clicking a column header on an empty list does nothing.
			if(this._variables.Items.Count > 0)
			{
				// The existing sorter is reused so its state carries over from one header click to
				// the next, and `ConfigureSort` receives it together with the clicked column. A
				// new sorter is created only the first time.
				ListViewColumnSorter sorter = (ListViewColumnSorter)this._variables.ListViewItemSorter ?? new ListViewColumnSorter();
				ConfigureSort(sorter, e.Column);
				this._variables.ListViewItemSorter = sorter;
				this._variables.Sort();
			}
		}

		private void _variables_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			// Each row's `Tag` is expected to hold its `IVariable`.
			ListViewItem item = (ListViewItem)e.Item;
			IVariable variable = (IVariable)item.Tag;
			// The drag data is the variable name wrapped in square brackets as plain text. For
			// example, a variable named Width is dragged as "[Width]", which is what a text field
			// receiving the drop gets.
			DoDragDrop("[" + variable.Name + "]", DragDropEffects.Copy | DragDropEffects.Move);
		}

		private void _variables_Resize(object sender, System.EventArgs e)
		{
			// Column 4 absorbs the remaining width after columns 0 to 3 and the same fixed margin
			// of 25. A non-positive result leaves column 4 unchanged.
			int width = (_variables.Width - _variables.Columns[0].Width - _variables.Columns[1].Width - _variables.Columns[2].Width - _variables.Columns[3].Width - 25);
			if(width > 0)
				_variables.Columns[4].Width = width;

		}

		#endregion Events

		private void _folderWatchers_DoubleClick(object sender, EventArgs e)
		{
			EditSelectedFolderWatcher();
		}

		private void _folderWatchers_Resize(object sender, EventArgs e)
		{
			// Column 2 is the stretch column here, sized from the width left after columns 0, 1
			// and 3 to 6 and the margin of 25. It is only changed when the result is positive.
			int width = (_folderWatchers.Width - _folderWatchers.Columns[0].Width - _folderWatchers.Columns[1].Width - _folderWatchers.Columns[3].Width - _folderWatchers.Columns[4].Width - _folderWatchers.Columns[5].Width - _folderWatchers.Columns[6].Width - 25);
			if(width > 0)
				_folderWatchers.Columns[2].Width = width;

		}

		private void _settingsPanel_PathBuilderClicked(object sender, PathBuilderClickedEventArgs e)
		{
			// The text box is updated only when the wizard closes with OK, so cancelling leaves
			// the existing text untouched.
			PathBuilderWizard wizard = new PathBuilderWizard();

			// The wizard is hosted in a container that uses the interface font from the
			// application settings.
			WizardContainer frmWizard = new WizardContainer(wizard, _application.Settings.InterfaceFont);

			if(frmWizard.ShowDialog() == DialogResult.OK)
			{
				e.TextBox.Text = wizard.Path;
			}
		}

		private void _settingsPanel_PropertyChanged(object sender, EventArgs e)
		{
			// Any property edit marks the selected pipeline as changed, which triggers the save
			// prompts in the tab-close and window-closing handlers. With the Start Page selected,
			// `SelectedPipeline` is null and nothing is marked.
			if(_application.SelectedPipeline != null)
			{
				_application.SelectedPipeline.HasUnsavedChanges = true;
			}
		}

		#region Show Me Methods

		private void _settingsPanel_ShowMeClicked(object sender, EventArgs e)
		{
			// The settings panel's selected object must be an `IOperation` whenever the Show Me
			// button is clicked, otherwise this cast throws.
			IOperation operation = (IOperation)_settingsPanel.SelectedObject;
			ShowMeDialog dialog = new ShowMeDialog(operation, _application);
			dialog.ShowDialog();
		}

		#endregion Show Me Methods

		private void _settingsPanel_ChangeShowMeImageClicked(object sender, EventArgs e)
		{
			// The dialog's filter comes from `SupportedFormats`, so only image types listed there
			// can be picked.
			SupportedFormats formats = new SupportedFormats();
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Multiselect = false;
			dialog.Filter = formats.Filter();
			dialog.CheckFileExists = true;
			dialog.CheckPathExists = true;
			dialog.Title = "Select a 'Show Me' image";
			// The current Show Me image is preselected only when a path is already stored. The
			// setting changes only when the dialog closes with OK.
			if(_application.Settings.ShowMeImagePath.Length > 0)
			{
				dialog.FileName = _application.Settings.ShowMeImagePath;
			}

			if(dialog.ShowDialog() == DialogResult.OK)
			{
				_application.Settings.ShowMeImagePath = dialog.FileName;
			}
		}

		#region MainWindow Events

		private void MainWindow_Load(object sender, System.EventArgs e)
		{
			// The licence event is subscribed before the first `LoadLicenceFile` call, so that
			// load can already raise it.
			_application.LicenceFileLoaded += new LicenceFileLoadedEventHandler(_application_LicenceFileLoaded);

			// The licence file is expected in the executable's startup folder.
			_licenceFilePath = Path.Combine(Application.StartupPath, "Licence.pdlf");

			bool proceed = true;

			if(! _application.LoadLicenceFile(_licenceFilePath))
			{
				// For example, a 30-day trial with 12 days used passes 18 to the trial dialog. Any
				// negative days-used value passes -1 instead, whatever the trial period.
				int daysUsed = _application.CheckTrialStatus();
				int trialPeriod = _application.TrialPeriodDays;
				int daysLeft = (trialPeriod - daysUsed);
				if(daysUsed < 0)
				{
					daysLeft = -1;
				}
				TrialDialog trialDialog = new TrialDialog(_application.PublicKey, daysLeft);

				// With OK the licence file is reloaded only when the dialog returned licence
				// information. Either way startup continues to the running-mode check below.
				if(trialDialog.ShowDialog() == DialogResult.OK)
				{
					if(trialDialog.LicenceInfo != null)
					{
						_application.LoadLicenceFile(_licenceFilePath);
					}
				}
				else
				{
					// Cancelling the trial dialog stops startup, and the application is asked to
					// exit.
					proceed = false;
				}
			}

			// `RunningMode` is read after any reload above, so an expired mode still ends the
			// application even when the dialog returned OK.
			if(proceed && _application.RunningMode != RunningMode.LicenceExpired)
			{
				UpdateApplicationTitleBar();

				// The splash screen is shown before the subscriptions and `Setup`. `DoEvents` lets
				// it paint before this long stretch of work on the UI thread.
				_splashScreen = new SplashScreenDialog(_application);
				_splashScreen.Show();
				System.Windows.Forms.Application.DoEvents();
				// The start time is recorded so the wait at the end can hold the splash screen for
				// at least two seconds.
				DateTime splashStart = DateTime.Now;
				// These events are attached before `Setup` runs, so any of them raised during
				// `Setup` already reach this window's handlers.
				_application.Settings.RecentFileListChanged += new EventHandler(_application_RecentFileListChanged);
				_application.CurrentWorkFlowItemChanged += new WorkFlowItemChangedEventHandler(_application_CurrentWorkFlowItemChanged);

				// Used to update the Progress Bar as each image is proccessed in RunAll
				_application.StartedProcessingImageFile += new ImageFileEventHandler(_application_StartedProcessingImageFile);
				_application.FinishedProcessingImageFile += new ImageFileEventHandler(_application_FinishedProcessingImageFile);
				_application.ProcessingImageFileFailed += new ImageFileEventHandler(_application_ProcessingImageFileFailed);
				_application.FinishedProcessing += new PipelineEventHandler(_application_FinishedProcessing);

				// Exceptions from the work-flow runner arrive as events, so this window handles
				// them rather than `RunAll` callers.
				_application.WorkFlowRunnerExceptionThrown += new ExceptionEventHandler(_application_WorkFlowRunnerExceptionThrown);

				_application.VariableStore.VariableAdded += new VariableAddedHandler(VariableStore_VariableAdded);
				_application.VariableStore.VariableChanged += new VariableChangedHandler(VariableStore_VariableChanged);
				_application.VariableStore.VariableDeleted += new VariableDeletedHandler(VariableStore_VariableDeleted);
				_application.OperationLoaded += new OperationLoadedEventHandler(_application_OperationLoaded);
				_application.ImageSourceLoaded += new ImageSourceLoadedEventHandler(_application_ImageSourceLoaded);

				_application.ImageSourcesCleared += new EventHandler(_application_ImageSourcesCleared);
				_application.FinishedLoadingFolderWatchersList += new EventHandler(_application_FinishedLoadingFolderWatchersList);

				_application.CountingFilesStarted += new EventHandler(_application_CountingFilesStarted);
				_application.CountingFilesFinished += new EventHandler(_application_CountingFilesFinished);

				_application.ImageSourceError += new ImageSourceErrorEventHandler(_application_ImageSourceError);

				Setup();

				// The updater is built with the edition code, and its result event is subscribed
				// before the first `CheckForUpdates` call can use it.
				_updater = new AutoUpdater(_application.Edition.Code);
				_updater.LatestVersionInfoReceived += new LatestVersionInfoReceivedEventHandler(_updater_LatestVersionInfoReceived);

				// From here on, any access to a control from a thread other than the one that
				// created it raises an `InvalidOperationException`.
				Control.CheckForIllegalCrossThreadCalls = true;

				// The startup check passes false. Clicking the tray balloon calls the same method
				// with true.
				if(_application.Settings.AutomaticallyCheckForUpdates)
				{
					CheckForUpdates(false);
				}

				// A path queued for load is matched on its lower-cased extension: ".igpf" is
				// opened as a pipeline and ".igpl" is installed as a plugin. Any other extension
				// is ignored.
				if(_openFilePathOnLoad.Length > 0)
				{
					if(Path.GetExtension(_openFilePathOnLoad).ToLower() == ".igpf")
					{
						OpenPipelineFromFile(_openFilePathOnLoad);
					}
					else if(Path.GetExtension(_openFilePathOnLoad).ToLower() == ".igpl")
					{
						InstallPlugin(_openFilePathOnLoad);
					}
				}

				// The loop polls the clock until two seconds have passed since `splashStart`. If
				// loading took 0.5 seconds it loops for about 1.5 seconds more, and if it took
				// over two seconds the loop body never runs.
				TimeSpan splashTime = new TimeSpan(System.DateTime.Now.Ticks - splashStart.Ticks);
				while(splashTime.TotalSeconds < 2)
				{
					splashTime = new TimeSpan(System.DateTime.Now.Ticks - splashStart.Ticks);
				}
				_splashScreen.Close();
			}
			else
			{
				//End the Application
				BeginInvoke(new MethodInvoker(System.Windows.Forms.Application.Exit));
			}

		}

		private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			bool hasUnsavedChanges = false;
			// The scan stops at the first pipeline with unsaved changes, so the prompt appears at
			// most once however many pipelines are affected.
			foreach(IPipeline pipeline in _application.OpenPipelines)
			{
				if(pipeline.HasUnsavedChanges)
				{
					hasUnsavedChanges = true;
					break;
				}
			}

			if(hasUnsavedChanges)
			{
                // Yes saves every pipeline and closes only if `SaveAllPipelines` succeeds. No
                // closes without saving. Cancel keeps the window open.
                System.Windows.Forms.DialogResult result =
                    System.Windows.Forms.MessageBox.Show("There are pipelines open that have not been saved. Do you want to save your changes?", "Save Changes", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question);

				if(result == System.Windows.Forms.DialogResult.Yes)
				{
					if(!SaveAllPipelines())
					{
						//We must have encountered an upgrade issue when saving the pipeline
						e.Cancel = true;
					}
				}
				else if(result == System.Windows.Forms.DialogResult.No)
				{

				}
				else if(result == System.Windows.Forms.DialogResult.Cancel)
				{
					e.Cancel = true;
				}
			}
		}

		private void MainWindow_Closed(object sender, System.EventArgs e)
		{
			// Settings, processing paths and folder watchers are written to their three XML paths
			// before the docking layout is saved.
			_application.CloseDown(_settingsXmlPath, _processingPathsXmlFilePath, _folderWatcherXmlFilePath);

			// The layout is written as Unicode to the docking XML path.
			_dockingManager.SaveConfigToFile(_dockingXmlPath, UnicodeEncoding.Unicode);
			// Disposing the tray icon removes it from the notification area once the window has
			// closed.
			_systemTrayIcon.Dispose();
		}

		#region Force Closing

		private void MainWindow_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Any close is refused while `PipelineBeingProcessed` is set, whatever the close
			// reason, including closes started from the tray menu.
			if(_application.PipelineBeingProcessed != null)
			{
                System.Windows.Forms.MessageBox.Show("A pipeline is currently processing, either wait for this to finish or stop the pipeline before existing.", this.Text);
				e.Cancel = true;
			}
		}

		private void MainWindow_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// The application updater runs only for user-initiated closes. Other close reasons,
			// such as a system shutdown, skip it.
			if(e.CloseReason == CloseReason.UserClosing)
			{
				DeploymentUtils.RunApplicationUpdater(_upgradeFilePathOnClose);
			}
		}

		#endregion Force Closing

		private void MainWindow_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Both Delete and Backspace remove the selected items.
			if(e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
			{
				RemoveSelectedItems();
			}
		}

		#endregion Events

		#region Open Pipeline Wizard

		private void pipelineWizardLink_LinkClicked(object sender, System.EventArgs e)
		{
			// Each wizard link on the start page carries its `IPipelineWizard` in `Tag`.
			StartPageLinkAndDescription link = (StartPageLinkAndDescription)sender;
			IPipelineWizard wizard = (IPipelineWizard)link.Tag;
			StartPipelineWizard(wizard);
		}

		#endregion Open Pipeline Wizard


		#region Open Pipeline Link

		private void openPipelineLink_LinkClicked(object sender, System.EventArgs e)
		{
			StartPageLinkAndDescription link = (StartPageLinkAndDescription)sender;
			// Recent-file links keep the pipeline file path in `Tag`.
			string filePath = link.Tag.ToString();
			OpenPipelineFromFile(filePath);
		}

		private void openPipelineLink_CloseBoxClicked(object sender, EventArgs e)
		{
			StartPageLinkAndDescription link = (StartPageLinkAndDescription)sender;
			string filePath = link.Tag.ToString();

			// The close box removes the entry only from the recent file list. The file itself is
			// not touched.
			_application.Settings.RemoveFromRecentFileList(filePath);
		}

		#endregion

		#region Open Existing Pipeline Link on StartPage

		private void startPage_OpenExistingLinkClicked(object sender, System.EventArgs e)
		{
			OpenPipeline();
		}

		#endregion

		#region Filler Tabs Methods

		private void _filler_SelectionChanged(object sender, System.EventArgs e)
		{
			// Tab 0 is the Start Page, which has no pipeline. Every other tab keeps its
			// `IPipeline` in the control's `Tag`, and selecting it makes that pipeline current for
			// the other handlers.
			if(_filler.SelectedIndex != 0)
			{
				IPipeline pipeline = (IPipeline)((Control)_filler.SelectedTab).Tag;
				_application.SelectedPipeline = pipeline;
				RefreshSelectedWorkFlowItemSettings();
			}
			else
			{
				//This Start Page has been selected..
				_application.SelectedPipeline = null;
				RefreshSelectedWorkFlowItemSettings();
			}

			//Change the Application Title to reflect the name of the Selected Pipeline

			UpdateApplicationTitleBar();
		}

		#endregion Filler Tabs Methods

		private void UpdateApplicationTitleBar()
		{
			// Passing -1 means the title shows no percentage.
			UpdateApplicationTitleBar(-1);
		}

		/// <summary>
		/// The title is built as percentage, then pipeline name, then edition. For example, 42 with
		/// a licensed pipeline named Batch gives "42% [Batch] - " followed by the edition name. In
		/// trial mode the remaining days are TrialPeriodDays minus TotalInstalledDays, so 30 and 12
		/// give "(18 days remaining)".
		/// </summary>
		private void UpdateApplicationTitleBar(int percent)
		{
			//Change the Application Title to reflect the name of the Selected Pipeline
			string pipelineName = "";

			if(_application.SelectedPipeline != null)
			{
				pipelineName = "[" + _application.SelectedPipeline.Name + "] - ";
			}

			//Configured this way so that the if statements aren't hit every download chunk
			string percentStr = "";
			if(percent >= 0)
			{
				percentStr = percent.ToString() + "% ";
			}

			if(_application.RunningMode == RunningMode.Trial)
			{
				this.Text = percentStr + pipelineName + _application.Edition.Name + " Trial (" + (_application.TrialPeriodDays-_application.TotalInstalledDays).ToString() + " days remaining)";
			}
			else if(_application.RunningMode == RunningMode.LicenceExpired)
			{
				this.Text = percentStr + pipelineName + _application.Edition.Name + " Trial Expired";
			}
			else
			{
				this.Text = percentStr + pipelineName + _application.Edition.Name;
			}
		}

		#region Close Tab Events

		private void _filler_ClosePressed(object sender, System.EventArgs e)
		{
			// The Start Page (tab 0) cannot be closed. For any other tab, the tab and its pipeline
			// are always removed together so `OpenPipelines` stays in step with the open tabs.
			if(_filler.SelectedIndex != 0)
			{
				IPipeline pipeline = (IPipeline)((Control)_filler.SelectedTab).Tag;

				if(pipeline.HasUnsavedChanges)
				{
					System.Windows.Forms.DialogResult result =
                        System.Windows.Forms.MessageBox.Show("This pipeline has changed. Save changes?", "Save Changes", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question);

					if(result == System.Windows.Forms.DialogResult.Yes)
					{
						// After Yes the tab stays open if saving fails. Cancel leaves both the tab
						// and the pipeline in place.
						if(SaveSelectedPipeline(false))
						{
							_filler.TabPages.Remove(_filler.SelectedTab);
							_application.OpenPipelines.Remove(pipeline);
						}
					}
					else if(result == System.Windows.Forms.DialogResult.No)
					{
						_filler.TabPages.Remove(_filler.SelectedTab);
						_application.OpenPipelines.Remove(pipeline);
					}
					else if(result == System.Windows.Forms.DialogResult.Cancel)
					{

					}
				}
				else
				{
					_filler.TabPages.Remove(_filler.SelectedTab);
					_application.OpenPipelines.Remove(pipeline);
				}
			}
		}

		#endregion Close Tab Events

		#region Menu Events

		#region FlowChart

		#region FlowChart Contextual Menu

		private void FlowChart_MouseDown(object sender, MouseEventArgs e)
		{
			// The flow chart of the selected pipeline is the one that received the click.
			FlowChart flowChart = (FlowChart)_application.SelectedPipeline.FlowChart;

			// These four items are disabled on every mouse press, including left clicks. Each one
			// is then re-enabled only by the right-click checks below.
			_addLineFlowChartToolStripMenuItem.Enabled = false;
			_removeLineFlowChartToolStripMenuItem.Enabled = false;
			_disableFlowChartToolStripMenuItem.Enabled = false;
			_enableFlowChartToolStripMenuItem.Enabled = false;

			if(e.Button == MouseButtons.Right)
			{
				// With one item selected, it can be removed unless it is the start item. Adding a
				// line is allowed only when parallel processing is enabled and the item is neither
				// an image source nor an output operation.
				if(flowChart.SelectedItems.Count == 1)
				{
					IFlowChartItem selectedItem = flowChart.SelectedItems[0];

					_removeItemFlowChartToolStripMenuItem.Enabled = true;

					if(selectedItem.StartItem)
					{
						_removeItemFlowChartToolStripMenuItem.Enabled = false;
					}

					//If the TrialMe version of the software doesn't have ParallelProcessing enabled, don't let the Image Source item be linked to anymore operations..

					if(_application.Edition.ParallelProcessingEnabled)
					{
						if(selectedItem.ItemType != FlowChartItemType.ImageSource && selectedItem.ItemType != FlowChartItemType.OutputOperation)
						{
							_addLineFlowChartToolStripMenuItem.Enabled = true;
						}
					}

				}
				else if(flowChart.SelectedItems.Count > 1)
				{
					_removeItemFlowChartToolStripMenuItem.Enabled = true;
				}
				else
				{
					_removeItemFlowChartToolStripMenuItem.Enabled = false;
				}

				// Only operations are considered. A selection holding both a disabled and an
				// enabled operation turns on both Enable and Disable.
				foreach(IFlowChartItem flowChartItem in flowChart.SelectedItems)
				{
					if(	flowChartItem.ItemType == FlowChartItemType.Operation)
					{
						if(flowChartItem.Disabled)
						{
							_enableFlowChartToolStripMenuItem.Enabled = true;
						}
						else
						{
							_disableFlowChartToolStripMenuItem.Enabled = true;
						}
					}
				}

				// A selected line can be removed only when parallel processing is enabled and its
				// source item has more than one outgoing line. For example, a source with 3
				// outgoing lines counts 3 and allows removal, but a single line counts 1 and stays
				// disabled.
				if(flowChart.SelectedLine != null)
				{
					IFlowChartItem fromItem = flowChart.SelectedLine.FromItem;

					if(fromItem.ItemType != FlowChartItemType.ImageSource && fromItem.ItemType != FlowChartItemType.OutputOperation)
					{
						Guid itemToCheck = fromItem.Uid;
						int itemCount = 0;
						foreach(IFlowChartLine line in flowChart.Lines)
						{
							if(line.FromItem.Uid.Equals(itemToCheck))
							{
								itemCount++;
							}
						}

						if(_application.Edition.ParallelProcessingEnabled)
						{
							if(itemCount > 1)
								_removeLineFlowChartToolStripMenuItem.Enabled = true;
						}
					}
				}

				// The mouse position is converted from scrolled coordinates to client coordinates,
				// so the menu appears at the cursor even when the chart is scrolled.
				Point clientPoint = flowChart.ScrolledPointToClientPoint(e.X, e.Y);

				_flowChartContextMenuStrip.Show(flowChart, clientPoint);
			}
		}

		#region Event Handlers

		private void MainWindow_DuplicateFlowChartItemLink(object sender, IFlowChartLineEventArgs e)
		{
            // Only a message is shown here. The chart's own duplicate-link handling is left
            // unchanged.
            System.Windows.Forms.MessageBox.Show("An operation can only be linked directly to another operation once. If these operations need to be linked more than once, try adding an intermediate operation such as an Island.", this.Text);
		}

		/// <summary>
		/// When a line is re-pointed, the old link is removed before the new one is made. If
		/// `ToItem` is null, the line has no target, and only the unlink happens.
		/// </summary>
		private void MainWindow_FlowChartLineToItemChanged(object sender, IFlowChartLineItemChangedEventArgs e)
		{
			IWorkFlowItem fromWorkFlowItem = (IWorkFlowItem)e.Line.FromItem.Tag;

			if(e.OldItem != null)
			{
				IWorkFlowItem oldWorkFlowItem = (IWorkFlowItem)e.OldItem.Tag;
				_application.SelectedPipeline.WorkFlow.UnLink(fromWorkFlowItem, oldWorkFlowItem);
			}

			if(e.Line.ToItem != null)
			{
				IWorkFlowItem toWorkFlowItem = (IWorkFlowItem)e.Line.ToItem.Tag;
				_application.SelectedPipeline.WorkFlow.Link(fromWorkFlowItem, toWorkFlowItem);

				// A non-null line `Tag` becomes an `ImageProcessingLinkRule`, which is stored on
				// the source item for this target only.
				if(e.Line.Tag != null)
				{
					//If we are dealing with Images.. this Link will have a Tag..
					ImageProcessingLinkRule link = new ImageProcessingLinkRule(e.Line.Tag);
					fromWorkFlowItem.ItemsLinkedTo.SetLinkRule(toWorkFlowItem, link);
				}
			}
		}

		private void MainWindow_FlowChartSelectedItemsChanged(object sender, System.EventArgs e)
		{
			RefreshSelectedWorkFlowItemSettings();
		}

		private void MainWindow_FlowChartItemAdded(object sender, IFlowChartItemAddedEventArgs e)
		{
			// Each chart item's `Tag` is its work-flow item, so the pipeline's work flow gains the
			// same item. A start item also becomes the work flow's `FirstItem`.
			IWorkFlowItem workFlowItem = (IWorkFlowItem)e.Item.Tag;
			_application.SelectedPipeline.WorkFlow.Add(workFlowItem);
			if(e.Item.StartItem)
			{
				_application.SelectedPipeline.WorkFlow.FirstItem = workFlowItem;
			}
		}

		#endregion Event Handlers

		#endregion FlowChart Contextual Menu

		#endregion FlowChart

		#region Messages

		private void _messages_Resize(object sender, EventArgs e)
		{
			// Column 1 takes the width left after column 0 and the fixed margin of 25. For
			// example, a width of 500 with column 0 at 120 gives 355.
			_messages.Columns[1].Width = _messages.Width - _messages.Columns[0].Width - 25;
		}

		#endregion Messages

		private void openImageGeniusToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.Show();
		}

		private void _exitContextToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Closing from the tray menu goes through the same closing handlers, so the
			// unsaved-change prompt and the processing check still apply.
			this.Close();
		}

		private void _systemTrayIcon_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			this.Show();
		}

		private void _systemTrayIcon_Click(object sender, System.EventArgs e)
		{

		}

		private void _systemTrayIcon_BalloonTipClicked(object sender, System.EventArgs e)
		{
			// The balloon click passes true, unlike the automatic check at startup, which passes
			// false.
			CheckForUpdates(true);
		}

		#endregion Menu Events

		#region Dock Events

		/// <summary>
		/// Both showing and hiding a docked window resync the check marks in the Window menu.
		/// </summary>
		private void _dockingManager_ContentShown(Crownwood.Magic.Docking.Content c, EventArgs cea)
		{
			SetWindowMenuCheckOptions();
		}

		private void _dockingManager_ContentHidden(Crownwood.Magic.Docking.Content c, EventArgs cea)
		{
			SetWindowMenuCheckOptions();
		}

		#endregion

		#region WorkFlow Methods

		#region Application Event Handlers

		private void _application_OperationLoaded(object sender, IOperationLoadedEventArgs e)
		{
			// The label shows the current `Operations.Count`, so it counts upwards as each
			// operation finishes loading.
			_operationsLoadedStatusLabel.Text = string.Format(_gu.GetText("{0} Operations Loaded"), _application.Operations.Count);
		}

		private void _application_ImageSourcesCleared(object sender, EventArgs e)
		{
			_selectImagesToProcessParentToolStripMenuItem.DropDownItems.Clear();
			_selectImagesToProcessToolStripMenuItem.DropDownItems.Clear();
		}

		/// <summary>
		/// The icon is added to the image list, and its index is stored in `ImageSource.Tag`. The
		/// three menu calls read that index back, so the assignment must come before them.
		/// </summary>
		private void _application_ImageSourceLoaded(object sender, IImageSourceLoadedEventArgs e)
		{
			int imageIndex = _imageSourceImages.Images.Add(e.ImageSource.ImageSourceIcon, Color.Transparent);
			//imageIndex is the reference to the image stored in the ImageList.

			//Store this reference with the widget..
			e.ImageSource.Tag = imageIndex;

			AddImageSourceToMenu(e, _selectImagesToProcessParentToolStripMenuItem);
			AddImageSourceToMenu(e, _selectImagesToProcessToolStripMenuItem);
			AddImageSourceToMenu(e, _selectImagesToolBarButton);
		}

		/// <summary>
		/// A fresh menu item is created for each call, because a `ToolStripItem` can belong to only
		/// one owner at a time. Each entry keeps the image source in its `Tag` for the shared click
		/// handler.
		/// </summary>
		private void AddImageSourceToMenu(IImageSourceLoadedEventArgs e, ToolStripMenuItem menuItem)
		{
			ToolStripMenuItem imageSourceMenuItem = new ToolStripMenuItem(e.ImageSource.Name + "...");
			imageSourceMenuItem.Image = _imageSourceImages.Images[(int)e.ImageSource.Tag];
			imageSourceMenuItem.Tag = e.ImageSource;
			imageSourceMenuItem.Click += new EventHandler(imageSourceMenuItem_Click);
			menuItem.DropDownItems.Add(imageSourceMenuItem);
		}

		/// <summary>
		/// This overload does the same as the menu overload, but adds the item to a split button's
		/// drop-down.
		/// </summary>
		private void AddImageSourceToMenu(IImageSourceLoadedEventArgs e, ToolStripSplitButton button)
		{
			ToolStripMenuItem imageSourceMenuItem = new ToolStripMenuItem(e.ImageSource.Name + "...");
			imageSourceMenuItem.Image = _imageSourceImages.Images[(int)e.ImageSource.Tag];
			imageSourceMenuItem.Tag = e.ImageSource;
			imageSourceMenuItem.Click += new EventHandler(imageSourceMenuItem_Click);
			button.DropDownItems.Add(imageSourceMenuItem);
		}

		private void _application_CurrentWorkFlowItemChanged(object sender, IWorkFlowItemChangedEventArgs e)
		{
			// The event arguments are passed unchanged to the shared handler.
			HandleCurrentWorkFlowItemChanged(e);
		}

		private void _application_CountingFilesStarted(object sender, EventArgs e)
		{
			// Counting start and finish only update the status bar text.
			SetStatusBarMessage(_gu.GetText("Counting Files..."));
		}

		private void _application_CountingFilesFinished(object sender, EventArgs e)
		{
			SetStatusBarMessage(_gu.GetText("Finished Counting Files"));
		}

		/// <summary>
		/// Raised when processing of a file starts
		/// </summary>
		private void _application_StartedProcessingImageFile(object sender, IImageFileEventArgs e)
		{
			HandleStartedProcessingImageFile(e);
		}

		/// <summary>
		/// Raised when a file has been processed successfully
		/// </summary>
		private void _application_FinishedProcessingImageFile(object sender, IImageFileEventArgs e)
		{
			HandleFinishedProcessingImageFile(e);
		}
		#endregion

		#endregion WorkFlow Methods
	}
}
