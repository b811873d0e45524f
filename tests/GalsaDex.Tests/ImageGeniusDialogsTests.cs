using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using GalsaDex.Applications.ImageGenius;
using GalsaDex.Applications.ImageGenius.WinApp.Forms;
using GalsaDex.Applications.ImageGenius.Wizards;
using GalsaDex.Framework.Common.Licencing;
using GalsaDex.Framework.Controls.Forms;
using GalsaDex.Framework.Interfaces.Common;
using Xunit;

namespace GalsaDex.Tests
{
    /// <summary>
    /// The rules the main window's dialogs check on their own, driven as a user does.
    /// </summary>
    public class ImageGeniusDialogsTests
    {
        /// <summary>A step that acts on the first visible form of type T.</summary>
        static Func<Form, bool> On<T>(Action<T> act) where T : Form
        {
            return form =>
            {
                if (!(form is T) || !form.Visible) return false;
                act((T)form);
                return true;
            };
        }

        static string SignedLicence(string privateKey, string licencedTo)
        {
            var rsa = new RSACryptoServiceProvider();
            rsa.FromXmlString(privateKey);
            var formatter = new RSAPKCS1SignatureFormatter(rsa);
            formatter.SetHashAlgorithm("SHA1");
            byte[] hash = new SHA1Managed().ComputeHash(Encoding.Unicode.GetBytes(licencedTo + "a@b.example" + "REG-1" + "IGP" + 1));
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<Licence><LicencedTo>" + licencedTo + "</LicencedTo><Email>a@b.example</Email><RegistrationCode>REG-1</RegistrationCode><EditionCode>IGP</EditionCode><Quantity>1</Quantity><SignedSecurityKey>" + Convert.ToBase64String(formatter.CreateSignature(hash)) + "</SignedSecurityKey></Licence>");
            return path;
        }

        [Fact]
        public void UnlockTrialDialog_InstallsOnlyALicenceFileThatVerifies()
        {
            string publicKey, privateKey, otherPublicKey, otherPrivateKey;
            LicencingUtils.GenerateKeys(out publicKey, out privateKey);
            LicencingUtils.GenerateKeys(out otherPublicKey, out otherPrivateKey);
            var app = new ImageGeniusApplication { PublicKey = publicKey, RunningMode = RunningMode.Trial };
            string licencePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdlf");
            string forged = SignedLicence(otherPrivateKey, "Eve"), genuine = SignedLicence(privateKey, "Ann");
            var messages = new List<string>();

            DialogResult result = DialogResult.None;
            using (var dialog = new UnlockTrialDialog(app, licencePath))
                Ui.WithModals(() => result = dialog.ShowDialog(),
                    On<UnlockTrialDialog>(d =>
                    {
                        Ui.Find<TextBox>(d, "_filePath").Text = forged;
                        messages.AddRange(Ui.AnswerMessageBoxes(() => Ui.Find<Button>(d, "_ok").PerformClick()));
                        Ui.Find<Button>(d, "_cancel").PerformClick();
                    }));
            Assert.Equal(DialogResult.Cancel, result);
            Assert.Equal("That is not a valid licence file for this program.", messages.Single());
            Assert.False(File.Exists(licencePath));
            Assert.Equal(RunningMode.Trial, app.RunningMode);

            using (var dialog = new UnlockTrialDialog(app, licencePath))
                Ui.WithModals(() => result = dialog.ShowDialog(),
                    On<UnlockTrialDialog>(d =>
                    {
                        Ui.Find<TextBox>(d, "_filePath").Text = genuine;
                        messages.AddRange(Ui.AnswerMessageBoxes(() => Ui.Find<Button>(d, "_ok").PerformClick()));
                    }));
            Assert.Equal(DialogResult.OK, result);
            Assert.Contains("registered to Ann", messages.Last());
            Assert.Equal(File.ReadAllText(genuine), File.ReadAllText(licencePath));
            Assert.Equal((RunningMode.Full, "Ann"), (app.RunningMode, app.LicenceInformation.LicencedTo));
            File.Delete(licencePath);
        }

        [Fact]
        public void ApplicationOptionsDialog_ChangesNoSettingWhileAPageRejectsItsValues()
        {
            var app = new ImageGeniusApplication();
            string cacheFolder = app.Settings.ImagesToProcessThumbnailCacheFolderPath;
            string newCacheFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(newCacheFolder);
            var messages = new List<string>();
            Action<ApplicationOptionsDialog, string> page = (d, name) =>
                Ui.Find<ListBox>(d, "_pages").SelectedItem = name;

            DialogResult result = DialogResult.None;
            using (var dialog = new ApplicationOptionsDialog(app))
                Ui.WithModals(() => result = dialog.ShowDialog(),
                    On<ApplicationOptionsDialog>(d =>
                    {
                        page(d, "Auto Updates");
                        Ui.Find<CheckBox>(d, "_automaticallyCheck").Checked = false;
                        page(d, "General");
                        Ui.Find<TextBox>(d, "_cacheFolderPath").Text = "";
                        page(d, "Auto Updates");
                        messages.AddRange(Ui.AnswerMessageBoxes(() => Ui.Find<Button>(d, "_ok").PerformClick()));
                        // The page that rejected its values is shown.
                        Assert.Equal("General", Ui.Find<ListBox>(d, "_pages").SelectedItem);
                        Ui.Find<Button>(d, "_cancel").PerformClick();
                    }));
            Assert.Equal(DialogResult.Cancel, result);
            Assert.Contains("cache folder path is empty", messages.Single());
            Assert.Equal((true, cacheFolder), (app.Settings.AutomaticallyCheckForUpdates, app.Settings.ImagesToProcessThumbnailCacheFolderPath));

            using (var dialog = new ApplicationOptionsDialog(app))
                Ui.WithModals(() => result = dialog.ShowDialog(),
                    On<ApplicationOptionsDialog>(d =>
                    {
                        page(d, "Auto Updates");
                        Ui.Find<CheckBox>(d, "_automaticallyCheck").Checked = false;
                        page(d, "General");
                        Ui.Find<TextBox>(d, "_cacheFolderPath").Text = newCacheFolder;
                        Ui.Find<Button>(d, "_ok").PerformClick();
                    }));
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal((false, newCacheFolder), (app.Settings.AutomaticallyCheckForUpdates, app.Settings.ImagesToProcessThumbnailCacheFolderPath));
        }

        [Fact]
        public void PathBuilderWizard_GivesThePathBuiltFromTheChosenVariables()
        {
            Func<WizardContainer, TextBox> value = c => Ui.Find<TextBox>(c, "_value");
            Action<WizardContainer, string> insert = (c, variable) =>
            {
                ListView variables = Ui.Find<ListView>(c, "_variables");
                variables.Items.Cast<ListViewItem>().Single(i => i.Text == variable).Selected = true;
                Ui.Find<Button>(c, "_insert").PerformClick();
            };
            var wizard = new PathBuilderWizard();
            DialogResult result = DialogResult.None;
            using (var container = new WizardContainer(wizard, new System.Drawing.Font("Tahoma", 8.25f)))
                Ui.WithModals(() => result = container.ShowDialog(),
                    On<WizardContainer>(c =>
                    {
                        value(c).Text = "/photos/";
                        value(c).SelectionStart = value(c).Text.Length;
                        insert(c, "[OriginalFolderName]");
                        Ui.Find<Button>(c, "_next").PerformClick();
                        // An empty file name is refused and the page stays.
                        Ui.Find<Button>(c, "_next").PerformClick();
                        Assert.Equal("Enter a file name.", Ui.Find<Label>(c, "_message").Text);
                        insert(c, "[OriginalFilenameNoExt]");
                        value(c).AppendText("_small.jpg");
                        Ui.Find<Button>(c, "_next").PerformClick();
                    }));
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(Path.Combine("/photos/[OriginalFolderName]", "[OriginalFilenameNoExt]_small.jpg"), wizard.Path);
        }

        [Fact]
        public void FolderWatcherDialog_NeedsAnExistingFolderAndPipelineFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string pipeline = Path.GetTempFileName();
            var messages = new List<string>();
            DialogResult result = DialogResult.None;
            using (var dialog = new FolderWatcherDialog(new ImageGeniusApplication()) { FolderPath = folder, PipelineFilePath = pipeline + ".missing" })
                Ui.WithModals(() => result = dialog.ShowDialog(),
                    On<FolderWatcherDialog>(d =>
                    {
                        messages.AddRange(Ui.AnswerMessageBoxes(() => Ui.Find<Button>(d, "_ok").PerformClick()));
                        Directory.CreateDirectory(folder);
                        messages.AddRange(Ui.AnswerMessageBoxes(() => Ui.Find<Button>(d, "_ok").PerformClick()));
                        Ui.Find<TextBox>(d, "_pipelineFilePath").Text = pipeline;
                        Ui.Find<Button>(d, "_ok").PerformClick();
                    }));
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(new[] { "Choose a folder that exists to watch.", "Choose the pipeline file that processes the images." }, messages);
        }
    }
}
