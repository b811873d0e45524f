using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalsaDex.Tests
{
    /// <summary>
    /// Drives real forms the way a user does: answers message boxes, finds controls by their
    /// designer names and raises the mouse events that their designer-wired handlers listen to.
    /// </summary>
    static class Ui
    {
        /// <summary>Runs the action, answering with OK each message box it shows and then running answered; returns their texts.</summary>
        public static List<string> AnswerMessageBoxes(Action action, Action answered = null)
        {
            List<string> texts = new List<string>();
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        box.Close();
                        answered?.Invoke();
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        /// <summary>
        /// Runs the action, which shows modal forms, while the steps act on the forms it opens in
        /// turn: each step is offered every open form until it returns true for one.
        /// </summary>
        public static void WithModals(Action action, params Func<Form, bool>[] steps)
        {
            int next = 0;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    if (next >= steps.Length) return;
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                    {
                        if (steps[next](form)) { next++; break; }
                    }
                };
                timer.Start();
                action();
            }
            Assert.Equal(steps.Length, next);
        }

        /// <summary>A step that answers a message box with OK.</summary>
        public static bool MessageBox(Form form)
        {
            if (form.GetType().Name != "MessageBoxForm") return false;
            form.Close();
            return true;
        }

        /// <summary>Shows the control in a form of its own, as a host window does.</summary>
        public static Form Host(Control control, int width = 800, int height = 600)
        {
            Form host = new Form { Width = width, Height = height };
            control.Dock = DockStyle.Fill;
            host.Controls.Add(control);
            host.Show();
            Application.DoEvents();
            return host;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>Presses and releases the left button at (x, y) on the control.</summary>
        public static void Click(Control control, int x, int y)
        {
            MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
            Raise(control, "OnMouseDown", args);
            Raise(control, "OnMouseUp", args);
        }

        public static void Raise(Control control, string onEvent, EventArgs args)
        {
            control.GetType().GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { args });
        }

        /// <summary>Lets the message loop run until the condition holds or two seconds pass.</summary>
        public static bool PumpUntil(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(2);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return condition();
        }
    }
}
