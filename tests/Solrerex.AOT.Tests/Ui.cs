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
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        public static void Run(Func<Task> body)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                var host = new Form { ShowInTaskbar = false, Text = "test host" };
                host.Load += async (s, e) =>
                {
                    try { await body(); }
                    catch (Exception ex) { error = ex; }
                    finally { host.Close(); }
                };
                Application.Run(host);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(120000)) throw new TimeoutException("the UI test did not finish");
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static async Task<T> WaitFor<T>(Func<T> probe, int timeoutMs = 20000) where T : class
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (true)
            {
                T value = probe();
                if (value != null) return value;
                if (DateTime.Now > end) throw new TimeoutException("waited in vain for " + typeof(T).Name);
                await Task.Delay(50);
            }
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
            box.GetType().GetMethod(ok ? "OkClick" : "CancelClick", Members).Invoke(box, new object[] { null, EventArgs.Empty });
            await Task.Delay(50);
            return text;
        }

        public static T Get<T>(object owner, string name)
        {
            for (Type type = owner is Type t ? t : owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Members);
                if (field != null) return (T)field.GetValue(owner is Type ? null : owner);
            }
            throw new MissingMemberException(owner.GetType().Name, name);
        }

        public static void Click(object owner, string button)
        {
            Get<Button>(owner, button).PerformClick();
        }
    }
}
