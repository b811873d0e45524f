using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalsaDex.Framework.Controls.Forms;
using GalsaDex.Framework.Controls.UserControls;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.WorkFlowManagement;
using Xunit;

namespace GalsaDex.Tests
{
    /// <summary>
    /// The wizard host, run the way the main window runs its pipeline wizards, and the settings
    /// panel the main window docks.
    /// </summary>
    public class WizardContainerTests
    {
        /// <summary>A page holding one text box, as the pipeline wizards' pages do.</summary>
        class Page : UserControl, IWizardPage
        {
            public TextBox Box = new TextBox();
            public string Title { get; set; }
            public string Instructions { get { return "Enter the " + Title.ToLower(); } }
            public UserControl PageControls { get { return this; } }
            public Page(string title) { Title = title; Size = new Size(576, 232); Controls.Add(Box); }
            public void UpdateFont(Font font) { Font = font; }
            public void UpdateInterfaceText() { Box.Text = ""; }
        }

        /// <summary>Two pages: a name, which must be given, and a description.</summary>
        class TwoPageWizard : IWizard
        {
            public Page NamePage = new Page("Name"), DescriptionPage = new Page("Description");
            public string Result;
            public bool Cancelled;
            public string Name { get { return "Two pages"; } }
            public string Description { get { return ""; } }
            public void Initialise(IWizardContainer container) { Result = null; Cancelled = false; }
            public IWizardPage GetFirstPage() { return NamePage; }
            public IWizardPage NextPressed(IWizardPage currentPage)
            {
                if (currentPage == NamePage)
                {
                    if (NamePage.Box.Text.Length == 0) throw new Exception("The name must be given.");
                    return DescriptionPage;
                }
                Result = NamePage.Box.Text + ": " + DescriptionPage.Box.Text;
                return null;
            }
            public IWizardPage BackPressed(IWizardPage currentPage) { return currentPage == DescriptionPage ? NamePage : null; }
            public void CancelPressed(IWizardPage currentPage) { Cancelled = true; }
            public bool IsFirstPage(IWizardPage page) { return page == NamePage; }
            public bool IsLastPage(IWizardPage page) { return page == DescriptionPage; }
            public void Dispose() { }
        }

        static Func<Form, bool> OnPage(string title, Action<WizardContainer> act)
        {
            return form =>
            {
                WizardContainer container = form as WizardContainer;
                if (container == null || ((Page)container.CurrentPage).Title != title) return false;
                act(container);
                return true;
            };
        }

        static Button Button(Form form, string name)
        {
            return Ui.Find<Button>(form, name);
        }

        [Fact]
        public void WizardContainer_RunsThePagesToTheEnd_AndKeepsThemForTheNextRun()
        {
            var wizard = new TwoPageWizard();
            DialogResult result = DialogResult.None;
            using (var container = new WizardContainer(wizard, new Font(FontFamily.GenericSansSerif, 9)))
            {
                Ui.WithModals(() => result = container.ShowDialog(),
                    OnPage("Name", c =>
                    {
                        Assert.Equal("Enter the name", Ui.Find<Label>(c, "_instructions").Text);
                        Assert.False(Button(c, "_back").Enabled);
                        Assert.Equal("Next >", Button(c, "_next").Text);
                        wizard.NamePage.Box.Text = "Holiday";
                        Button(c, "_next").PerformClick();
                    }),
                    OnPage("Description", c =>
                    {
                        Assert.True(Button(c, "_back").Enabled);
                        Assert.Equal("Finish", Button(c, "_next").Text);
                        wizard.DescriptionPage.Box.Text = "Photos of the beach";
                        Button(c, "_back").PerformClick();
                    }),
                    OnPage("Name", c =>
                    {
                        Assert.Equal("Holiday", wizard.NamePage.Box.Text);
                        Button(c, "_next").PerformClick();
                    }),
                    OnPage("Description", c => Button(c, "_next").PerformClick()));
            }
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("Holiday: Photos of the beach", wizard.Result);
            Assert.False(wizard.NamePage.IsDisposed || wizard.DescriptionPage.IsDisposed);

            using (var again = new WizardContainer(wizard, new Font(FontFamily.GenericSansSerif, 9)))
            {
                Assert.Null(wizard.Result);
                Assert.Same(wizard.NamePage, again.CurrentPage);
                Assert.Same(wizard.NamePage, Ui.Find<Panel>(again, "_pagePanel").Controls[0]);
            }
        }

        [Fact]
        public void WizardContainer_StaysOnAPageWhoseNextFails_AndCancelGivesCancel()
        {
            var wizard = new TwoPageWizard();
            DialogResult result = DialogResult.None;
            using (var container = new WizardContainer(wizard, new Font(FontFamily.GenericSansSerif, 9)))
            {
                Ui.WithModals(() => result = container.ShowDialog(),
                    OnPage("Name", c =>
                    {
                        Button(c, "_next").PerformClick();
                        Assert.Same(wizard.NamePage, c.CurrentPage);
                        Assert.Equal("The name must be given.", Ui.Find<Label>(c, "_message").Text);
                        Button(c, "_cancel").PerformClick();
                    }));
            }
            Assert.Equal(DialogResult.Cancel, result);
            Assert.True(wizard.Cancelled);
            Assert.Null(wizard.Result);
        }

        [Fact]
        public void PropertyPanelContainer_EditsTheOperationWithItsVariables_AndRaisesShowMe()
        {
            var operation = new SetEXIFProperty();
            var variables = new VariableCollection();
            variables.Set("Photographer", "Ann Example");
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
                Ui.Raise(text, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
                var menu = (ContextMenuStrip)typeof(PropertyPanel).GetField("_insertVariableMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Ui.Find<PropertyPanel>(container, "_propertyPanel"));
                var variable = ((ToolStripMenuItem)menu.Items[0]).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "[Photographer]");
                menu.Close();
                variable.PerformClick();
                container.ValidateControls();
                Assert.Equal("[Photographer]", operation.Text);
                Assert.True(changes > 0);

                // The links are clicked where their text is, as a user clicks them.
                LinkLabel link = Ui.Find<LinkLabel>(container, "_showMe");
                Ui.Click(link, 5, 5);
                Ui.Click(Ui.Find<LinkLabel>(container, "_changeShowMeImage"), 5, 5);
                container.DisableShowMeLink();
                Ui.Click(link, 5, 5);
                Assert.Equal(1, showMe);
                Assert.Equal(1, changeImage);

                container.DisablePanel();
                Assert.False(text.Enabled);
            }
        }

        static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control inner in All(child)) yield return inner;
            }
        }
    }
}
