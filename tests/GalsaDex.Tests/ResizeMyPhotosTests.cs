/*
 * Drives the resize program's main window through its whole workflow by reflection on its private
 * page fields, as a user would. The constructor and Dispose clear the folders and settings file
 * the program keeps beside itself, and the constructor copies the help pages in, so each test
 * starts alone. Start must run first, because it creates the window that Page, Shown and the other
 * helpers read. ChooseSettings walks the pages up to confirmation with fixed choices, and each
 * test then starts, stops, previews or breaks a run. Photos and Sizes write the input JPEGs and
 * read back the result dimensions.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalsaDex.Applications.ResizeMyPhotos.Controls;
using GalsaDex.Applications.ResizeMyPhotos.Forms;
using GalsaDex.Framework.Controls.Forms;
using GalsaDex.Framework.Controls.UserControls;
using GalsaDex.Framework.Controls.UserControls.AccordionPages;
using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Stubs;
using Xunit;

namespace GalsaDex.Tests
{
    /// <summary>
    /// The resize program's main window, driven step by step as its user does. It keeps its
    /// settings, saved workflows and previews beside the program, which under the test host is
    /// the host's folder; the help pages are put there for the tests and all of it is removed.
    /// </summary>
    public class ResizeMyPhotosTests : IDisposable
    {
        /// <summary>
        /// Created by Start and closed in Dispose; every helper that reads a page dereferences it,
        /// so Start must come first.
        /// </summary>
        MainWindow _window;

        public ResizeMyPhotosTests()
        {
            // Clears leftovers from an earlier run before the help folder is made, so the copies
            // below never meet an existing file.
            Clean();
            Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Help"));
            // Copies each help page from a Help folder next to the test assembly into the
            // program's Help folder, where the help dialog is expected to read it.
            foreach (string page in Directory.GetFiles(Path.Combine(Path.GetDirectoryName(typeof(ResizeMyPhotosTests).Assembly.Location), "Help")))
                File.Copy(page, Path.Combine(Application.StartupPath, "Help", Path.GetFileName(page)));
        }

        /// <summary>
        /// Close disposes a form shown without ShowDialog, so the IsDisposed check skips a window
        /// that a test has already closed.
        /// </summary>
        public void Dispose()
        {
            if (_window != null && !_window.IsDisposed) _window.Close();
            Clean();
        }

        /// <summary>
        /// Deletes the program's working folders recursively, if they exist, and its settings file;
        /// File.Delete does not throw for a missing file.
        /// </summary>
        static void Clean()
        {
            foreach (string folder in new[] { "WorkFlows", "Temp", "Help" })
                if (Directory.Exists(Path.Combine(Application.StartupPath, folder)))
                    Directory.Delete(Path.Combine(Application.StartupPath, folder), true);
            File.Delete(Path.Combine(Application.StartupPath, "Settings.xml"));
        }

        /// <summary>Starts the window and goes on with the trial, as the trial dialog offers.</summary>
        void Start()
        {
            // WithModals asserts that its one step ran, so the test fails here if the trial dialog
            // never appears, and it closes that dialog by pressing its _continue button.
            Ui.WithModals(() => { _window = new MainWindow(); _window.Show(); Application.DoEvents(); }, form =>
            {
                if (!(form is TrialDialog)) return false;
                Ui.Find<Button>(form, "_continue").PerformClick();
                return true;
            });
        }

        /// <summary>
        /// Reads a private instance field of the window by name; a wrong name makes GetField return
        /// null and the call throw.
        /// </summary>
        T Page<T>(string field)
        {
            return (T)typeof(MainWindow).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_window);
        }

        /// <summary>
        /// The accordion page the window is showing now, which the tests compare by reference with
        /// the expected page.
        /// </summary>
        AccordionPage Shown { get { return Page<Accordion>("_accordion").SelectedPage; } }

        /// <summary>
        /// Calls the protected OnDragDrop directly with a file-drop payload of the given paths, so
        /// no real drag-and-drop or cursor position is needed.
        /// </summary>
        static void Drop(Control target, params string[] paths)
        {
            var data = new DataObject(DataFormats.FileDrop, paths);
            Ui.Raise(target, "OnDragDrop", new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        /// <summary>
        /// Writes count JPEGs into a fresh temp folder, each width wide and half as high; the
        /// default 80 gives 80x40, and Photos(1, 120) gives 120x60.
        /// </summary>
        static string[] Photos(int count, int width = 80)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            return Enumerable.Range(1, count).Select(i =>
            {
                string path = Path.Combine(folder, "photo" + i + ".jpg");
                // Every call makes a new folder, so two calls never share files, and the folder of
                // one call can stand for exactly those photos.
                ImagingProcessorTests.Draw(width, width / 2).Save(path, System.Drawing.Imaging.ImageFormat.Jpeg);
                return path;
            }).ToArray();
        }

        /// <summary>
        /// Goes from the welcome page to the confirmation page: the photos or folders, a custom output
        /// folder, numbered names "img", PNG, and a resize to 40 x 20.
        /// </summary>
        void ChooseSettings(string[] photos, string output)
        {
            // Each step presses the page's own button, so the window's handlers move to the next
            // page as they would for a user.
            Ui.Find<Button>(Page<Control>("_welcomePage"), "_start").PerformClick();
            var photosPage = Page<SelectImagesPage>("_selectPhotosPage");
            Drop(Ui.Find<Control>(photosPage, "_imageListView"), photos);
            Ui.Find<Button>(photosPage, "_next").PerformClick();

            var folderPage = Page<SelectFolderPathPage>("_selectFolderPathPage");
            // The custom-folder radio button is pressed before the path is typed, so the text box
            // holds the folder the run writes to.
            Ui.Find<RadioButton>(folderPage, "_customFolder").PerformClick();
            Ui.Find<TextBox>(folderPage, "_customFolderPath").Text = output;
            Ui.Find<Button>(folderPage, "_continue").PerformClick();

            var namePage = Page<SelectFileNamePage>("_selectFileNamePage");
            Ui.Find<RadioButton>(namePage, "_renameImagesWithNumber").PerformClick();
            Ui.Find<TextBox>(namePage, "_simpleFileName").Text = "img";
            Ui.Find<Button>(namePage, "_basicNext").PerformClick();

            var formatPage = Page<SelectImageFormatPage>("_selectImageFormatPage");
            ComboBox formats = Ui.Find<ComboBox>(formatPage, "_formats");
            // Selects the combo item equal to the PNG entry of a fresh SupportedFormats; First
            // throws if the list has no such item.
            formats.SelectedItem = formats.Items.Cast<SupportedFormat>().First(f => f.Equals(new SupportedFormats().GetSupportedFormat(".png")));
            Ui.Find<Button>(formatPage, "_next").PerformClick();

            var operationsPage = Page<SelectOperationsPage>("_selectOperationsPage");
            // The resize settings control is matched by its type name among the settings
            // container's children, then set to a custom 40 x 20 size.
            Control resize = Ui.Find<Control>(operationsPage, "_settingsContainer").Controls.Cast<Control>().First(c => c.GetType().Name == "ResizeOperationSettings");
            Ui.Find<RadioButton>(resize, "_useCustomSize").PerformClick();
            Ui.Find<NumericUpDown>(resize, "_width").Value = 40;
            Ui.Find<NumericUpDown>(resize, "_height").Value = 20;
            Ui.Find<Button>(operationsPage, "_next").PerformClick();
            // Fails at once if any page above refused to move on, instead of later in the test.
            Assert.Same(Page<AccordionPage>("_confirmationPreviewPage"), Shown);
        }

        bool Finished()
        {
            // Each PumpUntil waits at most two seconds, so the run gets up to four seconds in
            // total to reach the finished page.
            return Ui.PumpUntil(() => Shown == Page<AccordionPage>("_finishedPage")) || Ui.PumpUntil(() => Shown == Page<AccordionPage>("_finishedPage"));
        }

        static string[] Sizes(string folder)
        {
            // Lists each file, sorted by path, as "name WxH"; each image is disposed right away,
            // because Image.FromFile holds the file open until then.
            return Directory.GetFiles(folder).OrderBy(f => f).Select(f => { using (var image = Image.FromFile(f)) return Path.GetFileName(f) + " " + image.Width + "x" + image.Height; }).ToArray();
        }

        [Fact]
        public void ResizesThePhotos_ThenSavedSettingsLoadAndTakeDroppedPhotosStraightToConfirmation()
        {
            string output = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Start();
            Assert.EndsWith(" Trial", _window.Text);
            // Two photos plus the folder of a third give three inputs, so three numbered outputs
            // are expected: img00001 to img00003.
            ChooseSettings(Photos(2).Concat(new[] { Path.GetDirectoryName(Photos(1)[0]) }).ToArray(), output);
            Ui.Find<Button>(Page<Control>("_confirmationPreviewPage"), "_startProcessing").PerformClick();
            Assert.True(Finished());
            Assert.Equal(new[] { "img00001.png 40x20", "img00002.png 40x20", "img00003.png 40x20" }, Sizes(output));

            // Saved under a name, the settings become a box on the welcome page.
            var finish = Page<Control>("_finishedPage");
            Ui.Find<TextBox>(finish, "_saveName").Text = "Small: PNG";
            // The confirmation box is closed with OK by AnswerMessageBoxes, and its text is the
            // only one expected.
            Assert.Equal(new[] { "Your settings have been saved successfully." }, Ui.AnswerMessageBoxes(() => Ui.Find<Button>(finish, "_save").PerformClick()));
            // The colon in the saved name is expected to become an underscore in the workflow file
            // name.
            Assert.True(File.Exists(Path.Combine(Application.StartupPath, "WorkFlows", "Small_ PNG.xml")));
            Ui.Find<Button>(finish, "_startAgain").PerformClick();
            // Single asserts that exactly one box exists after the one save.
            SaveSettingsBox box = Ui.Find<Control>(Page<Control>("_welcomePage"), "_settingsList").Controls.OfType<SaveSettingsBox>().Single();

            // Photos dropped on the box skip to the confirmation step with the saved settings.
            Directory.Delete(output, true);
            string[] more = Photos(1, 120);
            Drop(box, more);
            // Dropping on the box is expected to skip every settings page and land on
            // confirmation.
            Assert.Same(Page<AccordionPage>("_confirmationPreviewPage"), Shown);
            Ui.Find<Button>(Page<Control>("_confirmationPreviewPage"), "_startProcessing").PerformClick();
            Assert.True(Finished());
            Assert.Equal(new[] { "img00001.png 40x20" }, Sizes(output));
            // The 120x60 source must stay as it was; only the copy in the output folder is resized
            // to 40x20.
            Assert.Equal(new[] { "photo1.jpg 120x60" }, Sizes(Path.GetDirectoryName(more[0])));

            // Clicking the box loads the settings into the pages; its delete link removes it.
            Ui.Find<Button>(finish, "_startAgain").PerformClick();
            // The box is looked up again because the welcome page may have rebuilt its list since
            // the last lookup.
            box = Ui.Find<Control>(Page<Control>("_welcomePage"), "_settingsList").Controls.OfType<SaveSettingsBox>().Single();
            // The custom-folder flag is cleared first, so the assertion below shows that clicking
            // the box restored it from the saved workflow.
            Page<SelectFolderPathPage>("_selectFolderPathPage").IsCustomFolderPath = false;
            Ui.Raise(box, "OnClick", EventArgs.Empty);
            Assert.Same(Page<AccordionPage>("_selectPhotosPage"), Shown);
            Assert.Equal(output, Page<SelectFolderPathPage>("_selectFolderPathPage").CustomFolderPath);
            Assert.True(Page<SelectFolderPathPage>("_selectFolderPathPage").IsCustomFolderPath);
            // The delete link is fired through its protected OnLinkClicked with its first link, as
            // a click on it would.
            Ui.Raise(Ui.Find<LinkLabel>(box, "_delete"), "OnLinkClicked", new LinkLabelLinkClickedEventArgs(Ui.Find<LinkLabel>(box, "_delete").Links[0]));
            // Deleting is expected to remove the workflow file as well as the box.
            Assert.Empty(Directory.GetFiles(Path.Combine(Application.StartupPath, "WorkFlows")));
            Assert.Empty(Ui.Find<Control>(Page<Control>("_welcomePage"), "_settingsList").Controls.OfType<SaveSettingsBox>());
        }
    
        /// <summary>
        /// Preview is expected to write one resized photo to the program's Temp folder and nothing
        /// to the output folder.
        /// </summary>
        [Fact]
        public void Preview_ShowsTheResultOfOnePhoto_WrittenOnlyToTemp()
        {
            string output = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Start();
            ChooseSettings(Photos(2), output);
            string preview = null;
            // The action pumps until the step has taken the dialog's path, because the preview
            // dialog may appear only after the click returns.
            Ui.WithModals(() => { Ui.Find<Button>(Page<Control>("_confirmationPreviewPage"), "_preview").PerformClick(); Ui.PumpUntil(() => preview != null); }, form =>
            {
                if (!(form is PreviewResultsDialog)) return false;
                preview = ((PreviewResultsDialog)form).PreviewPath;
                form.Close();
                return true;
            });
            Assert.Equal(Path.Combine(Application.StartupPath, "Temp"), Path.GetDirectoryName(preview));
            using (var image = Image.FromFile(preview)) Assert.Equal(new Size(40, 20), image.Size);
            // The output folder is never created by a preview.
            Assert.False(Directory.Exists(output));
            _window.Close();
            // Closing the window is expected to delete the Temp folder along with the preview.
            Assert.False(Directory.Exists(Path.Combine(Application.StartupPath, "Temp")));
        }

        [Fact]
        public void Stop_EndsTheRunBeforeAllPhotosAreDone()
        {
            string output = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Start();
            // Thirty photos at 1600x800 keep the run busy long enough for Stop to land before it
            // ends.
            ChooseSettings(Photos(30, 1600), output);
            Ui.Find<Button>(Page<Control>("_confirmationPreviewPage"), "_startProcessing").PerformClick();
            // A non-null runner field shows the run has started, so Stop is pressed during
            // processing and not before it.
            Assert.True(Ui.PumpUntil(() => Page<object>("_currentRunner") != null));
            Ui.Find<Button>(Page<Control>("_processingPage"), "_stop").PerformClick();
            Assert.True(Finished());
            // Stop may come before the output folder is made, so an absent folder also passes.
            Assert.True(!Directory.Exists(output) || Directory.GetFiles(output).Length < 30);
        }

        [Fact]
        public void AFailedPhoto_IsCountedAndShownInTheErrorLog()
        {
            string output = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string[] photos = Photos(2);
            // The second file keeps its .jpg name but holds text, so only its processing fails.
            File.WriteAllText(photos[1], "not a photo");
            Start();
            ChooseSettings(photos, output);
            Ui.Find<Button>(Page<Control>("_confirmationPreviewPage"), "_startProcessing").PerformClick();
            Assert.True(Finished());
            // The good photo is still written; one failure does not end the run.
            Assert.Single(Directory.GetFiles(output));
            LinkLabel showErrors = Ui.Find<LinkLabel>(Page<Control>("_finishedPage"), "_showErrorLog");
            Assert.True(showErrors.Visible);
            string errors = null;
            Ui.WithModals(() => Ui.Raise(showErrors, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(showErrors.Links[0])), form =>
            {
                if (!(form is ErrorLogViewer)) return false;
                errors = Ui.Find<TextBox>(form, "_errors").Text;
                form.Close();
                return true;
            });
            // The log entry is expected to name the failing path in quotes before its reason.
            Assert.StartsWith("Image '" + photos[1] + "' failed to process because: ", errors);
        }

        [Fact]
        public void AFolderGoneBeforeTheRun_EndsOnTheFinishedPageWithTheError()
        {
            string output = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string folder = Path.GetDirectoryName(Photos(1)[0]);
            Start();
            ChooseSettings(new[] { folder }, output);
            // The folder is deleted after it was chosen, so the run meets a missing folder only
            // when it starts.
            Directory.Delete(folder, true);
            Ui.Find<Button>(Page<Control>("_confirmationPreviewPage"), "_startProcessing").PerformClick();
            Assert.True(Finished());
            Assert.True(Ui.Find<LinkLabel>(Page<Control>("_finishedPage"), "_showErrorLog").Visible);
        }

        /// <summary>A step that answers a yes/no message box with No.</summary>
        static bool AnswerNo(Form form)
        {
            // The message box form is recognized by its type name because it is not a public type.
            if (form.GetType().Name != "MessageBoxForm") return false;
            // Ampersands are stripped because they mark access keys in button text; Single throws
            // unless exactly one No button exists.
            form.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == "No").PerformClick();
            return true;
        }

        [Fact]
        public void KeepingNamesInTheOriginalFolder_AsksFirst_AndNoGoesBackToTheFolderStep()
        {
            Start();
            var folderPage = Page<SelectFolderPathPage>("_selectFolderPathPage");
            var namePage = Page<SelectFileNamePage>("_selectFileNamePage");
            // Jumps straight to the folder page; this test needs no photos because it only checks
            // the step-to-step checks.
            Page<Accordion>("_accordion").ShowPage(folderPage);
            Ui.Find<RadioButton>(folderPage, "_originalFolder").PerformClick();
            Ui.Find<Button>(folderPage, "_continue").PerformClick();
            Ui.Find<RadioButton>(namePage, "_keepOriginalFileName").PerformClick();
            // Answering No to the overwrite question is expected to return to the folder step.
            Ui.WithModals(() => Ui.Find<Button>(namePage, "_basicNext").PerformClick(), AnswerNo);
            Assert.Same(folderPage, Shown);

            // Into a subfolder of the original folder, or under new names, nothing is replaced.
            Ui.Find<RadioButton>(folderPage, "_originalSubFolder").PerformClick();
            Ui.Find<TextBox>(folderPage, "_subFolder").Text = "small";
            Ui.Find<Button>(folderPage, "_continue").PerformClick();
            // An empty list means no message box appeared, since a subfolder can't overwrite the
            // originals.
            Assert.Empty(Ui.AnswerMessageBoxes(() => Ui.Find<Button>(namePage, "_basicNext").PerformClick()));
            Page<Accordion>("_accordion").ShowPage(folderPage);
            Ui.Find<RadioButton>(folderPage, "_originalFolder").PerformClick();
            Ui.Find<Button>(folderPage, "_continue").PerformClick();
            Ui.Find<RadioButton>(namePage, "_renameImagesWithSuffix").PerformClick();
            // Renaming with a suffix also asks nothing, and moves on to the format page.
            Assert.Empty(Ui.AnswerMessageBoxes(() => Ui.Find<Button>(namePage, "_basicNext").PerformClick()));
            Assert.Same(Page<AccordionPage>("_selectImageFormatPage"), Shown);
        }

        [Fact]
        public void ANewerVersionShowsTheUpdateLink_AndTheChoiceNotToCheckIsKept()
        {
            string data = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(data);
            File.WriteAllText(Path.Combine(data, "versions.xml"), "<products><product code=\"JRP\" version=\"9.8.7.6\" file=\"update.zip\" /></products>");
            var server = new WebServer(8099, data);
            server.Start();
            try
            {
                Start();
                Control updates = Ui.Find<Control>(Page<Control>("_welcomePage"), "_updatesPanel");
                // The check runs in the background, so the panel gets up to four seconds to
                // appear.
                Assert.True(Ui.PumpUntil(() => updates.Visible) || Ui.PumpUntil(() => updates.Visible));
                Ui.Find<CheckBox>(Page<Control>("_welcomePage"), "_checkForUpdates").Checked = false;
                // Closing the window is expected to save the unchecked box in the settings file.
                _window.Close();

                Start();
                Assert.False(Ui.Find<CheckBox>(Page<Control>("_welcomePage"), "_checkForUpdates").Checked);
                // Pumps the full two seconds, so a check that ran despite the saved choice would
                // have time to show the panel.
                Ui.PumpUntil(() => false);
                Assert.False(Ui.Find<Control>(Page<Control>("_welcomePage"), "_updatesPanel").Visible);
            }
            finally { server.Stop(); }
        }

        static System.Collections.Generic.IEnumerable<Control> Visible(Control parent)
        {
            // Yields each visible child and then its visible descendants, depth first; a hidden
            // control's children are skipped with it.
            return parent.Controls.Cast<Control>().Where(c => c.Visible).SelectMany(c => new[] { c }.Concat(Visible(c)));
        }

        /// <summary>Every button of the page lies on the page, and no other control lies over it.</summary>
        static void AssertButtonsClear(AccordionPage page)
        {
            // Lets pending layout finish before bounds are read.
            Application.DoEvents();
            // All bounds are turned into screen coordinates, so controls under different parents
            // can be compared.
            Rectangle pageArea = page.RectangleToScreen(new Rectangle(0, 0, page.Width, page.Height));
            foreach (Button button in Visible(page).OfType<Button>())
            {
                Rectangle area = button.Parent.RectangleToScreen(button.Bounds);
                Assert.True(pageArea.Contains(area), page.Title + ": " + button.Name + " " + area + " is off the page " + pageArea);
                // Ancestors of the button contain it and always overlap it, so they are left out;
                // every other visible control overlapping the button is listed in the failure.
                Assert.Empty(Visible(page).Where(c => c != button && !c.Contains(button) && c.Parent.RectangleToScreen(c.Bounds).IntersectsWith(area)).Select(c => page.Title + ": " + c.Name + " over " + button.Name));
            }
        }

        [Fact]
        public void EveryStepsButtonsCanBeClicked_AfterThePagesWereOpenedInTurn()
        {
            Start();
            var accordion = Page<Accordion>("_accordion");
            // The first seven pages are shown twice in turn, so the second pass checks each layout
            // after every page has been opened once.
            foreach (AccordionPage page in accordion.Pages.Take(7).Concat(accordion.Pages.Take(7)))
            {
                accordion.ShowPage(page);
                AssertButtonsClear(page);
            }
            var namePage = Page<SelectFileNamePage>("_selectFileNamePage");
            accordion.ShowPage(namePage);
            LinkLabel advanced = Ui.Find<LinkLabel>(namePage, "_showAdvancedLink");
            // The advanced name options are opened, and the layout checked again with them shown
            // and after one of them is chosen.
            Ui.Raise(advanced, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(advanced.Links[0]));
            AssertButtonsClear(namePage);
            Ui.Find<RadioButton>(namePage, "_originalFilename").PerformClick();
            AssertButtonsClear(namePage);
        }

        [Fact]
        public void CloseOnTheFinishedPage_SavesTheSettings()
        {
            Start();
            Ui.Find<CheckBox>(Page<Control>("_welcomePage"), "_checkForUpdates").Checked = false;
            // Jumps to the finished page so its close button can be pressed without a run.
            Page<Accordion>("_accordion").ShowPage(Page<AccordionPage>("_finishedPage"));
            Ui.Find<Button>(Page<Control>("_finishedPage"), "_close").PerformClick();
            // The saved settings file is expected to hold the unchecked update choice.
            Assert.Contains("<CheckForUpdates>False</CheckForUpdates>", File.ReadAllText(Path.Combine(Application.StartupPath, "Settings.xml")));
        }

        [Fact]
        public void AHelpPointOpensItsHelpPage()
        {
            Start();
            Ui.Raise(Ui.Find<Control>(Page<Control>("_selectPhotosPage"), "_processSubFoldersHelp"), "OnClick", EventArgs.Empty);
            // Single asserts that the click opened exactly one help dialog; the using block
            // disposes it.
            HelpDialog help = Application.OpenForms.OfType<HelpDialog>().Single();
            using (help)
                Assert.StartsWith("Process sub-folders\r\nWhen you add a folder", Ui.Find<TextBox>(help, "_page").Text);
        }
    }
}
