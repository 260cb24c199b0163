// Stand-in for the host program, not the real product: it does the host's part and no more. It
// loads the add-in named in Toolbox.addin beside it, starts it, prints the ribbon it was given,
// opens the model file, tells the add-in that the document is open, runs each ribbon button (or
// external command of the manifest) named on the command line the way a click does, prints each
// result, makes the parameter edits named there as a user does in an element's properties, and
// saves the model.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: RevitHost <model.xml> [button or command name, or edit:<id>:<parameter>=<value> ...]");
                return 2;
            }
            string folder = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            XElement manifest = XDocument.Load(Path.Combine(folder, "Toolbox.addin")).Root;

            Autodesk.Revit.ApplicationServices.Application application = new Autodesk.Revit.ApplicationServices.Application();
            Ribbon ribbon = new Ribbon();
            UIControlledApplication controlled = new UIControlledApplication(ribbon, application);
            List<IExternalApplication> started = new List<IExternalApplication>();
            foreach (XElement addIn in manifest.Elements("AddIn").Where(a => (string)a.Attribute("Type") == "Application"))
            {
                IExternalApplication app = (IExternalApplication)create(folder, addIn.Element("Assembly").Value, addIn.Element("FullClassName").Value);
                controlled.ActiveAddInId = new AddInId(new Guid(addIn.Element("AddInId").Value));
                Console.WriteLine("[Host] OnStartup {0}: {1}", addIn.Element("Name").Value, app.OnStartup(controlled));
                started.Add(app);
            }
            printRibbon(ribbon);

            Document document = application.OpenDocumentFile(args[0]);
            Console.WriteLine("[Host] opened {0}", document.PathName);
            UIApplication uiApplication = new UIApplication(ribbon, application) { ActiveUIDocument = new UIDocument(document) };
            controlled.RaiseViewActivated(uiApplication, document, null, document.ActiveView);

            int failures = 0;
            foreach (string name in args.Skip(1))
            {
                if (name.StartsWith("edit:"))
                {
                    edit(document, name.Substring(5));
                    continue;
                }
                string assembly, className;
                if (!findCommand(ribbon, manifest, name, out assembly, out className))
                {
                    Console.WriteLine("[Host] no button or command named {0}", name);
                    failures++;
                    continue;
                }
                IExternalCommand command = (IExternalCommand)create(folder, assembly, className);
                string message = "";
                // The host shows a failed command's message and highlights the elements the
                // command put in this set. Here the set starts empty and is never read again, and
                // a non-empty message is printed after any result.
                Result result = command.Execute(new ExternalCommandData(uiApplication), ref message, new ElementSet());
                Console.WriteLine("[Host] {0}: {1}{2}", name, result, string.IsNullOrEmpty(message) ? "" : " (" + message + ")");
                if (result == Result.Failed)
                    failures++;
            }

            document.Save();
            Console.WriteLine("[Host] saved {0}", document.PathName);
            foreach (IExternalApplication app in started)
                app.OnShutdown(controlled);
            return failures == 0 ? 0 : 1;
        }

        /// <summary>A user's edit in the properties of an element, "id:parameter=value", committed as one transaction.</summary>
        private static void edit(Document document, string text)
        {
            string[] parts = text.Split(new[] { ':', '=' }, 3);
            Element element = document.GetElement(new ElementId(int.Parse(parts[0])));
            Parameter parameter = element.LookupParameter(parts[1]);
            using (Transaction transaction = new Transaction(document, "Edit " + parts[1]))
            {
                transaction.Start();
                switch (parameter.StorageType)
                {
                    // In the element's properties, a user types a length in the project's display
                    // units. Here the number goes to Parameter.Set unchanged, so it is taken in
                    // the host's internal units (feet for lengths).
                    case StorageType.Double: parameter.Set(double.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture)); break;
                    case StorageType.Integer: parameter.Set(int.Parse(parts[2])); break;
                    case StorageType.ElementId: parameter.Set(new ElementId(int.Parse(parts[2]))); break;
                    default: parameter.Set(parts[2]); break;
                }
                transaction.Commit();
            }
            Console.WriteLine("[Host] edit {0}: {1} = {2}", element.Id, parts[1], parts[2]);
        }

        /// <summary>Loads the assembly, by path as a button names it or beside the host, and creates the class.</summary>
        private static object create(string folder, string assembly, string className)
        {
            Assembly loaded = Assembly.LoadFrom(Path.IsPathRooted(assembly) ? assembly : Path.Combine(folder, assembly));
            Type type = loaded.GetType(className, true);
            return Activator.CreateInstance(type, true);
        }

        private static bool findCommand(Ribbon ribbon, XElement manifest, string name, out string assembly, out string className)
        {
            PushButton button = ribbon.Panels.SelectMany(p => p.Value.GetItems())
                .SelectMany(i => i is PulldownButton ? ((PulldownButton)i).GetItems().Cast<RibbonItem>() : new[] { i })
                .OfType<PushButton>().FirstOrDefault(b => b.Name == name);
            XElement command = manifest.Elements("AddIn").FirstOrDefault(a => (string)a.Attribute("Type") == "Command" && a.Element("Name").Value == name);
            assembly = button != null ? button.AssemblyName : command != null ? command.Element("Assembly").Value : null;
            className = button != null ? button.ClassName : command != null ? command.Element("FullClassName").Value : null;
            return assembly != null;
        }

        private static void printRibbon(Ribbon ribbon)
        {
            foreach (string tab in ribbon.Tabs)
                Console.WriteLine("[Ribbon] tab {0}", tab);
            foreach (KeyValuePair<string, RibbonPanel> panel in ribbon.Panels)
            {
                Console.WriteLine("[Ribbon] panel {0} on tab {1}, title \"{2}\"", panel.Value.Name, panel.Key, panel.Value.Title);
                foreach (RibbonItem item in panel.Value.GetItemsAndSeparators())
                    printItem(item, "  ");
            }
        }

        private static void printItem(RibbonItem item, string indent)
        {
            if (item is RibbonSeparator)
            {
                Console.WriteLine("[Ribbon] {0}----", indent);
                return;
            }
            PushButton button = item as PushButton;
            Console.WriteLine("[Ribbon] {0}{1} {2} \"{3}\"{4}{5}{6}", indent, item.GetType().Name, item.Name, item.ItemText,
                button != null ? " -> " + Path.GetFileName(button.AssemblyName) + " " + button.ClassName : "",
                string.IsNullOrEmpty(item.ToolTip) ? "" : " tooltip \"" + item.ToolTip + "\"",
                item.Image == null ? "" : string.Format(" icons {0}x{1}, {2}x{3}", item.Image.Width, item.Image.Height, item.LargeImage.Width, item.LargeImage.Height));
            if (item is PulldownButton)
                foreach (PushButton sub in ((PulldownButton)item).GetItems())
                    printItem(sub, indent + "  ");
        }
    }
}
