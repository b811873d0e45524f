/*
 * Drives the application's pipeline wizards through the wizard host, filling pages and pressing
 * its buttons, then runs the pipelines they produce. Wizard finds a wizard among those the
 * application loads. RunWizard shows the host modally while OnPage steps act on whichever page is
 * showing. Next presses the host's Next or Finish button and checks whether the page moved or a
 * validation message held it. Steps checks that the chart matches the workflow as one straight
 * chain, and Run executes a pipeline over one image through the application's asynchronous runner.
 * The upload test uses a local stub web server with a users file and reads the stored upload back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GalsaDex.Applications.ImageGenius;
using GalsaDex.Applications.ImageGenius.Interfaces;
using GalsaDex.Applications.ImageGenius.Wizards;
using GalsaDex.Framework.Controls.Forms;
using GalsaDex.Framework.Imaging.ImageProcessing;
using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Stubs;
using Xunit;

namespace GalsaDex.Tests
{
    /// <summary>
    /// ImageGenius's pipeline wizards, found by the application and run in the wizard host the way
    /// File > New runs them; the pipelines they give are run by the application.
    /// </summary>
    public class PipelineWizardTests
    {
        static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>The wizard of that type among those the application found, with the application set.</summary>
        static T Wizard<T>(ImageGeniusApplication app) where T : IPipelineWizard
        {
            // A fresh temp path is passed as the plugins folder, so only the wizards the
            // application itself provides are found.
            app.LoadPlugins(Path.Combine(NewFolder(), "Plugins"));
            // Single fails the test if the wizard type is found zero times or more than once.
            T wizard = app.PipelineWizards.OfType<T>().Single();
            // The wizard must hold the same application instance that found it, not a copy.
            Assert.Same(app, wizard.ImageGeniusApplication);
            return wizard;
        }

        /// <summary>A step that acts on the wizard host while it shows the page with that title.</summary>
        static Func<Form, bool> OnPage(string title, Action<WizardContainer> act)
        {
            return form =>
            {
                WizardContainer container = form as WizardContainer;
                // Returns false without acting when the form is not the wizard host or another
                // page is showing; returns true once it has acted.
                if (container == null || container.CurrentPage.Title != title) return false;
                act(container);
                return true;
            };
        }

        /// <summary>Presses Next (Finish on the last page); a failed check shows its message and keeps the page.</summary>
        static void Next(WizardContainer container, string message = null)
        {
            IWizardPage page = container.CurrentPage;
            Ui.Find<Button>(container, "_next").PerformClick();
            if (message == null)
                Assert.True(container.CurrentPage != page || container.DialogResult == DialogResult.OK);
            else
            {
                // A failed check shows its text in the host's message label and leaves the same
                // page object current.
                Assert.Equal(message, Ui.Find<Label>(container, "_message").Text);
                Assert.Same(page, container.CurrentPage);
            }
        }

        static IPipeline RunWizard(IPipelineWizard wizard, params Func<Form, bool>[] steps)
        {
            DialogResult result = DialogResult.None;
            using (var container = new WizardContainer(wizard, new Font(FontFamily.GenericSansSerif, 9)))
                Ui.WithModals(() => result = container.ShowDialog(), steps);
            Assert.Equal(DialogResult.OK, result);
            // The pipeline is read after the host is disposed, so it must outlive the host.
            return wizard.Pipeline;
        }

        /// <summary>Runs the pipeline over the image through the application; true when it ends without errors.</summary>
        static bool Run(ImageGeniusApplication app, IPipeline pipeline, string image)
        {
            IPipelineEventArgs finished = null;
            var done = new ManualResetEvent(false);
            // The handler is attached before RunPipeline, so a run that ends quickly is not
            // missed.
            app.FinishedProcessing += (sender, e) => { finished = e; done.Set(); };
            app.RunPipeline(pipeline, new List<object> { new ProcessingPath(image) });
            // Waits up to 30 seconds for the finish event; a timeout fails the test.
            Assert.True(done.WaitOne(30000));
            // Success needs exactly one image processed and zero errors.
            return finished.RunnerEventArgs.TotalImages == 1 && finished.RunnerEventArgs.TotalErrors == 0;
        }

        /// <summary>The steps the chart draws, top to bottom, each item linked to the next.</summary>
        static Type[] Steps(IPipeline pipeline)
        {
            // Each chart item's Tag holds its workflow item, read in the chart's item order.
            var items = Enumerable.Range(0, pipeline.FlowChart.Items.Count).Select(i => (IWorkFlowItem)pipeline.FlowChart.Items[i].Tag).ToList();
            Assert.Same(items[0], pipeline.WorkFlow.FirstItem);
            for (int i = 1; i < items.Count; i++)
                Assert.True(pipeline.WorkFlow.IsLinked(items[i - 1], items[i]));
            // A chain of n items needs n - 1 lines, so an extra or missing line fails here.
            Assert.Equal(items.Count - 1, pipeline.FlowChart.Lines.Count);
            return items.Select(i => i.Operation.GetType()).ToArray();
        }

        [Fact]
        public void TheBasicWizardGivesAPipelineThatSavesAsSet_AndItsChecksKeepThePage()
        {
            var app = new ImageGeniusApplication();
            var wizard = Wizard<CreateBasicPipelineWizard>(app);
            string output = NewFolder();
            IPipeline pipeline = RunWizard(wizard,
                OnPage("Pipeline Details", c =>
                {
                    Ui.Find<TextBox>(c, "_name").Text = "";
                    // An empty name is rejected with this message, and the page stays.
                    Next(c, "The pipeline name field must be completed before you can continue.");
                    Ui.Find<TextBox>(c, "_name").Text = "Numbered GIFs";
                    Ui.Find<TextBox>(c, "_description").Text = "Saves each photo as a numbered GIF";
                    Next(c);
                }),
                OnPage("Folder Save Settings", c =>
                {
                    Ui.Find<RadioButton>(c, "_customFolder").Checked = true;
                    Ui.Find<TextBox>(c, "_customFolderPath").Text = output;
                    Next(c);
                }),
                OnPage("File Save Settings", c =>
                {
                    Ui.Find<CheckBox>(c, "_includeOriginalFilename").Checked = false;
                    // With the original name off and no number, every output name would be the
                    // same, so the page blocks.
                    Next(c, "These save settings mean that all output file names will be the same. You need to include either/both the original file name or a number.");
                    Ui.Find<TextBox>(c, "_prefix").Text = "holiday_";
                    Ui.Find<CheckBox>(c, "_includeNumber").Checked = true;
                    Ui.Find<NumericUpDown>(c, "_startingNumber").Value = 7;
                    // Start 7 padded to 3 digits with the prefix and an empty suffix gives
                    // holiday_007.gif for the first image.
                    Ui.Find<NumericUpDown>(c, "_padding").Value = 3;
                    Ui.Find<TextBox>(c, "_suffix").Text = "";
                    Next(c);
                }),
                OnPage("Format Save Settings", c =>
                {
                    Ui.Find<RadioButton>(c, "_customFormat").Checked = true;
                    ComboBox formats = Ui.Find<ComboBox>(c, "_formats");
                    // The GIF format is picked by its first extension.
                    formats.SelectedItem = formats.Items.Cast<SupportedFormat>().Single(f => f.Extensions[0] == ".gif");
                    Next(c);
                }));

            Assert.Equal(("Numbered GIFs", "Saves each photo as a numbered GIF"), (pipeline.Name, pipeline.Description));
            // The basic wizard builds four steps in order: start, open the current image, save,
            // end.
            Assert.Equal(new[] { typeof(StartOperation), typeof(OpenCurrentImage), typeof(SaveImageSimple), typeof(EndOperation) }, Steps(pipeline));

            string image = Path.Combine(NewFolder(), "beach.png");
            ImagingProcessorTests.Draw(300, 200).Save(image);
            Assert.True(Run(app, pipeline, image));
            Assert.Equal(new[] { "holiday_007.gif" }, Directory.GetFiles(output).Select(Path.GetFileName).ToArray());
            using (var saved = new Bitmap(Path.Combine(output, "holiday_007.gif")))
                Assert.Equal((System.Drawing.Imaging.ImageFormat.Gif.Guid, new Size(300, 200)), (saved.RawFormat.Guid, saved.Size));
        }

        [Fact]
        public void TheFirst4FotosWizardGivesAPipelineThatUploadsToTheAlbum_GoesBackKeepingThePages_AndCancelledGivesNone()
        {
            var app = new ImageGeniusApplication();
            var wizard = Wizard<CreateFirst4FotosPipelineWizard>(app);
            Func<WizardContainer, (string, bool, string)> host = c =>
                (Ui.Find<Label>(c, "_instructions").Text, Ui.Find<Button>(c, "_back").Enabled, Ui.Find<Button>(c, "_next").Text);
            IPipeline pipeline = RunWizard(wizard,
                OnPage("Pipeline Details", c =>
                {
                    // On the first page Back is disabled and the button reads "Next >".
                    Assert.Equal((c.CurrentPage.Instructions, false, "Next >"), host(c));
                    Ui.Find<TextBox>(c, "_name").Text = "Prints";
                    Next(c);
                }),
                OnPage("First4Fotos Details", c =>
                {
                    // On the last page Back is enabled and the button reads "Finish".
                    Assert.Equal((c.CurrentPage.Instructions, true, "Finish"), host(c));
                    Ui.Find<TextBox>(c, "_userName").Text = "ann";
                    Ui.Find<TextBox>(c, "_albumName").Text = "Holiday";
                    Next(c, "You must enter your First4Fotos password before you can continue.");
                    Ui.Find<TextBox>(c, "_password").Text = "secret";
                    Ui.Find<Button>(c, "_back").PerformClick();
                    // Going back keeps the name typed earlier.
                    Assert.Equal(("Pipeline Details", "Prints"), (c.CurrentPage.Title, Ui.Find<TextBox>(c, "_name").Text));
                    // Next returns to the details page; the third step then presses Finish with
                    // the password kept from before going back.
                    Next(c);
                }),
                OnPage("First4Fotos Details", c => Next(c)));

            Assert.Equal("Prints", pipeline.Name);
            Assert.Equal(new[] { typeof(StartOperation), typeof(OpenCurrentImage), typeof(UploadToFirst4Fotos), typeof(EndOperation) }, Steps(pipeline));

            string data = NewFolder();
            // The stub server's data folder holds a users file naming the user and password the
            // wizard was given.
            File.WriteAllText(Path.Combine(data, "users.xml"), "<users><user name=\"ann\" password=\"secret\"/></users>");
            string image = Path.Combine(NewFolder(), "beach.png");
            ImagingProcessorTests.Draw(300, 200).Save(image);
            var server = new WebServer(8099, data);
            server.Start();
            try
            {
                Assert.True(Run(app, pipeline, image));
            }
            finally { server.Stop(); }
            // The upload is stored under the user and album names, saved as JPEG with the original
            // 300×200 size.
            using (var uploaded = new Bitmap(Path.Combine(data, "uploads", "first4fotos", "ann", "Holiday", "beach.jpg")))
                Assert.Equal((System.Drawing.Imaging.ImageFormat.Jpeg.Guid, new Size(300, 200)), (uploaded.RawFormat.Guid, uploaded.Size));

            // File > New with the same wizard again shows its pages as they were left, not disposed with the last host; Cancel gives no pipeline.
            DialogResult again = DialogResult.None;
            using (var container = new WizardContainer(wizard, new Font(FontFamily.GenericSansSerif, 9)))
                Ui.WithModals(() => again = container.ShowDialog(), OnPage("Pipeline Details", c => Next(c)), OnPage("First4Fotos Details", c =>
                {
                    Assert.Equal("ann", Ui.Find<TextBox>(c, "_userName").Text);
                    Ui.Find<Button>(c, "_cancel").PerformClick();
                }));
            // After Cancel, the wizard's Pipeline is null even though the last run produced one.
            Assert.Equal((DialogResult.Cancel, null), (again, wizard.Pipeline));
        }
    }
}
