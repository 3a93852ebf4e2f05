using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TestView3._0;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TestView.Tests
{
    /// <summary>
    /// Runs one Form1 on a UI thread of its own for the whole run, as Program.Main does, and lets
    /// the tests act on it and its child windows through that thread.
    /// </summary>
    public static class Ui
    {
        private static Form1 main;

        public static string IniPath => Path.Combine(Application.StartupPath, "init.ini");

        public static Form1 Main
        {
            get
            {
                if (main == null)
                {
                    var ready = new ManualResetEvent(false);
                    var thread = new Thread(() =>
                    {
                        main = new Form1();
                        // Shown, not Load: under Mono, Load comes before the handle is made, and an Invoke made then runs on the calling thread
                        main.Shown += (s, e) => ready.Set();
                        Application.Run(main);
                    });
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.IsBackground = true;
                    thread.Start();
                    Assert.True(ready.WaitOne(30000), "Form1 did not load");
                }
                return main;
            }
        }

        public static T Run<T>(Func<T> func) => (T)Main.Invoke(func);

        public static void Do(Action action) => Main.Invoke(action);

        /// <summary>Calls a private member, a click handler say, on the UI thread.</summary>
        public static object Call(object target, string method, params object[] args)
        {
            var info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return Run(() => info.Invoke(target, args));
        }

        public static void Click(object target, string handler) => Call(target, handler, null, EventArgs.Empty);

        public static T Get<T>(object target, string field)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (info != null)
                    return (T)info.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        public static void WaitUntil(Func<bool> condition, string what, int milliseconds = 15000)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!Run(condition))
            {
                Assert.True(DateTime.Now < end, "timed out waiting for " + what);
                Thread.Sleep(50);
            }
        }

        /// <summary>The open window whose title is the given one, once it shows.</summary>
        public static Form WaitForm(string text, int milliseconds = 15000)
        {
            Form found = null;
            WaitUntil(() => (found = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == text)) != null, "window " + text, milliseconds);
            return found;
        }

        /// <summary>Closes what a failed test left open: its dialogs, then the given windows.</summary>
        public static void CloseAll(params Form[] windows) => Do(() =>
        {
            foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).Reverse().ToList())
                form.Close();
            foreach (var form in windows.Where(f => f != null && !f.IsDisposed))
                form.Close();
        });

        /// <summary>Shows a modal dialog from a UI handler, and acts on it once it is open.</summary>
        public static void WithDialog(string title, Action open, Action<Form> act)
        {
            Main.BeginInvoke(open);
            var dialog = WaitForm(title);
            Do(() => act(dialog));
        }
    }
}
