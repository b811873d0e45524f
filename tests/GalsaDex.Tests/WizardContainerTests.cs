using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalsaDex.Framework.Controls.UserControls;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.WorkFlowManagement;
using Xunit;

namespace GalsaDex.Tests
{
    /// <summary>
    /// The settings panel the main window docks (the wizard host is tested through the program's
    /// own wizards in PipelineWizardTests).
    /// </summary>
    public class WizardContainerTests
    {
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
