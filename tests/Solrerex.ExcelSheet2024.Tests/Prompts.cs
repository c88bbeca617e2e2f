using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Solrerex.ExcelSheet2024.Tests
{
    /// <summary>
    /// Answers the message boxes the editor opens while an action runs (closing one answers Cancel) and keeps their
    /// texts, so prompts can be checked without a person at the screen.
    /// </summary>
    internal static class Prompts
    {
        /// <summary>Runs an action that opens a modal form T, and fills and confirms that form while it shows.</summary>
        internal static void Fill<T>(Action action, Action<T> fill) where T : Form
        {
            // The timer ticks on the UI thread, so it fires inside the modal loop that the action
            // starts and can reach the dialog.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Only a visible form counts; one that is created but not yet shown is passed
                // over.
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null)
                {
                    // The timer is stopped before fill runs, so a tick during fill's own work
                    // doesn't fill the form a second time.
                    timer.Stop();
                    fill(form);
                }
            };
            timer.Start();
            try
            {
                action();
                Host.Pump();
            }
            finally
            {
                // The timer is stopped even when no form of type T ever opened.
                timer.Stop();
                timer.Dispose();
            }
        }

        internal static List<string> Answer(Action action, bool isOK = false)
        {
            var texts = new List<string>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Any form whose type name contains "MessageBox" counts. Its text is all of its
                // private string fields joined by spaces.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                {
                    texts.Add(string.Join(" ", form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                        .Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(form) as string)));
                    if (isOK)
                    {
                        // Setting DialogResult ends the modal loop with OK, while Close answers
                        // Cancel.
                        form.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        form.Close();
                    }
                }
            };
            timer.Start();
            try
            {
                action();
                Host.Pump();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return texts;
        }
    }
}
