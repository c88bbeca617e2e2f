using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Solrerex.AOT.Tests
{
    /// <summary>Drives the program's forms on an STA thread with a WinForms message loop (Mono + Xvfb).</summary>
    internal static class Ui
    {
        /// <summary>
        /// Mono's WinForms classes are reached through private fields and methods by name.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        private static readonly object sLock = new object();
        private static Form sHost;

        /// <summary>
        /// One UI thread for the whole run: Mono's WindowsFormsSynchronizationContext posts to the first GUI thread,
        /// so every test body runs there, inside its message loop.
        /// </summary>
        private static Form Host
        {
            get
            {
                lock (sLock)
                {
                    // Created once under the lock. Every later call reuses the same UI thread.
                    if (sHost == null)
                    {
                        using (var ready = new ManualResetEventSlim())
                        {
                            var thread = new Thread(() =>
                            {
                                var host = new Form { ShowInTaskbar = false, Text = "test host" };
                                // Set on Load, when the host's handle exists, so BeginInvoke on it
                                // can be called as soon as Host returns.
                                host.Load += (s, e) => ready.Set();
                                sHost = host;
                                Application.Run(host);
                            });
                            // A background thread, so the run can end without the host being
                            // closed.
                            thread.IsBackground = true;
                            // WinForms needs a single-threaded apartment on its UI thread, for
                            // dialogs among others.
                            thread.SetApartmentState(ApartmentState.STA);
                            thread.Start();
                            ready.Wait();
                        }
                    }
                    return sHost;
                }
            }
        }

        public static void Run(Func<Task> body)
        {
            var done = new TaskCompletionSource<bool>();
            // An async Action. Exceptions are caught inside, because one escaping would reach the
            // message loop instead of the test.
            Host.BeginInvoke(new Action(async () =>
            {
                try
                {
                    await body();
                    done.SetResult(true);
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            }));
            // Waits up to 120 s. The timeout message lists the open forms, to show where the body
            // stopped.
            if (!((IAsyncResult)done.Task).AsyncWaitHandle.WaitOne(120000)) throw new TimeoutException("the UI test did not finish; open: " + OpenForms());
            // Rethrows the inner exception with its own stack, so the failing assertion is
            // reported rather than an AggregateException.
            if (done.Task.IsFaulted) ExceptionDispatchInfo.Capture(done.Task.Exception.InnerException).Throw();
        }

        public static async Task<T> WaitFor<T>(Func<T> probe, int timeoutMs = 20000) where T : class
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (true)
            {
                // The probe runs on the caller's context, which in Run is the UI thread, so it may
                // read controls.
                T value = probe();
                if (value != null) return value;
                if (DateTime.Now > end) throw new TimeoutException("waited in vain for " + typeof(T).Name + "; open: " + OpenForms());
                await Task.Delay(50);
            }
        }

        private static string OpenForms()
        {
            // MessageBoxForm and msgbox_text are Mono's internal names for a message box and its
            // text.
            return string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + (f.Visible ? "" : " (hidden)")
                + (f.GetType().Name == "MessageBoxForm" ? " '" + f.GetType().GetField("msgbox_text", Members).GetValue(f) + "'" : "")));
        }

        public static Task<T> WaitForForm<T>() where T : Form
        {
            return WaitFor(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible));
        }

        /// <summary>Waits for a message box, answers it (OK or Cancel) and returns its message.</summary>
        public static async Task<string> AnswerMessageBox(bool ok = true)
        {
            Form box = await WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible));
            string text = (string)box.GetType().GetField("msgbox_text", Members).GetValue(box);
            // Calls Mono's button handler directly, with a null sender.
            box.GetType().GetMethod(ok ? "OkClick" : "CancelClick", Members).Invoke(box, new object[] { null, EventArgs.Empty });
            // Gives the box time to close before the caller looks for the next one.
            await Task.Delay(50);
            return text;
        }

        public static T Get<T>(object owner, string name)
        {
            // owner may be a Type, for static fields. Base types are walked because GetField does
            // not return private fields declared in a base class.
            for (Type type = owner is Type t ? t : owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Members);
                if (field != null) return (T)field.GetValue(owner is Type ? null : owner);
            }
            throw new MissingMemberException(owner.GetType().Name, name);
        }

        /// <summary>Clicks a button from the message loop, so that a modal dialog it opens doesn't block the test.</summary>
        public static void Click(object owner, string name)
        {
            Button button = Get<Button>(owner, name);
            // Queued, because a direct PerformClick would block here inside a modal ShowDialog
            // until it was answered.
            button.BeginInvoke(new Action(button.PerformClick));
        }

        /// <summary>Waits for a FolderBrowserDialog, picks this folder and presses OK.</summary>
        public static async Task ChooseFolder(string folder)
        {
            // Mono shows a FolderBrowserDialog as a Form whose private field owner refers to the
            // dialog.
            Form form = await WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && Owner(f) is FolderBrowserDialog));
            var dialog = (FolderBrowserDialog)Owner(form);
            dialog.SelectedPath = folder;
            Get<Button>(dialog, "okButton").PerformClick();
        }

        private static object Owner(Form form)
        {
            return form.GetType().GetField("owner", Members)?.GetValue(form);
        }
    }
}
