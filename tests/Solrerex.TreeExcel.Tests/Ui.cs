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
        private static readonly BlockingCollection<Action> sQueue = new BlockingCollection<Action>();
        private static Exception sThreadError;

        static Ui()
        {
            Thread thread = new Thread(() =>
            {
                // an exception in an event (paint, timer) is the step's error, as Mono would otherwise end the application
                Application.ThreadException += (s, e) => sThreadError = sThreadError ?? e.Exception;
                foreach (Action action in sQueue.GetConsumingEnumerable())
                {
                    action();
                }
            });
            thread.IsBackground = true;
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
                        sThreadError = null;
                        body();
                        if (sThreadError != null)
                        {
                            error = sThreadError;
                        }
                    }
                    catch (Exception ex)
                    {
                        error = sThreadError ?? ex;
                    }
                    finally
                    {
                        foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        {
                            form.Dispose();
                        }
                        done.Set();
                    }
                });
                Assert.True(done.Wait(TimeSpan.FromSeconds(60)), "UI step timed out");
            }
            if (error != null)
            {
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
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!form.Visible || !form.Modal || seen.Contains(form))
                    {
                        continue;
                    }
                    seen.Add(form);
                    if (form.GetType().Name.Contains("MessageBox"))
                    {
                        messages.Add(MessageText(form));
                        form.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        queue.Dequeue()(form);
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
            return messages;
        }

        private static string MessageText(Form box)
        {
            FieldInfo field = box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .FirstOrDefault(f => f.FieldType == typeof(string) && f.Name.IndexOf("text", StringComparison.OrdinalIgnoreCase) >= 0);
            return field?.GetValue(box) as string ?? box.Text;
        }

        /// <summary>The value of a (designer) field.</summary>
        public static T Field<T>(object owner, string name)
        {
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
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        public static void Pump()
        {
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
