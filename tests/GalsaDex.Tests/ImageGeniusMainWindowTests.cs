/*
 * Drives the image program's main window the way its user does, in trial mode. Each test calls
 * Start, which builds and shows the window and answers the trial dialog, then clicks menu items
 * read from the window's private fields through reflection. Dialogs that a click opens are
 * answered inside Ui.WithModals by step functions; a step returns false for any form it does not
 * handle, so FileDialog, ImageFiles and the wizard and option steps each take only their own form.
 * The constructor and Dispose both delete the files in Kept, so every test starts from the
 * defaults. A test that starts the window twice sees what the first window wrote.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Crownwood.Magic.Docking;
using GalsaDex.Applications.ImageGenius;
using GalsaDex.Applications.ImageGenius.Interfaces;
using GalsaDex.Applications.ImageGenius.WinApp.Forms;
using GalsaDex.Framework.Controls.Forms;
using GalsaDex.Framework.Controls.UserControls;
using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using Xunit;
using MagicTabControl = Crownwood.Magic.Controls.TabControl;

namespace GalsaDex.Tests
{
    /// <summary>
    /// ImageGenius's main window in trial mode, driven through its menus as its user does. It keeps
    /// its settings, lists and docking layout beside the program, which under the test host is the
    /// host's folder; all of them are removed.
    /// </summary>
    public class ImageGeniusMainWindowTests : IDisposable
    {
        /// <summary>
        /// Files the window writes under Application.StartupPath. They are deleted before and after
        /// every test, so no layout, list or setting carries from one test into the next.
        /// </summary>
        static readonly string[] Kept = { "Settings.xml", "Docking.xml", "ProcessingPaths.xml", "FolderWatchers.xml", "Trial.xml" };
        /// <summary>
        /// Holds the window most recently started. A test that calls Start twice replaces it, and
        /// Dispose closes only this one.
        /// </summary>
        MainWindow _window;

        /// <summary>
        /// Cleaning in the constructor as well means the first start finds no settings files, even
        /// if some were already there.
        /// </summary>
        public ImageGeniusMainWindowTests() { Clean(); }

        public void Dispose()
        {
            // Closing can raise message boxes, so Close runs inside AnswerMessageBoxes and does
            // not wait on one. A window the test has already closed is disposed and is skipped.
            if (_window != null && !_window.IsDisposed) Ui.AnswerMessageBoxes(() => _window.Close());
            Clean();
        }

        static void Clean()
        {
            // File.Delete does nothing for a file that is not there, so this works before the
            // first start as well as after the last.
            foreach (string file in Kept) File.Delete(Path.Combine(Application.StartupPath, file));
        }

        /// <summary>Starts the window and goes on with the trial, as the trial dialog offers.</summary>
        void Start()
        {
            // The window is built, shown and pumped inside WithModals, so the trial dialog it
            // raises meets the step below.
            Ui.WithModals(() => { _window = new MainWindow(""); _window.Show(); Application.DoEvents(); }, form =>
            {
                // Any other modal form gets false and is left unclaimed here.
                if (!(form is TrialDialog)) return false;
                // Clicking _continue goes on with the trial, which the first test checks through
                // the title and App.RunningMode.
                Ui.Find<Button>(form, "_continue").PerformClick();
                return true;
            });
        }

        T Field<T>(string name)
        {
            // Reads a private instance field of MainWindow by name. A misspelt name makes GetField
            // return null, so the test fails with a NullReferenceException rather than an
            // assertion.
            return (T)typeof(MainWindow).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_window);
        }

        void Click(string item)
        {
            // PerformClick raises the item's Click event without opening any menu.
            Field<ToolStripItem>(item).PerformClick();
        }

        /// <summary>
        /// The window's private application object. Through it the tests read settings, running
        /// mode, the selected pipeline, processing state and folder watchers.
        /// </summary>
        IImageGeniusApplication App { get { return Field<IImageGeniusApplication>("_application"); } }

        static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            // Returns every descendant of parent, depth first: each child is followed by its own
            // descendants. The parent itself is not included.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>A step that answers the OS open or save dialog with the path.</summary>
        static Func<Form, bool> FileDialog(string path)
        {
            return form =>
            {
                // The dialog is matched by its runtime type name alone, since its type is not
                // referenced here.
                if (form.GetType().Name != "DialogForm") return false;
                // The file-name box is the one control whose type is exactly ComboBox, not a
                // subclass, and whose style is the editable DropDown. Single throws if the dialog
                // holds none or several.
                All(form).OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                // The ampersand mnemonic is stripped before comparing button texts, so "&Open"
                // matches Open. The first Open or Save button is clicked.
                All(form).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open" || b.Text.Replace("&", "") == "Save").PerformClick();
                return true;
            };
        }

        /// <summary>A step that picks the files in the framework's image file dialog.</summary>
        static Func<Form, bool> ImageFiles(params string[] paths)
        {
            return form =>
            {
                // The framework's own dialog is recognised by holding a control named _fileName
                // anywhere inside it.
                if (form.Controls.Find("_fileName", true).Length == 0) return false;
                // Each path is quoted and the quoted paths are joined by spaces; for example,
                // a.png and b.png give "a.png" "b.png".
                Ui.Find<TextBox>(form, "_fileName").Text = string.Join(" ", paths.Select(p => "\"" + p + "\""));
                Ui.Find<Button>(form, "_open").PerformClick();
                return true;
            };
        }

        static string[] Photos(int count)
        {
            // All photos go into one new folder as photo1.png to photoN.png. Each is a 40x20
            // drawing from ImagingProcessorTests.Draw, still holding the whole blue block.
            string folder = ImageGeniusCoreTests.NewFolder();
            return Enumerable.Range(1, count).Select(i =>
            {
                string path = Path.Combine(folder, "photo" + i + ".png");
                ImagingProcessorTests.Draw(40, 20).Save(path);
                return path;
            }).ToArray();
        }

        /// <summary>Opens the pipeline through File > Open and returns its tab.</summary>
        Crownwood.Magic.Controls.TabPage Open(string path)
        {
            // The file dialog is answered with path. The opened pipeline's tab becomes the
            // selected tab of _filler, which is what this returns.
            Ui.WithModals(() => Click("_openToolStripMenuItem"), FileDialog(path));
            return Field<MagicTabControl>("_filler").SelectedTab;
        }

        /// <summary>File > New > Create a basic pipeline with its pages as they are, but GIF chosen as the format.</summary>
        IPipeline NewBasicPipeline()
        {
            // The basic-pipeline entry is found by its text under File > New. Single throws if
            // that text is missing or repeated.
            var basic = ((ToolStripMenuItem)Field<ToolStripItem>("_newToolStripMenuItem")).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Create a basic pipeline");
            Ui.WithModals(() => basic.PerformClick(), form =>
            {
                // The wizard's pages are passed with Next, unchanged, until the Format Save
                // Settings page is showing.
                if (!(form is WizardContainer)) return false;
                while (((WizardContainer)form).CurrentPage.Title != "Format Save Settings") Ui.Find<Button>(form, "_next").PerformClick();
                // On that page the custom-format option is chosen, then the format whose first
                // extension is .gif; one more Next follows.
                Ui.Find<RadioButton>(form, "_customFormat").Checked = true;
                ComboBox formats = Ui.Find<ComboBox>(form, "_formats");
                formats.SelectedItem = formats.Items.Cast<SupportedFormat>().Single(f => f.Extensions[0] == ".gif");
                Ui.Find<Button>(form, "_next").PerformClick();
                return true;
            });
            // Once the wizard's modal has closed, its pipeline is read as the application's
            // selected pipeline.
            return App.SelectedPipeline;
        }

        [Fact]
        public void OpensWithItsPanelsAndStartPage_AndRunsAnOpenedPipelineOverTheImagesAdded()
        {
            Start();
            // Trial mode shows both in the window title and in the application's running mode.
            Assert.Contains("Trial", _window.Text);
            Assert.Equal(RunningMode.Trial, App.RunningMode);
            MagicTabControl tabs = Field<MagicTabControl>("_filler");
            // Before any pipeline is opened, the start page is the first tab.
            Assert.Equal("Start Here", tabs.TabPages[0].Title);
            // Each panel's field name is the assertion message, so a failure names the panel that
            // was hidden.
            foreach (string panel in new[] { "_operationsListContent", "_filePathPanelContent", "_messagesPanelContent", "_variablesPanelContent", "_settingsPanelContent", "_viewerContent" })
                Assert.True(Field<Content>(panel).Visible, panel);

            string output = ImageGeniusCoreTests.NewFolder();
            // The saved pipeline writes into output. Opening it adds one tab, titled To GIF,
            // beside the start page.
            string pipelinePath = ImageGeniusCoreTests.SavedPipeline(new ImageGeniusApplication(), output);
            var tab = Open(pipelinePath);
            Assert.Equal("To GIF", tab.Title);
            Assert.Equal(2, tabs.TabPages.Cast<object>().Count());

            // Images > Select Images To Process > Files...
            var source = ((ToolStripMenuItem)Field<ToolStripItem>("_selectImagesToProcessToolStripMenuItem")).DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "Files...");
            string[] photos = Photos(20);
            // The Files... entry under Images > Select Images To Process opens the framework's
            // image dialog, which is answered with all 20 photos at once.
            Ui.WithModals(() => source.PerformClick(), ImageFiles(photos));
            // Each selected file becomes one row in the list of images to process: 20 photos give
            // 20 rows.
            Assert.Equal(20, Field<ListView>("_filePathList").Items.Count);

            // The run is waited for by pumping the UI until the application no longer reports
            // ProcessingPipeline. Message boxes raised meanwhile are answered and collected in
            // said.
            var said = Ui.AnswerMessageBoxes(() => { Click("_startProcessingToolStripMenuItem"); Ui.PumpUntil(() => !App.ProcessingPipeline); Ui.PumpUntil(() => !App.ProcessingPipeline); });
            // The run raises exactly one message box.
            Assert.Single(said);
            // Each photo gives one file in output with its name kept and .gif as the extension;
            // photo7.png, for example, becomes photo7.gif. Both sides are sorted, so order is
            // ignored.
            Assert.Equal(photos.Select(p => Path.GetFileNameWithoutExtension(p) + ".gif").OrderBy(n => n), Directory.GetFiles(output).Select(Path.GetFileName).OrderBy(n => n));
            // The Messages panel keeps its rows in the order the run added them.
            var started = Field<ListView>("_messages").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).Where(t => t.StartsWith("Started processing image"));
            // Column 1 holds each row's text. Filtering on the start rows leaves one per photo,
            // numbered 1 to 20 out of 20.
            Assert.Equal(Enumerable.Range(1, 20).Select(i => "Started processing image " + i + " of 20..."), started);
        }
    

        [Fact]
        public void FlowChartItemsAreCopiedPastedAndCut_AndThePipelineIsSavedAndReopened()
        {
            Start();
            Open(ImageGeniusCoreTests.SavedPipeline(new ImageGeniusApplication(), ImageGeniusCoreTests.NewFolder()));
            IPipeline pipeline = App.SelectedPipeline;
            var chart = (Control)pipeline.FlowChart;
            // The second and third chart items are selected together.
            pipeline.FlowChart.Items[1].Selected = pipeline.FlowChart.Items[2].Selected = true;
            // The chart is made the active control so that the Edit menu's copy, cut and paste act
            // on it.
            _window.ActiveControl = chart;
            Click("_copyToolStripMenuItem");
            Click("_pasteToolStripMenuItem");
            // Pasting two copies takes the chart and its work flow from four items to six. Both
            // are counted to show that they stay in step.
            Assert.Equal((6, 6), (pipeline.FlowChart.Items.Count, pipeline.WorkFlow.Items.Count));
            // The pasted copies are selected; cut takes them out again, and paste brings them back.
            Click("_cutToolStripMenuItem");
            Assert.Equal((4, 4), (pipeline.FlowChart.Items.Count, pipeline.WorkFlow.Items.Count));
            // Paste after cut brings the two items back, so the clipboard still holds them.
            Click("_pasteToolStripMenuItem");
            Assert.Equal(6, pipeline.FlowChart.Items.Count);

            string saved = Path.Combine(ImageGeniusCoreTests.NewFolder(), "copied.igpf");
            Ui.WithModals(() => Click("_saveAsToolStripMenuItem"), FileDialog(saved));
            // Save As leaves the pipeline with no unsaved changes.
            Assert.False(pipeline.HasUnsavedChanges);
            Open(saved);
            // Reopening gives a new pipeline object, so the counts below come from the file, not
            // from the pipeline in memory.
            Assert.NotSame(pipeline, App.SelectedPipeline);
            Assert.Equal((6, 6), (App.SelectedPipeline.FlowChart.Items.Count, App.SelectedPipeline.WorkFlow.Items.Count));
        }

        [Fact]
        public void AStepTheWizardMadeIsDisabledFromTheChartsMenu_AndReopenedSo()
        {
            Start();
            IPipeline pipeline = NewBasicPipeline();
            IFlowChartItem open = pipeline.FlowChart.Items[1];
            // A right-button press five pixels inside the item's box is raised directly on the
            // chart, so the chart's context menu acts on that item.
            Ui.Raise((FlowChart)pipeline.FlowChart, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, open.Location.X + 5, open.Location.Y + 5, 0));
            // The strip is closed at once so it does not stay open for the rest of the test. The
            // Disable entry is then clicked through its field.
            Field<ContextMenuStrip>("_flowChartContextMenuStrip").Close();
            ToolStripItem disable = Field<ToolStripItem>("_disableFlowChartToolStripMenuItem");
            Assert.True(disable.Enabled);
            disable.PerformClick();
            // Disabling reaches the work flow item held in the chart item's Tag.
            Assert.True(((IWorkFlowItem)open.Tag).Disabled);

            string saved = Path.Combine(ImageGeniusCoreTests.NewFolder(), "disabled.igpf");
            Ui.WithModals(() => Click("_saveAsToolStripMenuItem"), FileDialog(saved));
            Open(saved);
            // After reopening, both the chart item and its work flow item are disabled, so the
            // flag was written to the file.
            Assert.Equal((true, true), (App.SelectedPipeline.FlowChart.Items[1].Disabled, ((IWorkFlowItem)App.SelectedPipeline.FlowChart.Items[1].Tag).Disabled));
        }

        [Fact]
        public void TheSaveStepsFormatIsChosenInTheSettingsPanel_AndSavedWithThePipeline()
        {
            Start();
            IPipeline pipeline = NewBasicPipeline();
            // The third item is the save step; the last line of this test reads its operation as
            // SaveImageSimple.
            IFlowChartItem save = pipeline.FlowChart.Items[2];
            // A box that says the format can't be set comes again each time it is answered, unless the panel is cleared.
            Assert.Empty(Ui.AnswerMessageBoxes(() => Ui.Click((FlowChart)pipeline.FlowChart, save.Location.X + 5, save.Location.Y + 5), () => Field<PropertyPanelContainer>("_settingsPanel").SelectedObject = null));
            // The format list is the combo box whose Tag is the panel item for the CustomFormat
            // property.
            ComboBox formats = All(Field<Control>("_settingsPanel")).OfType<ComboBox>().Single(c => c.Tag is PropertyPanelItem && ((PropertyPanelItem)c.Tag).PropertyDescriptor.Name == "CustomFormat");
            // The panel starts on the GIF format that the wizard chose.
            Assert.Equal(".gif", ((SupportedFormat)formats.SelectedItem).Extensions[0]);
            formats.SelectedItem = formats.Items.Cast<SupportedFormat>().Single(f => f.Extensions[0] == ".png");

            string saved = Path.Combine(ImageGeniusCoreTests.NewFolder(), "png.igpf");
            Ui.WithModals(() => Click("_saveAsToolStripMenuItem"), FileDialog(saved));
            Open(saved);
            // The reopened save operation holds the PNG format picked in the panel, so changing
            // the combo box changed the operation itself.
            Assert.Equal(".png", ((SaveImageSimple)((IWorkFlowItem)App.SelectedPipeline.FlowChart.Items[2].Tag).Operation).CustomFormat.Extensions[0]);
        }

        [Fact]
        public void TheWindowMenuHidesAndShowsAPanel_AndTheLayoutIsKeptForTheNextStart()
        {
            Start();
            Content messages = Field<Content>("_messagesPanelContent");
            // The Window menu's messages item toggles the panel: hidden, shown, then hidden again
            // before closing.
            Click("_messagesListToolStripMenuItem");
            Assert.False(messages.Visible);
            Click("_messagesListToolStripMenuItem");
            Assert.True(messages.Visible);
            Click("_messagesListToolStripMenuItem");
            // Closing writes the docking layout to Docking.xml beside the program.
            _window.Close();
            Assert.True(File.Exists(Path.Combine(Application.StartupPath, "Docking.xml")));

            // A second start reads that layout: the messages panel stays hidden, while an
            // untouched panel is still shown.
            Start();
            Assert.False(Field<Content>("_messagesPanelContent").Visible);
            Assert.True(Field<Content>("_variablesPanelContent").Visible);
        }
    

        [Fact]
        public void OptionsChangedInTheDialogAreKeptForTheNextStart()
        {
            Start();
            // By default, automatic update checks are on.
            Assert.True(App.Settings.AutomaticallyCheckForUpdates);
            // The General page asks to create a missing thumbnail cache folder; here it exists.
            Directory.CreateDirectory(App.Settings.ImagesToProcessThumbnailCacheFolderPath);
            var said = Ui.AnswerMessageBoxes(() => Ui.WithModals(() => Click("_optionsToolStripMenuItem"), form =>
            {
                if (!(form is ApplicationOptionsDialog)) return false;
                ListBox pages = Ui.Find<ListBox>(form, "_pages");
                // The page is chosen by its name in the list, and its controls show in _pageArea.
                pages.SelectedIndex = pages.Items.IndexOf("Auto Updates");
                // Exactly one check box is visible on that page, or Single throws. Clearing it and
                // clicking OK turns the setting off.
                All(Ui.Find<Panel>(form, "_pageArea")).OfType<CheckBox>().Single(c => c.Visible).Checked = false;
                Ui.Find<Button>(form, "_ok").PerformClick();
                return true;
            }));
            // No message box came up while the dialog was used.
            Assert.Empty(said);
            Assert.False(App.Settings.AutomaticallyCheckForUpdates);
            // Closing writes Settings.xml, which the next start reads back.
            Ui.AnswerMessageBoxes(() => _window.Close());

            Start();
            Assert.False(App.Settings.AutomaticallyCheckForUpdates);
        }

        [Fact]
        public void AFolderWatcherCreatedFromItsDialogProcessesAnImageDroppedIntoItsFolder()
        {
            Start();
            string watched = ImageGeniusCoreTests.NewFolder(), output = ImageGeniusCoreTests.NewFolder();
            string pipeline = ImageGeniusCoreTests.SavedPipeline(new ImageGeniusApplication(), output);
            Ui.WithModals(() => Click("_createANewFolderWatcherContextToolStripMenuItem"), form =>
            {
                if (!(form is FolderWatcherDialog)) return false;
                Ui.Find<TextBox>(form, "_folderPath").Text = watched;
                Ui.Find<TextBox>(form, "_pipelineFilePath").Text = pipeline;
                Ui.Find<TextBox>(form, "_formats").Text = "*.png";
                // The inactivity wait is set to zero and the poll to one second, which keeps the
                // test's waiting short.
                Ui.Find<NumericUpDown>(form, "_inactiveSeconds").Value = 0;
                Ui.Find<NumericUpDown>(form, "_pollingSeconds").Value = 1;
                Ui.Find<Button>(form, "_ok").PerformClick();
                return true;
            });
            IFolderWatcher watcher = App.FolderWatchers.Single();
            // The new watcher is running at once and shows as one row in the watcher list.
            Assert.Equal((FolderWatcherState.Running, 1), (watcher.State, Field<ListView>("_folderWatchers").Items.Count));

            // The watcher's first pass records the files already there.
            Ui.PumpUntil(() => false);
            // The copy lands after that first pass, so the watcher finds it as a new file.
            File.Copy(Photos(1)[0], Path.Combine(watched, "dropped.png"));
            // Pumps for up to 15 rounds until output holds a file, stopping early once one
            // appears.
            for (int i = 0; i < 15 && Directory.GetFiles(output).Length == 0; i++) Ui.PumpUntil(() => Directory.GetFiles(output).Length > 0);
            // The dropped PNG comes out as dropped.gif, in the pipeline's format.
            Assert.Equal(new[] { "dropped.gif" }, Directory.GetFiles(output).Select(Path.GetFileName));
        }
    }
}
