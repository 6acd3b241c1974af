using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using E1UCApp;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    sealed class ModuleInitializerAttribute : Attribute { }
}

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
        /// <summary>The file the next file dialog answers with.</summary>
        public static string NextFile;
        /// <summary>Acts on each of the program's own modal dialogs (Preferences, StreamSettings).</summary>
        public static Action<Form> OnDialog;
        static readonly HashSet<Form> seen = new HashSet<Form>();
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public static string Dir => Path.GetDirectoryName(typeof(E1UCApp.E1UC).Assembly.Location);

        /// <summary>
        /// Before the first call into the board stand-in: two boards, each its own system, and the
        /// Log folder that the build puts beside E1UCApp.exe (the tests run the exe from here).
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Init()
        {
            Environment.SetEnvironmentVariable("E1UC_BOARDS", "2");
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
                else if (type == "DialogForm" && seen.Add(f))
                {
                    // A file dialog: type the file's name and press Open or Save, or Cancel.
                    var dialog = f.GetType().GetField("owner", Any).GetValue(f);
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(dialog)).Text = NextFile;
                    ((Button)typeof(FileDialog).GetField(NextFile == null ? "cancelButton" : "openSaveButton", Any).GetValue(dialog)).PerformClick();
                }
                else if (f.Modal && f.GetType().Namespace == "E1UCApp" && seen.Add(f))
                    OnDialog?.Invoke(f);
            }
        }

        public static void Pump(int ms)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(10); }
        }

        /// <summary>A new file name in the temp folder (no file is made).</summary>
        public static string TempFile(string extension) => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);

        public static bool WaitFor(Func<bool> done, int ms)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (!done() && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(20); }
            return done();
        }

        /// <summary>Tags every picture the program takes from its resources with its name.</summary>
        public static void TagImages()
        {
            var res = typeof(E1UCApp.E1UC).Assembly.GetType("E1UCApp.Properties.Resources");
            res.GetField("resourceMan", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Tagging(res.Assembly));
        }

        class Tagging : System.Resources.ResourceManager
        {
            public Tagging(Assembly a) : base("E1UCApp.Properties.Resources", a) { }
            public override object GetObject(string name, System.Globalization.CultureInfo culture)
            {
                object o = base.GetObject(name, culture);
                if (o is System.Drawing.Image image) image.Tag = name;
                return o;
            }
        }

        public static string Tag(PictureBox box) => box.Image?.Tag as string;

        public static T Open<T>() where T : Form => Application.OpenForms.OfType<T>().Last();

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
