// Test helpers: answers the modal dialogs a job opens, as a user would, and reaches the
// controls of a window by name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TemplateUtility.Tests
{
    /// <summary>
    /// Answers dialogs by polling on a Windows Forms timer every 50 ms. The timer ticks only while
    /// a message loop runs, such as the one a modal dialog runs. Each tick answers at most one
    /// visible, modal, unanswered form with the next queued step, so the steps must be given in the
    /// order the dialogs appear.
    /// </summary>
    internal sealed class DialogDriver : IDisposable
    {
        private readonly Queue<Action<Form>> answers;
        /// <summary>
        /// Keeps a form that is answered but still closing from taking a second step on a later
        /// tick.
        /// </summary>
        private readonly HashSet<Form> answered = new HashSet<Form>();
        private readonly Timer timer = new Timer();
        /// <summary>The text of each message box and the title of each other dialog answered.</summary>
        public readonly List<string> Seen = new List<string>();

        public DialogDriver(params Action<Form>[] steps)
        {
            answers = new Queue<Action<Form>>(steps);
            timer.Interval = 50;
            timer.Tick += Tick;
            timer.Start();
        }

        private void Tick(object sender, EventArgs e)
        {
            if (answers.Count == 0)
            {
                return;
            }
            // A dialog shown again, such as the password dialog after a mismatch, is answered again.
            answered.RemoveWhere(f => !f.Visible);
            // The forms are copied first because answering one can close it while
            // Application.OpenForms is being walked.
            List<Form> open = new List<Form>();
            foreach (Form f in Application.OpenForms)
            {
                open.Add(f);
            }
            foreach (Form f in open)
            {
                if (f.Modal && f.Visible && !f.IsDisposed && !answered.Contains(f))
                {
                    answered.Add(f);
                    // A form whose type has a private msgbox_text field is recorded by that text,
                    // and any other form by its title.
                    FieldInfo message = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Seen.Add(message != null ? (string)message.GetValue(f) : f.Text);
                    // Returning after one answer leaves the next dialog to the next tick.
                    answers.Dequeue()(f);
                    return;
                }
            }
        }

        public static Action<Form> Reply(DialogResult result)
        {
            // Setting DialogResult on a modal form closes it, and ShowDialog returns that result.
            return f => f.DialogResult = result;
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
            // Fails the test if fewer dialogs opened than steps were given.
            Assert.Empty(answers);
        }
    }

    internal static class Ui
    {
        public static T Find<T>(Control parent, string name) where T : Control
        {
            Control[] found = parent.Controls.Find(name, true);
            // The search is recursive, but the message lists only the names of the direct
            // children.
            if (found.Length == 0) throw new Exception(name + " not in " + string.Join(",", parent.Controls.Cast<Control>().Select(c => c.Name)));
            return (T)found[0];
        }

        public static ToolStripItem Tool(Control parent, string name)
        {
            return Find<ToolStrip>(parent, "toolbar").Items[name];
        }

        public static string Text(string key)
        {
            return Globalization.ResourceManager.GetString(key);
        }

        public static void Mouse(Control control, string handler, int x, int y)
        {
            // Calls a non-public Control method such as a mouse handler by its name, passing a
            // single left click at (x, y). No real input is sent.
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }
    }
}
