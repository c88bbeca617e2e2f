using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Solrerex.TreeExcel.Tests
{
    /// <summary>Runs test bodies on one WinForms thread; answers the modal dialogs a step opens.</summary>
    internal static class Ui
    {
        /// <summary>
        /// Steps queued here run one at a time on the single UI thread.
        /// </summary>
        private static readonly BlockingCollection<Action> sQueue = new BlockingCollection<Action>();
        /// <summary>
        /// This holds the first error raised in an event during the current step, and each step
        /// resets it.
        /// </summary>
        private static Exception sThreadError;

        /// <summary>Where the control's error log goes (Log/yyyy/MM/… under it).</summary>
        public static readonly string LogFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "treeexcel-tests-" + Guid.NewGuid().ToString("N"));

        /// <summary>The errors the control has logged so far.</summary>
        public static string ErrorLog()
        {
            string folder = System.IO.Path.Combine(LogFolder, "Log");
            // RunLog and AutoUpdate files are skipped, so only error logs are read. The result is
            // empty if nothing has been logged.
            return System.IO.Directory.Exists(folder)
                ? string.Join("\n", System.IO.Directory.GetFiles(folder, "*", System.IO.SearchOption.AllDirectories).Where(f => !f.Contains("RunLog") && !f.Contains("AutoUpdate")).Select(System.IO.File.ReadAllText))
                : "";
        }

        static Ui()
        {
            // The log path is set before any control runs, so every error goes under LogFolder.
            Solrerex.EvneVan.Utility.Logger.SetAppPath(LogFolder, 0);
            Thread thread = new Thread(() =>
            {
                // an exception in an event (paint, timer) is the step's error, as Mono would otherwise end the application
                Application.ThreadException += (s, e) => sThreadError = sThreadError ?? e.Exception;
                // This call blocks waiting for steps, and the loop runs as long as the process.
                foreach (Action action in sQueue.GetConsumingEnumerable())
                {
                    action();
                }
            });
            // The thread is a background thread, so the test process can exit although this loop
            // never ends.
            thread.IsBackground = true;
            // WinForms dialogs and the clipboard need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action body)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                sQueue.Add(() =>
                {
                    try
                    {
                        // The reset keeps an earlier step's event error from being reported here.
                        sThreadError = null;
                        body();
                        if (sThreadError != null)
                        {
                            error = sThreadError;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The event error is preferred, as it was raised first and may have caused
                        // the exception.
                        error = sThreadError ?? ex;
                    }
                    finally
                    {
                        // Every open form is disposed so no step leaves forms or dialogs for the
                        // next. ToList is used because disposing changes OpenForms.
                        foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        {
                            form.Dispose();
                        }
                        // This is set in finally, so the waiting test thread is released even when
                        // the step throws.
                        done.Set();
                    }
                });
                // After a timeout the UI thread may still be running the step, and later steps
                // queue behind it.
                Assert.True(done.Wait(TimeSpan.FromSeconds(60)), "UI step timed out");
            }
            if (error != null)
            {
                // The error is rethrown on the test thread, wrapping the original so its stack is
                // kept.
                throw new Exception(error.Message, error);
            }
        }

        /// <summary>Runs a step; each modal form it opens is given to answer (in turn) and must be closed by it.
        /// Returns the texts of the message boxes shown (answered OK).</summary>
        public static List<string> WithDialogs(Action step, params Action<Form>[] answers)
        {
            List<string> messages = new List<string>();
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            HashSet<Form> seen = new HashSet<Form>();
            Exception answerError = null;
            // Dialogs still open 20 seconds after the step started are closed by force.
            DateTime deadline = DateTime.Now.AddSeconds(20);
            // A WinForms timer ticks on the UI thread, inside a modal dialog's message loop, so it
            // sees dialogs while step() is blocked.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!form.Visible || !form.Modal)
                    {
                        continue;
                    }
                    if (seen.Contains(form))
                    {
                        // a dialog its answer left open: closed at the deadline so that the step ends
                        if (DateTime.Now > deadline)
                        {
                            answerError = answerError ?? new TimeoutException("dialog left open: " + form.Text);
                            form.Hide();
                        }
                        continue;
                    }
                    seen.Add(form);
                    // Message boxes are matched by type name and answered OK; they never take an
                    // entry from the answers.
                    if (form.GetType().Name.Contains("MessageBox"))
                    {
                        messages.Add(MessageText(form));
                        form.DialogResult = DialogResult.OK;
                    }
                    else if (queue.Count == 0)
                    {
                        answerError = answerError ?? new InvalidOperationException("unexpected dialog: " + form.Text);
                        // Hiding ends the modal loop, so the step returns and the error can be
                        // thrown.
                        form.Hide();
                    }
                    else
                    {
                        // answered from the message loop, so that a prompt the answer brings is answered too
                        Action<Form> answer = queue.Dequeue();
                        Form dialog = form;
                        dialog.BeginInvoke((Action)(() =>
                        {
                            try
                            {
                                answer(dialog);
                            }
                            catch (Exception ex)
                            {
                                answerError = answerError ?? ex;
                                dialog.Hide();
                            }
                        }));
                    }
                }
            };
            timer.Start();
            try
            {
                step();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            // Answer errors are thrown only after the step has returned, with the prompts seen so
            // far.
            if (answerError != null)
            {
                throw new Exception("dialog: " + answerError.Message + " (prompts: " + string.Join("|", messages) + ")", answerError);
            }
            return messages;
        }

        private static string MessageText(Form box)
        {
            // This takes the first private string field whose name contains "text", and falls back
            // to the title.
            FieldInfo field = box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .FirstOrDefault(f => f.FieldType == typeof(string) && f.Name.IndexOf("text", StringComparison.OrdinalIgnoreCase) >= 0);
            return field?.GetValue(box) as string ?? box.Text;
        }

        /// <summary>The value of a (designer) field.</summary>
        public static T Field<T>(object owner, string name)
        {
            // Base types are walked because GetField does not return private fields declared in a
            // base class.
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>A mouse click on a control.</summary>
        public static void Click(Control control)
        {
            // Only OnClick is raised, with no mouse down or up.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>Calls a control's protected event method (OnMouseDown, OnKeyDown, …) as Windows would.</summary>
        public static void Raise(Control control, string method, EventArgs e)
        {
            // The method is looked up by the exact runtime type of e, so an EventArgs subclass
            // must match the overload.
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        public static void Pump()
        {
            // There are five passes of message handling, about 50 ms with the sleeps.
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
