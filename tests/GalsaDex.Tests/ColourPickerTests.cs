/*
 * Drives the colour picker dialog through its own controls and checks that the wheel, brightness
 * bar, sliders, hex box, swatches, buttons and desktop picking all agree on one colour. Open
 * builds a dialog, gives it a starting colour and shows it; SetSlider and Slider write and read
 * the NumericUpDown inside a named slider panel. The licence and trial-mode checks rely on no
 * licence being embedded, so every dialog here starts in trial mode. Where a test builds a dialog,
 * a using block disposes it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalsaDex.Framework.Controls.ColourPicker;
using GalsaDex.Framework.Controls.ColourPicker.Utils;
using Xunit;

namespace GalsaDex.Tests
{
    public class ColourPickerTests
    {
        /// <summary>Builds the dialog as a user meets it (answering the trial-mode box) and shows it.</summary>
        static ColourPickerDialog Open(Color colour, RunningMode mode = RunningMode.Dialog)
        {
            // Starts as null because the lambda below is what assigns it.
            ColourPickerDialog dialog = null;
            Ui.AnswerMessageBoxes(() => dialog = new ColourPickerDialog(mode));
            // The colour is set before Show, so the dialog opens already showing it.
            dialog.Colour = colour;
            dialog.Show();
            // Lets the shown dialog handle its pending window messages before the test reads or
            // clicks its controls.
            Application.DoEvents();
            return dialog;
        }

        static void SetSlider(ColourPickerDialog dialog, string name, int value)
        {
            // Single throws unless the named panel holds exactly one NumericUpDown. Setting Value
            // raises ValueChanged, and the dialog's reaction to it is what the tests check.
            Ui.Find<Control>(dialog, name).Controls.OfType<NumericUpDown>().Single().Value = value;
        }

        static int Slider(ColourPickerDialog dialog, string name)
        {
            // NumericUpDown.Value is a decimal, so it is cast to int for comparison.
            return (int)Ui.Find<Control>(dialog, name).Controls.OfType<NumericUpDown>().Single().Value;
        }

        [Fact]
        public void WithoutEmbeddedLicence_TheDialogRunsInTrialModeAfterItsMessage()
        {
            ColourPickerDialog dialog = null;
            var messages = Ui.AnswerMessageBoxes(() => dialog = new ColourPickerDialog());
            using (dialog)
            {
                // Both phrases must appear in the same message, not just somewhere among all the
                // messages.
                Assert.Contains(messages, m => m.Contains("will now run in trial mode") && m.Contains("Unable to find embedded licence file"));
                dialog.Show();
                // The trial panel is checked after Show, once the dialog is on screen.
                Assert.True(Ui.Find<Panel>(dialog, "_trialMode").Visible);
            }
        }

        [Fact]
        public void LicenceProvider_RefusesWhenNoLicenceIsEmbedded()
        {
            // IsValid reports false without throwing, while Validate throws a LicenseException
            // that carries the licence provider's own message.
            Assert.False(LicenseManager.IsValid(typeof(ColourPickerDialog)));
            var e = Assert.Throws<LicenseException>(() => LicenseManager.Validate(typeof(ColourPickerDialog)));
            Assert.Contains("Unable to find embedded licence file", e.Message);
        }

        [Fact]
        public void ClickingTheWheel_TakesHueAndSaturationFromThePointAndClampsOutsideTheRim()
        {
            using (ColourPickerDialog dialog = Open(Color.White))
            {
                Control wheel = Ui.Find<Control>(dialog, "_colourWheel");
                // The wheel keeps the centre and radius it measured when it was built.
                Point centre = (Point)wheel.GetType().GetField("_centrePoint", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wheel);
                // Both fields are private instance fields, which is why NonPublic and Instance are
                // both needed.
                int radius = (int)wheel.GetType().GetField("_radius", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wheel);
                // Right of the centre: hue 0; nine tenths of the radius (in whole pixels) gives about nine tenths of full saturation.
                int saturation = (int)((radius * 9 / 10) * 255.0 / radius);
                Ui.Click(wheel, centre.X + radius * 9 / 10, centre.Y);
                Assert.Equal(ColourConverter.HSBtoColor(0, saturation, 255).ToArgb(), dialog.Colour.ToArgb());
                // The slider may round the saturation differently from the colour, so one step
                // either way is accepted.
                Assert.InRange(Slider(dialog, "_saturation"), saturation - 1, saturation + 1);

                // Straight up and beyond the rim: hue 90 degrees (63), saturation full.
                Ui.Click(wheel, centre.X, centre.Y - radius * 2);
                Assert.Equal(255, Slider(dialog, "_saturation"));
                // A quarter turn of the 0–255 hue range is 63.75, and 63 is expected.
                Assert.Equal(ColourConverter.HSBtoColor(63, 255, 255).ToArgb(), dialog.Colour.ToArgb());
            }
        }

        [Fact]
        public void ClickingTheBrightnessBar_ChangesOnlyTheBrightness()
        {
            using (ColourPickerDialog dialog = Open(Color.Red))
            {
                Control bar = Ui.Find<Control>(dialog, "_brightnessBar");
                // A y of 10000 is far below the bottom of the bar, so the click is taken as zero
                // brightness.
                Ui.Click(bar, 10, 10000);
                Assert.Equal(Color.Black.ToArgb(), dialog.Colour.ToArgb());
                Assert.Equal(0, Slider(dialog, "_brightness"));
                // Saturation stays at red's 255 even though black has none, showing the click
                // moved brightness alone.
                Assert.Equal(255, Slider(dialog, "_saturation"));

                // The top of the bar is full brightness, within the bar's rounding.
                Ui.Click(bar, 10, -10);
                Assert.InRange(dialog.Colour.R, 254, 255);
                // With the hue and saturation of red kept, green and blue must both be zero.
                Assert.Equal(0, dialog.Colour.G + dialog.Colour.B);
            }
        }

        [Fact]
        public void RgbHsbAndAlphaSliders_SetTheColourAndEachOther()
        {
            using (ColourPickerDialog dialog = Open(Color.White))
            {
                SetSlider(dialog, "_red", 10);
                SetSlider(dialog, "_green", 20);
                SetSlider(dialog, "_blue", 30);
                // Color.Equals also compares how a colour was made, so this holds only if the
                // dialog hands back a colour built from ARGB values.
                Assert.Equal(Color.FromArgb(10, 20, 30), dialog.Colour);
                Assert.Equal(ColourConverter.RGBtoHSB(new ColourConverter.RGB(10, 20, 30)).Hue, Slider(dialog, "_hue"));

                // 85 is a third of 255, a hue of 120 degrees, which is pure green at full
                // saturation and brightness.
                SetSlider(dialog, "_hue", 85);
                SetSlider(dialog, "_saturation", 255);
                SetSlider(dialog, "_brightness", 255);
                Assert.Equal(Color.FromArgb(0, 255, 0), dialog.Colour);
                Assert.Equal(255, Slider(dialog, "_green"));
                Assert.Equal("#00FF00", Ui.Find<TextBox>(dialog, "_web").Text);

                // Alpha changes on its own and leaves the RGB part untouched.
                SetSlider(dialog, "_alpha", 128);
                Assert.Equal(Color.FromArgb(128, 0, 255, 0), dialog.Colour);
            }
        }

        [Fact]
        public void TypingAHexValue_SetsTheColourAndKeepsTheAlpha()
        {
            using (ColourPickerDialog dialog = Open(Color.FromArgb(100, 0, 0, 0)))
            {
                TextBox web = Ui.Find<TextBox>(dialog, "_web");
                // Only five hex digits, so the text is not a complete colour and the colour stays
                // as it was.
                web.Text = "#1E90F";
                Assert.Equal(Color.FromArgb(100, 0, 0, 0), dialog.Colour);
                web.Text = "#1E90FF";
                // The typed RGB value is applied while the alpha of 100 carries over from before.
                Assert.Equal(Color.FromArgb(100, 0x1E, 0x90, 0xFF), dialog.Colour);
                Assert.Equal(0x1E, Slider(dialog, "_red"));
            }
        }

        [Fact]
        public void ClickingASwatch_ChoosesItsColour()
        {
            using (ColourPickerDialog dialog = Open(Color.White))
            {
                // Each swatch keeps its colour in Tag, so the Crimson swatch is found by the
                // colour's name.
                Panel swatch = Ui.Find<Panel>(dialog, "_swatches").Controls.OfType<Panel>().First(p => ((Color)p.Tag).Name == "Crimson");
                Ui.Raise(swatch, "OnClick", EventArgs.Empty);
                // ToArgb is compared because Color.Crimson is a named colour and would not equal
                // an ARGB colour with the same value.
                Assert.Equal(Color.Crimson.ToArgb(), dialog.Colour.ToArgb());
                Assert.Equal("#DC143C", Ui.Find<TextBox>(dialog, "_web").Text);
            }
        }

        [Fact]
        public void OkAndCancel_CloseTheDialogWithTheirResult_AndApplicationModeOnlyExits()
        {
            // The same check runs once for each button, with a fresh dialog each time.
            foreach (var button in new[] { "_ok", "_cancel" })
            {
                ColourPickerDialog dialog = null;
                Ui.AnswerMessageBoxes(() => dialog = new ColourPickerDialog());
                using (dialog)
                {
                    dialog.Colour = Color.Teal;
                    // The handler runs once the dialog is on screen inside ShowDialog, so the
                    // click is what ends the modal loop and sets its result.
                    dialog.Shown += (s, e) => Ui.Find<Button>(dialog, button).PerformClick();
                    DialogResult result = dialog.ShowDialog();
                    Assert.Equal(button == "_ok" ? DialogResult.OK : DialogResult.Cancel, result);
                    // Cancel leaves the colour as set too, so reading Colour afterwards gives Teal
                    // either way.
                    Assert.Equal(Color.Teal.ToArgb(), dialog.Colour.ToArgb());
                }
            }

            // In application mode there is no OK button, and the cancel button turns into Exit.
            using (ColourPickerDialog dialog = Open(Color.White, RunningMode.Application))
            {
                Assert.False(Ui.Find<Button>(dialog, "_ok").Visible);
                Assert.Equal("Exit", Ui.Find<Button>(dialog, "_cancel").Text);
            }
        }

        [Fact]
        public void PickingFromTheDesktop_TakesThePixelUnderThePointer()
        {
            Color target = Color.FromArgb(12, 200, 34);
            // A borderless form filled with the target colour sits at a fixed screen spot, from
            // (1000, 800) to (1100, 900).
            using (Form other = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, Location = new Point(1000, 800), Size = new Size(100, 100), BackColor = target })
            using (ColourPickerDialog dialog = Open(Color.White))
            {
                other.Show();
                Ui.PumpUntil(() => false);
                // The pointer is put at the form's centre, so the pixel under it is the target
                // colour.
                Cursor.Position = new Point(1050, 850);

                RadioButton pick = Ui.Find<RadioButton>(dialog, "_pickDesktopColour");
                pick.PerformClick();
                // On failure the message shows the colour that was actually picked.
                Assert.True(Ui.PumpUntil(() => dialog.Colour.ToArgb() == target.ToArgb()), "picked " + dialog.Colour);

                // Unchecking the pick button ends desktop picking.
                pick.Checked = false;
                Color picked = dialog.Colour;
                Cursor.Position = new Point(10, 10);
                Ui.PumpUntil(() => false);
                // After the pointer moves elsewhere the colour must stay as it was, showing
                // picking has stopped.
                Assert.Equal(picked, dialog.Colour);
            }
        }
    }
}
