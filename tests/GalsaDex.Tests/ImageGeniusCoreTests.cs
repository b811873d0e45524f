/*
 * Drives ImageGeniusApplication directly, without its main window, to check pipeline files, the
 * list of paths to process, folder watchers, the trial period, and state saved between sessions.
 * SavedPipeline is the shared helper: it builds a four-step pipeline whose flow chart items carry
 * their workflow items in Tag, saves it in a new temp folder, and returns the file path for tests
 * to load back. Pipeline runs and watchers report completion through events, so tests wait on a
 * ManualResetEvent with a 30-second limit. Files go into fresh GUID-named folders, except the
 * trial record, which lives beside the executable and is deleted before and after its test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using GalsaDex.Applications.ImageGenius;
using GalsaDex.Applications.ImageGenius.Interfaces;
using GalsaDex.Framework.Controls.UserControls;
using GalsaDex.Framework.Imaging.ImageProcessing;
using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement;
using Xunit;

namespace GalsaDex.Tests
{
    public class ImageGeniusCoreTests
    {
        /// <summary>
        /// Internal so other test classes in the assembly can use it; each call makes a new empty
        /// folder.
        /// </summary>
        internal static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>Start → OpenCurrentImage → save as GIF into the output folder → End, drawn as a column of chart items, saved as .igpf.</summary>
        internal static string SavedPipeline(ImageGeniusApplication app, string output)
        {
            // The name and description given here are what FastReadNameAndDescriptionFromPipeline
            // must read back later.
            var pipeline = new Pipeline("To GIF", "Saves each image as a GIF", new FlowChart(), new ImageProcessingWorkFlow(app.VariableStore));
            // The save step writes GIFs into output rather than beside each source, which is why
            // tests list that folder.
            var steps = new IOperation[] { new StartOperation(), new OpenCurrentImage(), new SaveImageSimple { OriginalFolder = false, CustomFolderPath = output, OriginalFormat = false, CustomFormat = new SupportedFormats().GetSupportedFormat(".gif") }, new EndOperation() };
            IFlowChartItem previous = null;
            for (int i = 0; i < steps.Length; i++)
            {
                var workFlowItem = new WorkFlowItem(steps[i]);
                pipeline.WorkFlow.Add(workFlowItem);
                // Items stack in one column 60 pixels apart: step i sits at (20, 10 + 60·i), so
                // OpenCurrentImage, with i = 1, is at (20, 70). The first and last steps are drawn
                // as terminators. Tag ties each chart item to its workflow item, and the linking
                // below reads it back from the previous item.
                var chartItem = new FlowChartItem(steps[i].Name, new Point(20, 10 + 60 * i), 120, 40, i == 0 || i == steps.Length - 1 ? FlowChartItemType.Terminator : FlowChartItemType.Operation) { Tag = workFlowItem };
                pipeline.FlowChart.Items.Add(chartItem);
                // The first step becomes both the workflow's entry and the chart's start item.
                // Each later step is linked from the one before it, in the workflow and in the
                // chart, giving three links for four steps.
                if (previous == null)
                {
                    pipeline.WorkFlow.FirstItem = workFlowItem;
                    chartItem.StartItem = true;
                }
                else
                {
                    pipeline.WorkFlow.Link((IWorkFlowItem)previous.Tag, workFlowItem);
                    pipeline.FlowChart.Lines.Add(new FlowChartLine("", previous, chartItem, pipeline.FlowChart) { FromItemLocked = true });
                }
                previous = chartItem;
            }
            string path = Path.Combine(NewFolder(), "to gif.igpf");
            // Saving must clear the unsaved-changes flag; the file name contains a space, so
            // loading also handles such paths.
            app.SavePipeline(pipeline, path);
            Assert.False(pipeline.HasUnsavedChanges);
            return path;
        }

        [Fact]
        public void APipelineSavedAndLoadedBackRunsOverTheImagesToProcess()
        {
            var app = new ImageGeniusApplication();
            string output = NewFolder(), images = NewFolder();
            string path = SavedPipeline(app, output);
            ImagingProcessorTests.Draw().Save(Path.Combine(images, "a.png"));
            // The second image is a JPEG of another size, so the run converts from two source
            // formats.
            ImagingProcessorTests.Draw(40, 80).Save(Path.Combine(images, "b.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);

            app.FastReadNameAndDescriptionFromPipeline(path, out string name, out string description);
            Assert.Equal(("To GIF", "Saves each image as a GIF"), (name, description));
            // Loading sets FilePath and puts the path first in the recent file list.
            IPipeline pipeline = app.LoadPipeline(path);
            Assert.Equal(path, pipeline.FilePath);
            Assert.Equal(path, app.Settings.RecentFileList[0]);
            // Four items and three lines survive the round trip, and item 1 keeps its position and
            // Operation type.
            Assert.Equal(4, pipeline.FlowChart.Items.Count);
            Assert.Equal(3, pipeline.FlowChart.Lines.Count);
            IFlowChartItem open = pipeline.FlowChart.Items[1];
            Assert.Equal((new Point(20, 70), FlowChartItemType.Operation), (open.Location, open.ItemType));
            Assert.True(pipeline.FlowChart.Items[0].StartItem);
            // The Tag link survives loading: the chart item is found from its workflow item, and
            // the workflow item is found by its Uid.
            Assert.Same(open, app.FindFlowChartItemFromWorkFlowItem(pipeline, (IWorkFlowItem)open.Tag));
            Assert.Same(open.Tag, pipeline.WorkFlow.Items.FindByUid(((IWorkFlowItem)open.Tag).Uid));
            Assert.IsType<OpenCurrentImage>(((IWorkFlowItem)open.Tag).Operation);

            app.AddImagePathToProcess(images, false);
            IPipelineEventArgs finished = null;
            var done = new ManualResetEvent(false);
            // The args are stored before the event is set, so the test thread sees them once
            // WaitOne returns.
            app.FinishedProcessing += (sender, e) => { finished = e; done.Set(); };
            app.RunPipeline(pipeline);
            // WaitOne returns false after 30 seconds, which fails the test instead of letting it
            // hang.
            Assert.True(done.WaitOne(30000));
            Assert.Same(pipeline, finished.Pipeline);
            // Two images are processed with no errors, and each produces a GIF named after its
            // source.
            Assert.Equal((2, 0), (finished.RunnerEventArgs.TotalImages, finished.RunnerEventArgs.TotalErrors));
            Assert.Equal(new[] { "a.gif", "b.gif" }, Directory.GetFiles(output).Select(Path.GetFileName).OrderBy(f => f).ToArray());

            // A file that is not a pipeline gives null.
            File.WriteAllText(Path.Combine(images, "broken.igpf"), "<Pipeline>");
            // The broken file is written after the run, so it was never among the images
            // processed. Loading it must return null rather than throw.
            Assert.Null(app.LoadPipeline(Path.Combine(images, "broken.igpf")));
        }

        [Fact]
        public void CopiedItemsArePastedAsNewLinkedSteps()
        {
            var app = new ImageGeniusApplication();
            IPipeline pipeline = app.LoadPipeline(SavedPipeline(app, NewFolder()));
            // Selects the two middle steps, which are linked to each other and to the unselected
            // Start and End.
            IFlowChartItem open = pipeline.FlowChart.Items[1], save = pipeline.FlowChart.Items[2];
            open.Selected = save.Selected = true;
            string fragment = pipeline.SerializeSelectedItems();
            pipeline.AddPipelineFragment(fragment);

            // Two chart items and two workflow items are added (4 + 2 = 6 each), but only one line
            // (3 + 1 = 4): the link between the two copied steps. Their links to Start and End are
            // not copied.
            Assert.Equal((6, 4, 6), (pipeline.FlowChart.Items.Count, pipeline.FlowChart.Lines.Count, pipeline.WorkFlow.Items.Count));
            IFlowChartItem openCopy = pipeline.FlowChart.Items[4], saveCopy = pipeline.FlowChart.Items[5];
            // The pasted copies replace the selection and sit 10 pixels right of and below their
            // originals.
            Assert.Equal(new[] { openCopy, saveCopy }, pipeline.FlowChart.SelectedItems);
            Assert.Equal(new Point(open.Location.X + 10, open.Location.Y + 10), openCopy.Location);
            var openStep = (IWorkFlowItem)openCopy.Tag;
            Assert.IsType<OpenCurrentImage>(openStep.Operation);
            // The copy gets a new Uid but keeps its operation type and its link to the other copy.
            Assert.NotEqual(((IWorkFlowItem)open.Tag).Uid, openStep.Uid);
            Assert.True(pipeline.WorkFlow.IsLinked(openStep, (IWorkFlowItem)saveCopy.Tag));
            Assert.True(pipeline.HasUnsavedChanges);
        }

        [Fact]
        public void ImagePathsToProcessAreImportedAndExported()
        {
            var app = new ImageGeniusApplication();
            string folder = NewFolder();
            string list = Path.Combine(folder, "paths.txt");
            // The blank line is skipped, leaving two paths.
            File.WriteAllLines(list, new[] { folder, "", Path.Combine(folder, "a.png") });
            app.ImportImagePathsToProcess(list);
            Assert.Equal(new[] { folder, Path.Combine(folder, "a.png") }, app.ObjectsToProcess.Cast<IProcessingPath>().Select(p => p.Path).ToArray());
            // The folder read from the imported list comes in as recursive.
            Assert.True(((IProcessingPath)app.ObjectsToProcess[0]).Recursive);

            // Moving the second entry up swaps the two, and the export writes one path per line in
            // the new order.
            app.MoveObjectsToProcess(new[] { app.ObjectsToProcess[1] }, MoveDirection.Up);
            string exported = Path.Combine(folder, "exported.txt");
            app.ExportImagePathsToProcess(exported);
            Assert.Equal(new[] { Path.Combine(folder, "a.png"), folder }, File.ReadAllLines(exported));
        }

        [Fact]
        public void ATurnedOnFolderWatcherProcessesAnImageCopiedIntoItsFolder()
        {
            var app = new ImageGeniusApplication();
            string output = NewFolder(), watched = NewFolder();
            // Only *.png files are matched, and the folder is polled every second.
            var watcher = new FolderWatcher(app) { Name = "Watcher", FolderPath = watched, PipelineFilePath = SavedPipeline(app, output), FormatFliter = "*.png", PollingIntervalSeconds = 1 };
            var done = new ManualResetEvent(false);
            watcher.FinishedProcessing += (sender, e) => done.Set();
            try
            {
                watcher.TurnOn();
                Assert.Equal(FolderWatcherState.Running, watcher.State);
                Thread.Sleep(2500); // the monitor's first pass records the files already there
                // The image is drawn in another folder and then copied in, so it appears in the
                // watched folder complete rather than while it is being written.
                string image = Path.Combine(NewFolder(), "new.png");
                ImagingProcessorTests.Draw().Save(image);
                File.Copy(image, Path.Combine(watched, "new.png"));
                Assert.True(done.WaitOne(30000));
                // Afterwards the watcher is back to waiting with one image processed, and its
                // pipeline wrote new.gif to the output folder.
                Assert.Equal((FolderWatcherStatus.Waiting, 1), (watcher.Status, watcher.ImagesProcessed));
                Assert.Equal(new[] { "new.gif" }, Directory.GetFiles(output).Select(Path.GetFileName).ToArray());
            }
            finally
            {
                // Dispose runs even when an assertion fails, and it must leave the watcher
                // Disabled.
                watcher.Dispose();
            }
            Assert.Equal(FolderWatcherState.Disabled, watcher.State);

            // A folder that does not exist can't be watched.
            watcher.FolderPath = Path.Combine(watched, "missing");
            // The watcher can still be set up after Dispose; turning it on with a missing folder
            // throws and leaves it Disabled.
            Assert.Throws<DirectoryNotFoundException>(() => watcher.TurnOn());
            Assert.Equal(FolderWatcherState.Disabled, watcher.State);
        }

        [Fact]
        public void TheTrialCountsDaysFromTheFirstRunAndExpiresAfterItsPeriod()
        {
            // The trial record sits beside the executable, where every application instance reads
            // it; deleting it first makes this the first run.
            string record = Path.Combine(Application.StartupPath, "Trial.xml");
            File.Delete(record);
            try
            {
                var app = new ImageGeniusApplication();
                // No licence file, and a forged one, load no licence.
                Assert.False(app.LoadLicenceFile(Path.Combine(Application.StartupPath, "Licence.pdlf")));
                string forged = Path.GetTempFileName();
                // The file is well formed but carries a made-up signature, so it must fail
                // verification.
                File.WriteAllText(forged, "<Licence><LicencedTo>A</LicencedTo><Email>a@b</Email><RegistrationCode>R</RegistrationCode><EditionCode>IGP</EditionCode><Quantity>1</Quantity><SignedSecurityKey>AAAA</SignedSecurityKey></Licence>");
                Assert.False(app.LoadLicenceFile(forged));
                Assert.Null(app.LicenceInformation);

                // The first check creates the record, which is loaded just below, and counts 0
                // days, leaving the whole 30-day period.
                Assert.Equal(0, app.CheckTrialStatus());
                Assert.Equal((RunningMode.Trial, 30), (app.RunningMode, app.TrialPeriodDays - app.TotalInstalledDays));

                var document = new XmlDocument();
                document.Load(record);
                // Backdates FirstRun by 12 days; Unspecified writes the date with no time-zone
                // offset.
                document.DocumentElement.SetAttribute("FirstRun", XmlConvert.ToString(DateTime.Today.AddDays(-12), XmlDateTimeSerializationMode.Unspecified));
                document.Save(record);
                // The same app rereads the record and counts 12 days, still within the trial.
                Assert.Equal(12, app.CheckTrialStatus());
                Assert.Equal(RunningMode.Trial, app.RunningMode);

                document.DocumentElement.SetAttribute("FirstRun", XmlConvert.ToString(DateTime.Today.AddDays(-31), XmlDateTimeSerializationMode.Unspecified));
                document.Save(record);
                // 31 days is past the 30-day period, so a fresh application reports
                // LicenceExpired.
                Assert.Equal(31, new ImageGeniusApplication().CheckTrialStatus());
                app = new ImageGeniusApplication();
                app.CheckTrialStatus();
                Assert.Equal(RunningMode.LicenceExpired, app.RunningMode);
            }
            finally
            {
                // Removes the record so later tests start without one.
                File.Delete(record);
            }
        }

        [Fact]
        public void SettingsImagesAndFolderWatchersAreSavedOnCloseDownAndLoadedOnStartup()
        {
            string folder = NewFolder();
            string settings = Path.Combine(folder, "Settings.xml"), paths = Path.Combine(folder, "ProcessingPaths.xml"), watchers = Path.Combine(folder, "FolderWatchers.xml");
            var app = new ImageGeniusApplication();
            // None of the three files exists yet, so startup runs on defaults; it also fills the
            // list of operations.
            app.Startup(settings, paths, watchers);
            Assert.Contains(app.Operations, o => o is SaveImageSimple);
            app.Settings.InterfaceCultureCode = "en-GB";
            app.Settings.InterfaceFont = new Font("Tahoma", 10f);
            app.Settings.PipelinesGridSize = new Size(16, 8);
            app.Settings.ShowImagesToProcessThumbnail = false;
            app.Settings.FolderWatcherMinimumDiskSpaceMB = 5;
            int recentChanges = 0;
            // One change notification is expected per addition.
            app.Settings.RecentFileListChanged += (sender, e) => recentChanges++;
            app.Settings.AddToRecentFileList("/a.igpf");
            app.Settings.AddToRecentFileList("/b.igpf");
            // Added as recursive, a flag that must survive the round trip.
            app.AddImagePathToProcess(folder, true);
            // Never turned on, so it must be saved and loaded as Disabled.
            app.FolderWatchers.Add(new FolderWatcher(app) { Name = "Off", FolderPath = folder, PipelineFilePath = "/p.igpf", InactiveSecondsBeforeProcessingStarts = 3, FormatFliter = "*.jpg", AnyFile = true });
            app.CloseDown(settings, paths, watchers);
            Assert.Equal(2, recentChanges);

            var loaded = new ImageGeniusApplication();
            bool watchersLoaded = false;
            // Subscribed before Startup, because the flag must already be set when Startup
            // returns.
            loaded.FinishedLoadingFolderWatchersList += (sender, e) => watchersLoaded = true;
            loaded.Startup(settings, paths, watchers);
            // Each changed setting must read back, the font checked by its size.
            Assert.Equal(("en-GB", 10f, new Size(16, 8), false, 5), (loaded.Settings.InterfaceCultureCode, loaded.Settings.InterfaceFont.Size, loaded.Settings.PipelinesGridSize, loaded.Settings.ShowImagesToProcessThumbnail, loaded.Settings.FolderWatcherMinimumDiskSpaceMB));
            // The most recent addition comes first.
            Assert.Equal(new[] { "/b.igpf", "/a.igpf" }, loaded.Settings.RecentFileList);
            var path = (IProcessingPath)Assert.Single(loaded.ObjectsToProcess);
            Assert.Equal((folder, true), (path.Path, path.Recursive));
            Assert.True(watchersLoaded);
            var watcher = Assert.Single(loaded.FolderWatchers);
            Assert.Equal(("Off", folder, "/p.igpf", 3, "*.jpg", true, FolderWatcherState.Disabled), (watcher.Name, watcher.FolderPath, watcher.PipelineFilePath, watcher.InactiveSecondsBeforeProcessingStarts, watcher.FormatFliter, watcher.AnyFile, watcher.State));
        }
    }
}
