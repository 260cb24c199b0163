using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Toolbox.Tests
{
    /// <summary>Starts the add-in and runs its commands the way RevitHost does.</summary>
    public sealed class Host
    {
        private static Host s_started;

        public readonly Autodesk.Revit.ApplicationServices.Application Application = new Autodesk.Revit.ApplicationServices.Application();
        public readonly Ribbon Ribbon = new Ribbon();
        public readonly UIControlledApplication Controlled;
        public readonly string Folder = Path.GetDirectoryName(typeof(Host).Assembly.Location);
        public Document Document;
        public UIApplication UIApplication;

        private Host()
        {
            Controlled = new UIControlledApplication(Ribbon, Application) { ActiveAddInId = new AddInId(new Guid("2C6F7B7E-5D0A-4C8E-9E33-7B1F0B9A4D21")) };
            IExternalApplication loader = (IExternalApplication)create("bravezo.dll", "Bimtools.Loader.BimtoolsLoader");
            StartupResult = loader.OnStartup(Controlled);
        }

        public Result StartupResult { get; private set; }

        /// <summary>The add-in started once for the test run.</summary>
        public static Host Started { get { return s_started ?? (s_started = new Host()); } }

        /// <summary>Opens a model given as XML text, and tells the add-in.</summary>
        public Document open(string model)
        {
            string path = Path.Combine(Path.GetTempPath(), "toolbox_test_" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(path, model);
            Document = Application.OpenDocumentFile(path);
            UIApplication = new UIApplication(Ribbon, Application) { ActiveUIDocument = new UIDocument(Document) };
            Controlled.RaiseViewActivated(UIApplication, Document, null, Document.ActiveView);
            return Document;
        }

        /// <summary>Runs the command of the ribbon button with that name; picks are read from the given lines.</summary>
        public Result run(string buttonName, string input = "")
        {
            PushButton button = Ribbon.Panels.SelectMany(p => p.Value.GetItems())
                .SelectMany(i => i is PulldownButton ? ((PulldownButton)i).GetItems().Cast<RibbonItem>() : new[] { i })
                .OfType<PushButton>().Single(b => b.Name == buttonName);
            return execute((IExternalCommand)create(button.AssemblyName, button.ClassName), input);
        }

        public Result execute(IExternalCommand command, string input = "")
        {
            TextReader stdin = Console.In;
            Console.SetIn(new StringReader(input));
            try
            {
                string message = "";
                return command.Execute(new ExternalCommandData(UIApplication), ref message, new ElementSet());
            }
            finally
            {
                Console.SetIn(stdin);
            }
        }

        /// <summary>Sets the user's language setting until disposed, then puts the old one back.</summary>
        public static IDisposable language(string code)
        {
            object old = setLanguage(code);
            return new Restore(() => setLanguage(old));
        }

        private static object setLanguage(object code)
        {
            using (Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\BrareRio\BiMTOOLS\2014\General\Konfiguration"))
            {
                object old = k.GetValue("Language");
                if (code == null)
                    k.DeleteValue("Language", false);
                else
                    k.SetValue("Language", code);
                return old;
            }
        }

        private sealed class Restore : IDisposable
        {
            private readonly Action m_action;
            public Restore(Action action) { m_action = action; }
            public void Dispose() { m_action(); }
        }

        private object create(string assembly, string className)
        {
            Assembly loaded = Assembly.LoadFrom(Path.Combine(Folder, Path.GetFileName(assembly)));
            return Activator.CreateInstance(loaded.GetType(className, true), true);
        }
    }

    /// <summary>
    /// Puts a stand-in for the desktop's file opener first on the PATH while it is alive; it
    /// notes the file it is asked to open.
    /// </summary>
    public sealed class Opener : IDisposable
    {
        private readonly string m_path = Environment.GetEnvironmentVariable("PATH");
        private readonly string m_log;

        public Opener()
        {
            string dir = Path.Combine(Path.GetTempPath(), "toolbox_open_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string opener = Path.Combine(dir, "xdg-open");
            File.WriteAllText(opener, "#!/bin/sh\nprintf '%s' \"$1\" > \"$0.tmp\" && mv \"$0.tmp\" \"$0.log\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + opener).WaitForExit();
            m_log = opener + ".log";
            Environment.SetEnvironmentVariable("PATH", dir + ":" + m_path);
        }

        /// <summary>The file opened, or null when none was.</summary>
        public string Opened
        {
            get
            {
                for (int i = 0; i < 50 && !File.Exists(m_log); i++)
                    System.Threading.Thread.Sleep(100);
                return File.Exists(m_log) ? File.ReadAllText(m_log) : null;
            }
        }

        public void Dispose() { Environment.SetEnvironmentVariable("PATH", m_path); }
    }

    /// <summary>Answers the modal dialogs shown while it is alive, from a timer, as a user would click.</summary>
    public sealed class Dialogs : IDisposable
    {
        private readonly Timer m_timer = new Timer { Interval = 100 };

        /// <summary>The titles of the dialogs answered.</summary>
        public readonly System.Collections.Generic.List<string> Seen = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Each time a dialog is open, hands it to the answer, which may set its fields and returns
        /// the button to click: its AcceptButton or CancelButton.
        /// </summary>
        public Dialogs(Func<Form, IButtonControl> answer)
        {
            m_timer.Tick += (s, e) =>
            {
                Form form = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (form == null)
                    return;
                Seen.Add(form.Text);
                answer(form).PerformClick();
            };
            m_timer.Start();
        }

        public void Dispose() { m_timer.Dispose(); }

        public static IButtonControl ok(Form form) { return form.AcceptButton; }

        /// <summary>The controls of the dialog, nested ones too.</summary>
        public static System.Collections.Generic.IEnumerable<Control> controls(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(controls(c)));
        }

        public static IButtonControl cancel(Form form) { return form.CancelButton; }
    }
}
