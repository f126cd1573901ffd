using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Timer = System.Windows.Forms.Timer;

// The window tests share one window thread and the language and drive settings are static: one
// test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ELLATROBLDConfigurator.Tests
{
    /// <summary>
    /// One thread owns every window the tests open and pumps its messages while the test thread
    /// waits, so timers and the program's Invoke calls from its worker threads are served as in
    /// the running program. Run hands it work (an exception that escapes the message loop fails
    /// the next Run); Answer also answers every modal window that the work opens. The rest reaches
    /// private members by reflection.
    /// </summary>
    public static class Ui
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly object Gate = new object();
        private static Control invoker;
        private static Exception escaped;

        /// <summary>
        /// Starts the window thread on first use (not in a static initializer, which that thread
        /// would wait for).
        /// </summary>
        private static Control Invoker
        {
            get
            {
                lock (Gate)
                {
                    return invoker ?? (invoker = Start());
                }
            }
        }

        public static T Run<T>(Func<T> work)
        {
            T result = default(T);
            ExceptionDispatchInfo error = null;
            Exception lost = Interlocked.Exchange(ref escaped, null);
            if (lost != null)
            {
                throw new InvalidOperationException("An exception left the window thread's message loop", lost);
            }
            IAsyncResult call = Invoker.BeginInvoke((MethodInvoker)(() =>
            {
                try
                {
                    result = work();
                }
                catch (Exception e)
                {
                    error = ExceptionDispatchInfo.Capture(e);
                }
            }));
            if (!call.AsyncWaitHandle.WaitOne(TimeSpan.FromMinutes(1)))
            {
                throw new TimeoutException("The window thread is still busy with the work after a minute");
            }
            error?.Throw();
            return result;
        }

        public static void Run(Action work)
        {
            Run(() =>
            {
                work();
                return 0;
            });
        }

        /// <summary>
        /// Runs work on the window thread and answers each modal window it opens: look sees the
        /// window first, then it is closed with answer. Returns a message box's text, or the type
        /// name of another window, for each.
        /// </summary>
        public static List<string> Answer(DialogResult answer, Action work, Action<Form> look = null)
        {
            List<string> seen = new List<string>();
            Run(() =>
            {
                using (Timer timer = new Timer { Interval = 50 })
                {
                    timer.Tick += (sender, e) =>
                    {
                        foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToArray())
                        {
                            look?.Invoke(form);
                            seen.Add(Get(form, "msgbox_text") as string ?? form.GetType().Name);
                            form.DialogResult = answer;
                        }
                    };
                    timer.Start();
                    work();
                }
            });
            return seen;
        }

        /// <summary>
        /// Waits, with the window thread free, until done (asked on that thread) or the time-out.
        /// </summary>
        public static bool WaitFor(Func<bool> done, int timeoutMs = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!Run(done))
            {
                if (watch.ElapsedMilliseconds > timeoutMs)
                {
                    return false;
                }
                Thread.Sleep(50);
            }
            return true;
        }

        public static object Get(object target, string name)
        {
            return Field(target.GetType(), name)?.GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            Field(target.GetType(), name).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethods(Any).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                if (method != null)
                {
                    try
                    {
                        return method.Invoke(target, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
            }
            throw new MissingMethodException(target.GetType().Name, name);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        private static FieldInfo Field(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Any);
                if (field != null)
                {
                    return field;
                }
            }
            return null;
        }

        private static Control Start()
        {
            Control control = null;
            using (ManualResetEventSlim ready = new ManualResetEventSlim())
            {
                Thread thread = new Thread(() =>
                {
                    try
                    {
                        // As Program.Main does before it builds the main window.
                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault(false);
                        control = new Control();
                        IntPtr handle = control.Handle;
                    }
                    catch (Exception e)
                    {
                        escaped = e;
                        return;
                    }
                    finally
                    {
                        ready.Set();
                    }
                    while (true)
                    {
                        try
                        {
                            Application.Run();
                        }
                        catch (Exception e)
                        {
                            escaped = e;
                        }
                    }
                });
                thread.IsBackground = true;
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                ready.Wait();
            }
            if (escaped != null)
            {
                throw new InvalidOperationException("The window thread did not start", escaped);
            }
            return control;
        }
    }
}
