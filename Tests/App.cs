using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using E1UCApp;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace E1UC.Tests
{
    /// <summary>
    /// Drives the program's forms as a person would: on one UI thread, answering every message box
    /// and file dialog from a timer, and reaching the forms' private handlers by name.
    /// </summary>
    static class App
    {
        public static readonly List<string> Messages = new List<string>();
        public static DialogResult Answer = DialogResult.OK;
        public static string NextFile;
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public static string Dir => Path.GetDirectoryName(typeof(E1UCApp.E1UC).Assembly.Location);

        static App()
        {
            // The build puts Log/ beside E1UCApp.exe; the tests run the exe from their own folder.
            Directory.CreateDirectory(Path.Combine(Dir, "Log"));
        }

        public static void Run(Action action)
        {
            Exception error = null;
            var t = new Thread(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) => Dismiss();
                timer.Start();
                try { action(); } catch (Exception ex) { error = ex; }
                timer.Dispose();
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
            if (error != null) throw new Exception("UI thread failed", error);
        }

        static void Dismiss()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                string type = f.GetType().Name;
                if (type == "MessageBoxForm")
                {
                    Messages.Add((string)f.GetType().GetField("msgbox_text", Any).GetValue(f));
                    f.DialogResult = Answer;
                }
                else if (type == "FileDialogForm")
                {
                    Console.WriteLine("FDF fields: " + string.Join(",", f.GetType().GetFields(Any).Select(x => x.Name + ":" + x.FieldType.Name)));
                    f.DialogResult = DialogResult.Cancel;
                }
            }
        }

        public static void Pump(int ms)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(10); }
        }

        public static E1UCApp.E1UC Start()
        {
            var form = new E1UCApp.E1UC();
            form.Show();
            Pump(300);
            return form;
        }

        public static void Stop(Form form)
        {
            form.Close();
            Pump(100);
        }

        public static object Call(object o, string method, params object[] args) =>
            o.GetType().GetMethods(Any).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(o, args);

        public static T Get<T>(object o, string field) => (T)o.GetType().GetField(field, Any).GetValue(o);

        public static void Set(object o, string field, object value) => o.GetType().GetField(field, Any).SetValue(o, value);
    }
}
