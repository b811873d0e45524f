/*
 * Hosts wizard pages, property panels and small dialogs on their own and drives them through their
 * named child controls, checking the settings and operations each one hands back. Modal forms a
 * page opens are answered by lambdas that take the opened form and return whether they dealt with
 * it. Photos writes real PNG files into a fresh temp folder for the image pages to read, and All
 * walks the whole control tree to reach controls built at run time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalsaDex.Framework.Controls.CustomOpenFileDialog;
using GalsaDex.Framework.Controls.Forms;
using GalsaDex.Framework.Controls.UserControls;
using GalsaDex.Framework.Controls.UserControls.AccordionPages;
using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;
using GalsaDex.Framework.WorkFlowManagement;
using Xunit;

namespace GalsaDex.Tests
{
    public class ControlsTests
    {
        static void ClickLink(LinkLabel link)
        {
            // LinkClicked arguments need a link, so the label's first link is passed.
            Ui.Raise(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
        }

        static string Photos(int count)
        {
            // A fresh folder named by a GUID keeps runs apart.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            for (int i = 1; i <= count; i++)
                ImagingProcessorTests.Draw(80 * i, 40).Save(Path.Combine(folder, "photo" + i + ".png"));
            return folder;
        }

        [Fact]
        public void SelectFileNamePage_GivesTheNamingChosen_AndRefusesNamesThatWouldClash()
        {
            var page = new SelectFileNamePage();
            using (Ui.Host(page))
            {
                int nexts = 0;
                page.NextPageClicked += (s, e) => nexts++;

                Ui.Find<RadioButton>(page, "_renameImagesWithSuffix").PerformClick();
                // An empty suffix would give each image its original name.
                Ui.Find<TextBox>(page, "_simpleSuffix").Text = "";
                Ui.WithModals(() => Ui.Find<Button>(page, "_basicNext").PerformClick(), Ui.MessageBox);
                // Next is refused and NextPageClicked never fires, so the count stays at 0.
                Assert.Equal(0, nexts);
                Ui.Find<TextBox>(page, "_simpleSuffix").Text = "_small";
                Ui.Find<Button>(page, "_basicNext").PerformClick();
                Assert.Equal(1, nexts);
                Assert.True(page.UseSimpleSettings && page.RenameImagesWithSuffix);
                Assert.Equal("_small", page.SimpleSuffix);

                // The advanced settings are shown by clicking their link as a user does.
                ClickLink(Ui.Find<LinkLabel>(page, "_showAdvancedLink"));
                Ui.Find<RadioButton>(page, "_customFilename").PerformClick();
                Ui.Find<CheckBox>(page, "_includeOriginalFilename").Checked = false;
                Ui.Find<CheckBox>(page, "_includeNumber").Checked = false;
                // With neither the original name nor a number in it, every output file would get
                // the same name, so Next is refused.
                Ui.WithModals(() => Ui.Find<Button>(page, "_advancedNext").PerformClick(), Ui.MessageBox);
                Assert.Equal(1, nexts);
                Ui.Find<CheckBox>(page, "_includeNumber").Checked = true;
                Ui.Find<TextBox>(page, "_prefix").Text = "img";
                // With a number and a prefix the names differ, and Next goes through.
                Ui.Find<Button>(page, "_advancedNext").PerformClick();
                Assert.Equal(2, nexts);
                Assert.False(page.UseSimpleSettings);
                Assert.True(page.IncludeNumber && !page.KeepOriginalFilename);
                Assert.Equal("img", page.Prefix);
            }
        }

        [Fact]
        public void SelectImageFormatPage_GivesTheFormatChosen_AndShowsItsSettings()
        {
            var page = new SelectImageFormatPage();
            using (Ui.Host(page))
            {
                ComboBox formats = Ui.Find<ComboBox>(page, "_formats");
                SupportedFormat gif = new SupportedFormats().GetSupportedFormat(".gif");
                // The format is chosen from the combo box's own items; a ComboBox ignores a
                // SelectedItem that is not in its list.
                formats.SelectedItem = formats.Items.Cast<SupportedFormat>().First(f => f.Equals(gif));
                Assert.Equal(gif, page.CustomFormat);
                // Only the GIF settings panel is shown, not the JPEG one.
                Assert.True(Ui.Find<Control>(page, "_gifSettings").Visible);
                Assert.False(Ui.Find<Control>(page, "_jpgSettings").Visible);

                Ui.Find<CheckBox>(page, "_gifInterlace").Checked = true;
                Assert.True(page.GifInterlace);
            }
        }

        [Fact]
        public void SelectOperationsPage_AddsATaskThroughThePicker_AndItsSettingsGiveTheOperation()
        {
            var page = new SelectOperationsPage();
            using (Ui.Host(page))
            {
                // A new page starts with one Resize operation.
                Assert.IsType<Resize>(Assert.Single(page.OperationsToPerformInOrder));
                Ui.Find<Button>(page, "_remove").PerformClick();
                Assert.Empty(page.OperationsToPerformInOrder);

                // Builds a handler for one task name: it returns false for any form other than the
                // picker, and otherwise selects the task node and adds it.
                Func<string, Func<Form, bool>> pick = task => form =>
                {
                    if (!(form is OperationSettingsPicker)) return false;
                    TreeView tasks = Ui.Find<TreeView>(form, "_tasks");
                    tasks.SelectedNode = tasks.Nodes.Cast<TreeNode>().First(n => n.Text == task);
                    Ui.Find<Button>(form, "_add").PerformClick();
                    return true;
                };
                // Border is added first, then Resize.
                Ui.WithModals(() => Ui.Find<Button>(page, "_add").PerformClick(), pick("Border"));
                Ui.WithModals(() => Ui.Find<Button>(page, "_add").PerformClick(), pick("Resize"));

                // The resize task's own panel: a custom size of 640 x 480.
                Control resizeSettings = Ui.Find<Control>(page, "_settingsContainer").Controls.Cast<Control>().First(c => c.GetType().Name == "ResizeOperationSettings");
                Ui.Find<RadioButton>(resizeSettings, "_useCustomSize").PerformClick();
                Ui.Find<NumericUpDown>(resizeSettings, "_width").Value = 640;
                Ui.Find<NumericUpDown>(resizeSettings, "_height").Value = 480;

                var operations = page.OperationsToPerformInOrder;
                // The expected order is Resize then Border, not the order in which they were
                // added.
                Assert.Equal(new[] { typeof(Resize), typeof(Border) }, operations.Select(o => o.GetType()));
                var resize = (Resize)operations[0];
                Assert.Equal(640, resize.ScreenWidth.Value);
                Assert.Equal(480, resize.ScreenHeight.Value);
                // The Border's mode is not set by the test, so Colour is the mode it starts with.
                Assert.Equal(BorderMode.Colour, ((Border)operations[1]).Mode);
            }
        }

        [Fact]
        public void ColourControl_OpensThePickerAndTakesTheColourChosen()
        {
            var settings = new BorderOperationSettingsHost();
            using (Ui.Host(settings.Panel))
            {
                ColourControl colour = Ui.Find<ColourControl>(settings.Panel, "_colour");
                // The picker lambda matches the dialog by type name, returns false for other
                // forms, types a colour and presses OK.
                Ui.WithModals(() => Ui.Raise(Ui.Find<Panel>(colour, "_swatch"), "OnClick", EventArgs.Empty),
                    Ui.MessageBox,
                    form =>
                    {
                        if (form.GetType().Name != "ColourPickerDialog") return false;
                        Ui.Find<TextBox>(form, "_web").Text = "#1E90FF";
                        Ui.Find<Button>(form, "_ok").PerformClick();
                        return true;
                    });
                // The colour chosen in the dialog comes through in the Border built from the
                // panel.
                Assert.Equal(Color.FromArgb(0x1E, 0x90, 0xFF).ToArgb(), ((Border)settings.Panel.GetOperationFromSettings()).BorderColour.ToArgb());
            }
        }

        class BorderOperationSettingsHost
        {
            /// <summary>
            /// The panel is created along with its host and spelled out with its full namespace.
            /// </summary>
            public GalsaDex.Framework.Controls.UserControls.AccordionPages.OperationSettings.BorderOperationSettings Panel = new GalsaDex.Framework.Controls.UserControls.AccordionPages.OperationSettings.BorderOperationSettings();
        }

        [Fact]
        public void SelectImagesPage_AddsFilesPickedInTheOpenDialog_AndADroppedFolder()
        {
            string photos = Photos(2);
            var page = new SelectImagesPage();
            // The open dialog starts in this folder, so both photos appear in its list.
            page.LastFolderPath = photos;
            using (Ui.Host(page))
            {
                string dimensions = null;
                Ui.WithModals(() => Ui.Find<Button>(page, "_addImages").PerformClick(), form =>
                {
                    // The open dialog is recognised by having a _files control anywhere among its
                    // children; Controls.Find with true searches them all.
                    if (form.Controls.Find("_files", true).Length == 0) return false;
                    ListView files = Ui.Find<ListView>(form, "_files");
                    files.Items.Cast<ListViewItem>().First(i => i.Text == "photo2.png").Selected = true;
                    // The add-on beside the list previews the file selected.
                    Ui.PumpUntil(() => Ui.Find<Label>(form, "_dimensionsValue").Text != "");
                    // The preview shows photo2 at 160 x 40, matching how Photos drew it.
                    dimensions = Ui.Find<Label>(form, "_dimensionsValue").Text;
                    // Every file is selected before Open, so both are added.
                    foreach (ListViewItem item in files.Items) item.Selected = true;
                    Ui.Find<Button>(form, "_open").PerformClick();
                    return true;
                });
                Assert.Equal("160 x 40", dimensions);
                // File names are sorted because the page's order is not part of the check.
                Assert.Equal(new[] { "photo1.png", "photo2.png" }, page.Paths.Select(p => Path.GetFileName(p.Path)).OrderBy(n => n));

                string folder = Photos(1);
                var drop = new DataObject(DataFormats.FileDrop, new[] { folder });
                // A FileDrop data object holding one folder path is dropped on the image list.
                Ui.Raise(Ui.Find<Control>(page, "_imageListView"), "OnDragDrop", new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                IProcessingPath dropped = page.Paths.Last();
                Assert.True(dropped.IsFolder);
                // A dropped folder is added as a single path marked as a folder, not as its files.
                Assert.Equal(folder, dropped.Path);
            }
        }

        [Fact]
        public void PropertyPanel_EditsTheOperation_AndHonoursItsDependencies()
        {
            var resize = new Resize();
            var panel = new PropertyPanel();
            using (Ui.Host(panel))
            {
                panel.SelectedObject = resize;
                panel.Refresh();
                // Refresh and DoEvents give the panel time to build its inputs for the selected
                // object.
                Application.DoEvents();
                // Each input's Tag is a PropertyPanelItem, whose property descriptor gives the
                // property it edits.
                Func<string, Control> input = name => All(panel).First(c => c.Tag is PropertyPanelItem && ((PropertyPanelItem)c.Tag).PropertyDescriptor.Name == name);
                Func<string, CollapsibleGroup> group = title => All(panel).OfType<CollapsibleGroup>().First(g => g.Title == title);
                Assert.True(group("Screen Resize Settings").ControlsPanel.Enabled);

                var type = (ComboBox)input("Type");
                // Choosing Print switches the resize type, which enables the print group and
                // disables the screen group.
                type.SelectedItem = type.Items.Cast<object>().First(i => i.ToString() == "Print");
                Assert.Equal(ResizeType.Print, resize.Type);
                Assert.False(group("Screen Resize Settings").ControlsPanel.Enabled);
                Assert.True(group("Print Resize Settings").ControlsPanel.Enabled);

                var dpi = (NumericUpDown)input("ResolutionDpi");
                dpi.Value = 300;
                // The new value reaches the Resize only once Validated is raised.
                Ui.Raise(dpi, "OnValidated", EventArgs.Empty);
                Assert.Equal(300, resize.ResolutionDpi);
            }
        }

        [Fact]
        public void PropertyPanelContainer_EditsTheOperationWithItsVariables_AndRaisesShowMe()
        {
            var operation = new SetEXIFProperty();
            var variables = new VariableCollection();
            variables.Set("Photographer", "Ann Example");
            // The variable store is what supplies the Photographer variable to the insert menu.
            var container = new PropertyPanelContainer { VariableStore = variables, SplitterColour = Color.LightBlue };
            int changes = 0, showMe = 0, changeImage = 0;
            container.PropertyChanged += (s, e) => changes++;
            container.ShowMeClicked += (s, e) => showMe++;
            container.ChangeShowMeImageClicked += (s, e) => changeImage++;
            using (Ui.Host(container, 300, 500))
            {
                container.SelectedObject = operation;
                container.EnableShowMeLink();
                container.Refresh();
                Application.DoEvents();

                // Right-clicking the Text box opens its menu; choosing the variable puts its name in.
                TextBox text = All(container).OfType<TextBox>().Single(c => ((PropertyPanelItem)c.Tag).PropertyDescriptor.Name == "Text");
                // A right-button mouse-up on the Text box opens its insert-variable menu.
                Ui.Raise(text, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
                // The menu is a private field of the inner property panel, so it is read by
                // reflection.
                var menu = (ContextMenuStrip)typeof(PropertyPanel).GetField("_insertVariableMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Ui.Find<PropertyPanel>(container, "_propertyPanel"));
                // The first menu item's dropdown lists the variables by name in square brackets.
                var variable = ((ToolStripMenuItem)menu.Items[0]).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "[Photographer]");
                menu.Close();
                variable.PerformClick();
                // ValidateControls pushes the box's text into the operation, so Text becomes the
                // variable name.
                container.ValidateControls();
                Assert.Equal("[Photographer]", operation.Text);
                Assert.True(changes > 0);

                // The links are clicked where their text is, as a user clicks them.
                LinkLabel link = Ui.Find<LinkLabel>(container, "_showMe");
                Ui.Click(link, 5, 5);
                Ui.Click(Ui.Find<LinkLabel>(container, "_changeShowMeImage"), 5, 5);
                // After the link is disabled the third click is not counted, so ShowMeClicked
                // fires once in all.
                container.DisableShowMeLink();
                Ui.Click(link, 5, 5);
                Assert.Equal(1, showMe);
                Assert.Equal(1, changeImage);

                container.DisablePanel();
                // DisablePanel disables the property inputs as well.
                Assert.False(text.Enabled);
            }
        }

        /// <summary>
        /// Yields every descendant of parent, not parent itself, in depth-first order: each child
        /// comes before its own children.
        /// </summary>
        static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control inner in All(child)) yield return inner;
            }
        }

        [Fact]
        public void ImageViewerDialog_ShowsTheResultAndTheOriginal()
        {
            Bitmap result = ImagingProcessorTests.Draw(40, 20), original = ImagingProcessorTests.Draw();
            using (var dialog = new ImageViewerDialog(result, original))
            {
                dialog.Show();
                Application.DoEvents();
                // Same checks identity, so the viewer shows the very bitmaps passed in rather than
                // copies.
                Assert.Same(result, Ui.Find<PictureBox>(Ui.Find<Control>(dialog, "_resultsPanel"), "_pictureBox").Image);
                Assert.Same(original, Ui.Find<PictureBox>(Ui.Find<Control>(dialog, "_originalPanel"), "_pictureBox").Image);
            }
        }

        [Fact]
        public void VariablesPicker_ReturnsTheVariableChosen()
        {
            using (var picker = new VariablesPicker())
            {
                // The handler runs once the picker is on screen inside ShowDialog, selecting a
                // variable and pressing OK.
                picker.Shown += (s, e) =>
                {
                    ListView variables = Ui.Find<ListView>(picker, "_variables");
                    variables.Items.Cast<ListViewItem>().First(i => i.Text == "[OriginalFileName]").Selected = true;
                    Ui.Find<Button>(picker, "_ok").PerformClick();
                };
                Assert.Equal(DialogResult.OK, picker.ShowDialog());
                Assert.Equal("[OriginalFileName]", picker.SelectedVariable);
            }
        }
    }
}
