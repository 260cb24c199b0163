// Stand-in for the host's UI API (Revit 2014 era), not the real product. The ribbon is a plain
// list of panels and items that RevitHost prints; TaskDialog prints to the console; picks read one
// line of standard input each, where an empty line or the end of input is the user's Esc.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public enum Result { Cancelled = 1, Succeeded = 0, Failed = -1 }
    public enum Tab { AddIns, Analyze }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    /// <summary>The tabs and panels an add-in created; shared by the start-up and the command applications.</summary>
    public partial class Ribbon
    {
        public readonly List<string> Tabs = new List<string>();
        public readonly List<KeyValuePair<string, RibbonPanel>> Panels = new List<KeyValuePair<string, RibbonPanel>>();

        public IList<RibbonPanel> GetRibbonPanels(string tabName)
        {
            return Panels.Where(p => p.Key == tabName).Select(p => p.Value).ToList();
        }
    }

    public partial class UIControlledApplication
    {
        public UIControlledApplication(Ribbon ribbon, ApplicationServices.Application application)
        {
            Ribbon = ribbon;
            ControlledApplication = application;
        }

        public Ribbon Ribbon { get; private set; }
        public ApplicationServices.Application ControlledApplication { get; private set; }

        public event EventHandler<Events.ViewActivatedEventArgs> ViewActivated;

        public void CreateRibbonTab(string tabName)
        {
            if (Ribbon.Tabs.Contains(tabName))
                throw new Exceptions.ArgumentException("A tab with the name " + tabName + " already exists.");
            Ribbon.Tabs.Add(tabName);
        }

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            if (!Ribbon.Tabs.Contains(tabName))
                throw new Exceptions.ArgumentException("There is no tab " + tabName + ".");
            return addPanel(tabName, panelName);
        }

        public RibbonPanel CreateRibbonPanel(Tab tab, string panelName)
        {
            return addPanel(tab.ToString(), panelName);
        }

        public IList<RibbonPanel> GetRibbonPanels(string tabName)
        {
            return Ribbon.GetRibbonPanels(tabName);
        }

        /// <summary>Called by the host when a view of a document becomes active.</summary>
        public void RaiseViewActivated(UIApplication sender, Document document, View previous, View current)
        {
            if (ViewActivated != null)
                ViewActivated(sender, new Events.ViewActivatedEventArgs(document, previous, current));
        }

        private RibbonPanel addPanel(string tabName, string panelName)
        {
            RibbonPanel panel = new RibbonPanel(panelName);
            Ribbon.Panels.Add(new KeyValuePair<string, RibbonPanel>(tabName, panel));
            return panel;
        }
    }

    public partial class UIApplication
    {
        private readonly Ribbon m_ribbon;

        public UIApplication(Ribbon ribbon, ApplicationServices.Application application)
        {
            m_ribbon = ribbon;
            Application = application;
        }

        public ApplicationServices.Application Application { get; private set; }
        public UIDocument ActiveUIDocument { get; set; }

        public IList<RibbonPanel> GetRibbonPanels(string tabName)
        {
            return m_ribbon.GetRibbonPanels(tabName);
        }
    }

    public partial class UIDocument
    {
        public UIDocument(Document document)
        {
            Document = document;
            Selection = new Selection.Selection(document);
        }

        public Document Document { get; private set; }
        public Selection.Selection Selection { get; private set; }

        public View ActiveView
        {
            get { return Document.ActiveView; }
            set
            {
                if (Document.IsModifiable)
                    throw new Exceptions.InvalidOperationException("The active view cannot be changed inside a transaction.");
                Document.ActiveView = value;
            }
        }
    }

    public partial class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; private set; }
    }

    public partial class RibbonItemData
    {
        protected RibbonItemData(string name, string text) { Name = name; Text = text; }
        public string Name { get; private set; }
        public string Text { get; set; }
        public string ToolTip { get; set; }
        /// <summary>
        /// Images are System.Drawing images in this stub, whereas Revit's ribbon item data and
        /// items take WPF ImageSource values.
        /// </summary>
        public System.Drawing.Image Image { get; set; }
        public System.Drawing.Image LargeImage { get; set; }
    }

    public partial class ButtonData : RibbonItemData
    {
        protected ButtonData(string name, string text) : base(name, text) { }
    }

    public partial class PushButtonData : ButtonData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text)
        {
            AssemblyName = assemblyName;
            ClassName = className;
        }
        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
    }

    public partial class PulldownButtonData : ButtonData
    {
        public PulldownButtonData(string name, string text) : base(name, text) { }
    }

    public partial class SplitButtonData : PulldownButtonData
    {
        public SplitButtonData(string name, string text) : base(name, text) { }
    }

    public partial class RibbonItem
    {
        internal RibbonItem(RibbonItemData data)
        {
            Name = data.Name;
            ItemText = data.Text;
            ToolTip = data.ToolTip;
            Image = data.Image;
            LargeImage = data.LargeImage;
        }
        public string Name { get; private set; }
        public string ItemText { get; set; }
        public string ToolTip { get; set; }
        public System.Drawing.Image Image { get; set; }
        public System.Drawing.Image LargeImage { get; set; }
        public bool Enabled { get; set; } = true;
    }

    public partial class PushButton : RibbonItem
    {
        internal PushButton(PushButtonData data) : base(data)
        {
            AssemblyName = data.AssemblyName;
            ClassName = data.ClassName;
        }
        public string AssemblyName { get; private set; }
        public string ClassName { get; private set; }
    }

    public partial class PulldownButton : RibbonItem
    {
        private readonly List<PushButton> m_buttons = new List<PushButton>();
        internal PulldownButton(PulldownButtonData data) : base(data) { }

        public PushButton AddPushButton(PushButtonData data)
        {
            PushButton button = new PushButton(data);
            m_buttons.Add(button);
            return button;
        }

        public IList<PushButton> GetItems() { return m_buttons.ToList(); }
    }

    public partial class SplitButton : PulldownButton
    {
        internal SplitButton(SplitButtonData data) : base(data) { }
        public bool IsSynchronizedWithCurrentItem { get; set; } = true;

        private PushButton m_current;
        public PushButton CurrentButton
        {
            get { return m_current ?? GetItems().FirstOrDefault(); }
            set { m_current = value; }
        }
    }

    /// <summary>A separator between two ribbon items.</summary>
    public partial class RibbonSeparator : RibbonItem
    {
        internal RibbonSeparator() : base(new PulldownButtonData("", "")) { }
    }

    public partial class RibbonPanel
    {
        private readonly List<RibbonItem> m_items = new List<RibbonItem>();

        internal RibbonPanel(string name) { Name = name; Title = name; }
        public string Name { get; private set; }
        public string Title { get; set; }

        public RibbonItem AddItem(RibbonItemData data)
        {
            RibbonItem item;
            if (data is PushButtonData)
                item = new PushButton((PushButtonData)data);
            else if (data is SplitButtonData)
                item = new SplitButton((SplitButtonData)data);
            else if (data is PulldownButtonData)
                item = new PulldownButton((PulldownButtonData)data);
            else
                throw new Exceptions.ArgumentException("Unknown ribbon item data.");
            if (m_items.Any(i => i.Name == data.Name && !(i is RibbonSeparator)))
                throw new Exceptions.ArgumentException("An item named " + data.Name + " is already on the panel.");
            m_items.Add(item);
            return item;
        }

        public void AddSeparator() { m_items.Add(new RibbonSeparator()); }

        /// <summary>The items without separators, as the host's API returns them.</summary>
        public IList<RibbonItem> GetItems() { return m_items.Where(i => !(i is RibbonSeparator)).ToList(); }

        /// <summary>The items and separators in their order, for printing the panel.</summary>
        public IList<RibbonItem> GetItemsAndSeparators() { return m_items.ToList(); }
    }

    public enum TaskDialogIcon { TaskDialogIconNone, TaskDialogIconWarning, TaskDialogIconError, TaskDialogIconInformation, TaskDialogIconShield }

    [Flags]
    public enum TaskDialogCommonButtons { None = 0, Ok = 1, Yes = 2, No = 4, Cancel = 8, Retry = 16, Close = 32 }

    public enum TaskDialogResult { None = 0, Ok = 1, Cancel = 2, Retry = 4, Yes = 6, No = 7, Close = 8 }

    /// <summary>Prints the dialog to the console and answers with its first button.</summary>
    public partial class TaskDialog
    {
        public TaskDialog(string title) { Title = title; }
        public string Title { get; set; }
        public TaskDialogIcon MainIcon { get; set; }
        public bool TitleAutoPrefix { get; set; }
        public bool AllowCancellation { get; set; }
        public string MainInstruction { get; set; }
        public string MainContent { get; set; }
        public string ExpandedContent { get; set; }
        public TaskDialogCommonButtons CommonButtons { get; set; }

        public TaskDialogResult Show()
        {
            Console.WriteLine("[TaskDialog] " + Title + ": " + string.Join(" | ",
                new[] { MainInstruction, MainContent, ExpandedContent }.Where(s => !string.IsNullOrEmpty(s))));
            // Nothing is shown or waited for here. A dialog with Cancel but no Ok answers Cancel,
            // and every other dialog answers Ok, even one whose buttons are Yes and No. Revit
            // instead shows a modal dialog and returns the button the user clicked.
            return (CommonButtons & TaskDialogCommonButtons.Cancel) != 0 && (CommonButtons & TaskDialogCommonButtons.Ok) == 0
                ? TaskDialogResult.Cancel : TaskDialogResult.Ok;
        }

        public static TaskDialogResult Show(string title, string mainInstruction)
        {
            return new TaskDialog(title) { MainInstruction = mainInstruction, CommonButtons = TaskDialogCommonButtons.Ok }.Show();
        }
    }
}

namespace Autodesk.Revit.UI.Events
{
    public partial class ViewActivatedEventArgs : EventArgs
    {
        public ViewActivatedEventArgs(Document document, View previous, View current)
        {
            Document = document;
            PreviousActiveView = previous;
            CurrentActiveView = current;
        }
        public Document Document { get; private set; }
        public View PreviousActiveView { get; private set; }
        public View CurrentActiveView { get; private set; }
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType { Nothing, Element, PointOnElement, Edge, Face, LinkedElement }

    /// <summary>
    /// The model's current selection, and picks read from standard input: one line a pick, an
    /// element id ("12"), or for a face or an edge the id and the index of that face or edge in
    /// the element's geometry ("12 3"), or for a point three coordinates in feet ("1 2 0").
    /// </summary>
    public partial class Selection
    {
        private readonly Document m_document;
        internal Selection(Document document) { m_document = document; }

        public SelElementSet Elements
        {
            get
            {
                SelElementSet set = new SelElementSet();
                foreach (ElementId id in m_document.SelectedIds)
                {
                    Element element = m_document.GetElement(id);
                    if (element != null)
                        set.Insert(element);
                }
                return set;
            }
        }

        public Reference PickObject(ObjectType type) { return PickObject(type, ""); }

        public Reference PickObject(ObjectType type, string statusPrompt)
        {
            while (true)
            {
                string[] words = readPick(statusPrompt + " (" + type + ")");
                int id;
                Element element = int.TryParse(words[0], out id) ? m_document.GetElement(new ElementId(id)) : null;
                if (element == null)
                {
                    Console.WriteLine("[Pick] no element " + words[0]);
                    continue;
                }
                if (type == ObjectType.Element)
                    return new Reference(element);
                int index;
                if (words.Length < 2 || !int.TryParse(words[1], out index))
                {
                    Console.WriteLine("[Pick] give the element id and the index of the " + type.ToString().ToLower());
                    continue;
                }
                Reference reference = m_document.pickGeometry(element, type, index);
                if (reference == null)
                {
                    Console.WriteLine("[Pick] element " + id + " has no " + type.ToString().ToLower() + " " + index);
                    continue;
                }
                return reference;
            }
        }

        /// <summary>A point on the active view's work plane; a view without one is refused.</summary>
        public XYZ PickPoint(string statusPrompt)
        {
            m_document.ActiveView.onWorkPlane(XYZ.Zero);
            while (true)
            {
                string[] words = readPick(statusPrompt + " (point)");
                double x, y, z;
                if (words.Length == 3 && double.TryParse(words[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out x)
                    && double.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out y)
                    && double.TryParse(words[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out z))
                    return m_document.ActiveView.onWorkPlane(new XYZ(x, y, z));
                Console.WriteLine("[Pick] give three coordinates");
            }
        }

        private static string[] readPick(string prompt)
        {
            Console.WriteLine("[Pick] " + prompt);
            string line = Console.In.ReadLine();
            if (string.IsNullOrWhiteSpace(line))
                throw new Exceptions.OperationCanceledException("The user aborted the pick operation.");
            return line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }

    public partial class SelElementSet : ElementSet { }
}
