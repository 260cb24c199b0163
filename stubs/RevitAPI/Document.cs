// Stand-in for the host's API (Revit 2014 era), not the real product: the document, its views,
// transactions with undo, element collectors, copies of elements in place and the application object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public partial class View : Element
    {
        public ViewType ViewType { get; internal set; }
        public XYZ ViewDirection { get; internal set; } = XYZ.BasisZ;
        public XYZ UpDirection { get; internal set; } = XYZ.BasisY;
        public XYZ RightDirection { get { return UpDirection.CrossProduct(ViewDirection); } }
        public XYZ Origin { get; internal set; } = XYZ.Zero;
        public int Scale { get; set; } = 100;
        /// <summary>
        /// Always false in this stub, even for a view template; in the host this is true for
        /// templates.
        /// </summary>
        public bool IsTemplate { get { return false; } }
        /// <summary>A copy, as the host gives: changing it leaves the view as it is.</summary>
        public BoundingBoxXYZ CropBox
        {
            get { return m_cropBox == null ? null : new BoundingBoxXYZ { Min = m_cropBox.Min, Max = m_cropBox.Max, Transform = m_cropBox.Transform, Enabled = m_cropBox.Enabled }; }
            set { m_cropBox = value; }
        }
        private BoundingBoxXYZ m_cropBox;
        public bool CropBoxActive { get; set; }

        internal override void readXml(XElement xml)
        {
            ViewType type;
            if (Enum.TryParse((string)xml.Attribute("viewType") ?? "", out type))
                ViewType = type;
            if (xml.Attribute("viewDirection") != null) ViewDirection = ModelFile.point(xml, "viewDirection");
            if (xml.Attribute("upDirection") != null) UpDirection = ModelFile.point(xml, "upDirection");
            if (xml.Attribute("origin") != null) Origin = ModelFile.point(xml, "origin");
            Scale = (int)ModelFile.number(xml, "scale", Scale);
            m_sketchPlane = Document.GetElement(new ElementId((int)ModelFile.number(xml, "sketchPlane", -1))) as SketchPlane;
            XElement crop = xml.Element("cropBox");
            if (crop != null)
            {
                CropBox = ModelFile.box(crop);
                CropBoxActive = true;
            }
            // <hidden>ids</hidden>: the elements the view does not show.
            foreach (string id in ((string)xml.Element("hidden") ?? "").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
                m_hidden.Add(new ElementId(int.Parse(id, System.Globalization.CultureInfo.InvariantCulture)));
            readHiddenCategories(xml);
        }

        internal override void writeXml(XElement xml)
        {
            xml.SetAttributeValue("viewType", ViewType);
            xml.SetAttributeValue("viewDirection", ModelFile.format(ViewDirection));
            xml.SetAttributeValue("upDirection", ModelFile.format(UpDirection));
            xml.SetAttributeValue("origin", ModelFile.format(Origin));
            xml.SetAttributeValue("scale", Scale);
            if (m_sketchPlane != null) xml.SetAttributeValue("sketchPlane", m_sketchPlane.Id);
            if (CropBox != null)
                xml.Add(ModelFile.box("cropBox", CropBox));
            if (m_hidden.Count > 0)
                xml.Add(new XElement("hidden", string.Join(" ", m_hidden)));
            writeHiddenCategories(xml);
        }
    }

    public partial class ViewPlan : View { }
    public partial class View3D : View { }
    public partial class ViewSection : View { }

    public enum TransactionStatus { Uninitialized, Started, RolledBack, Committed, Pending, Error, Proceed }

    public partial class Transaction : IDisposable
    {
        private readonly Document m_document;
        private string m_name;

        public Transaction(Document document) : this(document, null) { }
        public Transaction(Document document, string name) { m_document = document; m_name = name; }

        public TransactionStatus GetStatus() { return m_status; }
        private TransactionStatus m_status = TransactionStatus.Uninitialized;

        public bool HasStarted() { return m_status == TransactionStatus.Started; }
        public bool HasEnded() { return m_status == TransactionStatus.Committed || m_status == TransactionStatus.RolledBack; }
        public string GetName() { return m_name; }

        public TransactionStatus Start() { return Start(m_name); }

        public TransactionStatus Start(string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new Exceptions.InvalidOperationException("A transaction needs a name.");
            if (m_document.IsModifiable)
                throw new Exceptions.InvalidOperationException("Another transaction is already open in the document.");
            if (m_document.IsReadOnly)
                throw new Exceptions.InvalidOperationException("The document is read-only.");
            m_name = name;
            m_document.beginTransaction(this);
            return m_status = TransactionStatus.Started;
        }

        public TransactionStatus Commit()
        {
            if (m_status != TransactionStatus.Started)
                throw new Exceptions.InvalidOperationException("The transaction has not been started.");
            processFailures();
            m_document.commitTransaction();
            // Commit also prints the transaction name to the console here, which the host does not
            // do.
            Console.WriteLine("[Transaction] committed: " + m_name);
            return m_status = TransactionStatus.Committed;
        }

        public TransactionStatus RollBack()
        {
            if (m_status != TransactionStatus.Started)
                throw new Exceptions.InvalidOperationException("The transaction has not been started.");
            m_document.rollBackTransaction(0);
            return m_status = TransactionStatus.RolledBack;
        }

        public void Dispose()
        {
            if (m_status == TransactionStatus.Started)
                RollBack();
        }
    }

    public partial class SubTransaction : IDisposable
    {
        private readonly Document m_document;
        private int m_mark = -1;
        public SubTransaction(Document document) { m_document = document; }

        public TransactionStatus Start()
        {
            if (!m_document.IsModifiable)
                throw new Exceptions.InvalidOperationException("A sub-transaction needs an open transaction.");
            m_mark = m_document.undoMark;
            return TransactionStatus.Started;
        }

        public TransactionStatus Commit() { m_mark = -1; return TransactionStatus.Committed; }

        public TransactionStatus RollBack()
        {
            m_document.rollBackTransaction(m_mark, false);
            m_mark = -1;
            return TransactionStatus.RolledBack;
        }

        public bool HasStarted() { return m_mark >= 0; }
        public void Dispose() { if (m_mark >= 0) RollBack(); }
    }

    public partial class Document : IDisposable
    {
        internal readonly List<Element> elements = new List<Element>();
        internal readonly List<ElementId> SelectedIds = new List<ElementId>();
        private readonly Dictionary<BuiltInCategory, Category> m_categories = new Dictionary<BuiltInCategory, Category>();
        private readonly List<Action> m_undo = new List<Action>();
        private readonly HashSet<ElementId> m_modified = new HashSet<ElementId>();
        private readonly HashSet<ElementId> m_added = new HashSet<ElementId>();
        private Transaction m_transaction;
        private View m_activeView;
        private int m_nextId = 1;

        internal Document(ApplicationServices.Application application, string pathName)
        {
            Application = application;
            PathName = pathName;
            Create = new Creation.Document(this);
        }

        public ApplicationServices.Application Application { get; private set; }
        public Creation.Document Create { get; private set; }
        public string PathName { get; internal set; }
        public string Title { get { return System.IO.Path.GetFileNameWithoutExtension(PathName ?? ""); } }
        public bool IsFamilyDocument { get; internal set; }
        public bool IsReadOnly { get; internal set; }
        public bool IsModifiable { get { return m_transaction != null; } }
        /// <summary>
        /// Always true in this stub, even after Close; in the host, an object of a closed document
        /// is no longer valid.
        /// </summary>
        public bool IsValidObject { get { return true; } }

        public View ActiveView
        {
            get { return m_activeView; }
            internal set { m_activeView = value; }
        }

        public ProjectInfo ProjectInformation { get { return elements.OfType<ProjectInfo>().FirstOrDefault(); } }

        public Element GetElement(ElementId id)
        {
            if (id == null) return null;
            return elements.FirstOrDefault(e => e.Id.IntegerValue == id.IntegerValue);
        }

        public Element GetElement(string uniqueId) { return elements.FirstOrDefault(e => e.UniqueId == uniqueId); }

        public Element GetElement(Reference reference) { return reference == null ? null : GetElement(reference.ElementId); }

        public ICollection<ElementId> Delete(ElementId id)
        {
            Element element = GetElement(id);
            if (element == null)
                throw new Exceptions.ArgumentException("The element " + id + " does not exist.");
            // Only the element and the family instances hosted by it are removed here; the host
            // also deletes other elements that depend on the deleted one.
            List<Element> removed = elements.Where(e => e == element || (e is FamilyInstance && ((FamilyInstance)e).Host == element)).ToList();
            int index = elements.IndexOf(element);
            change(element, () => elements.InsertRange(Math.Min(index, elements.Count), removed));
            foreach (Element e in removed) elements.Remove(e);
            return removed.Select(e => e.Id).ToList();
        }

        /// <summary>
        /// Close here only saves when asked and returns true, and the document stays usable
        /// afterwards, unlike in the host, where it is closed.
        /// </summary>
        public bool Close(bool saveModified) { if (saveModified) Save(); return true; }

        public void Save() { ModelFile.save(this, PathName); }

        public void Dispose() { }

        /// <summary>Adds a new element to the document inside the open transaction.</summary>
        internal T addElement<T>(T element, BuiltInCategory category, string name) where T : Element
        {
            insert(element, m_nextId, category, name);
            change(element, () => elements.Remove(element));
            m_added.Add(element.Id);
            ParameterBindings.bindNew(element);
            return element;
        }

        /// <summary>Puts an element into the document, as the model file does.</summary>
        internal void insert(Element element, int id, BuiltInCategory category, string name)
        {
            element.Document = this;
            element.Id = new ElementId(id);
            element.UniqueId = element.UniqueId ?? "e" + id.ToString("D8");
            element.Category = category == BuiltInCategory.INVALID ? null : getCategory(category);
            element.Name = name ?? "";
            m_nextId = Math.Max(m_nextId, id + 1);
            elements.Add(element);
        }

        internal Category getCategory(BuiltInCategory category)
        {
            if (category == BuiltInCategory.INVALID || !Enum.IsDefined(typeof(BuiltInCategory), category))
                return null;
            Category result;
            if (!m_categories.TryGetValue(category, out result))
                m_categories[category] = result = new Category(category);
            return result;
        }

        /// <summary>Records a change of an element so that a rollback can undo it.</summary>
        internal void change(Element element, Action undo)
        {
            if (element.Document == null || !elements.Contains(element) && !m_added.Contains(element.Id))
                return;
            if (m_transaction == null)
                throw new Exceptions.ModificationOutsideTransactionException("Attempt to modify the model outside of transaction.");
            m_undo.Add(undo);
            m_modified.Add(element.Id);
        }

        internal int undoMark { get { return m_undo.Count; } }

        internal void beginTransaction(Transaction transaction)
        {
            m_transaction = transaction;
            m_undo.Clear();
            m_modified.Clear();
            m_added.Clear();
        }

        internal void commitTransaction()
        {
            runUpdaters(m_added.Where(id => GetElement(id) != null).ToList(), m_modified.Where(id => !m_added.Contains(id) && GetElement(id) != null).ToList());
            m_transaction = null;
            m_undo.Clear();
        }

        internal void rollBackTransaction(int mark, bool close = true)
        {
            for (int i = m_undo.Count - 1; i >= mark; i--)
                m_undo[i]();
            m_undo.RemoveRange(mark, m_undo.Count - mark);
            if (close)
                m_transaction = null;
        }

        partial void runUpdaters(IList<ElementId> added, IList<ElementId> modified);
    }

    public static partial class ElementTransformUtils
    {
        /// <summary>
        /// Adds in the open transaction a copy of the element, all that the model file holds of it,
        /// under a new id. Only a copy in place (a zero translation) is handled.
        /// </summary>
        public static ICollection<ElementId> CopyElement(Document document, ElementId elementToCopy, XYZ translation)
        {
            Element source = document.GetElement(elementToCopy);
            if (source == null)
                throw new Exceptions.ArgumentException("The element " + elementToCopy + " does not exist.");
            if (!translation.IsZeroLength())
                throw Curve.notSupported();
            if (!document.IsModifiable)
                throw new Exceptions.ModificationOutsideTransactionException("Attempt to modify the model outside of transaction.");
            Element copy = document.addElement((Element)Activator.CreateInstance(source.GetType(), true),
                source.Category == null ? BuiltInCategory.INVALID : (BuiltInCategory)source.Category.Id.IntegerValue, source.Name);
            copy.m_parameters.Clear();
            ModelFile.readElement(copy, ModelFile.writeElement(source));
            FamilyInstance instance = copy as FamilyInstance;
            if (instance != null && instance.m_hostId != null)
                instance.Host = document.GetElement(instance.m_hostId);
            return new List<ElementId> { copy.Id };
        }
    }

    public partial class ElementFilter
    {
        private readonly Func<Element, bool> m_test;
        internal ElementFilter(Func<Element, bool> test) { m_test = test; }
        public bool PassesFilter(Element element) { return m_test(element); }
        public bool PassesFilter(Document document, ElementId id) { return m_test(document.GetElement(id)); }
    }

    public partial class ElementCategoryFilter : ElementFilter
    {
        public ElementCategoryFilter(BuiltInCategory category) : this(category, false) { }
        public ElementCategoryFilter(BuiltInCategory category, bool inverted)
            : base(e => (e.Category != null && e.Category.Id.IntegerValue == (int)category) != inverted) { }
        public ElementCategoryFilter(ElementId categoryId)
            : base(e => e.Category != null && e.Category.Id.IntegerValue == categoryId.IntegerValue) { }
    }

    public partial class ElementClassFilter : ElementFilter
    {
        public ElementClassFilter(Type type) : base(e => type.IsInstanceOfType(e)) { }
    }

    public partial class ElementIsElementTypeFilter : ElementFilter
    {
        public ElementIsElementTypeFilter(bool inverted) : base(e => (e is ElementType) != inverted) { }
    }

    public partial class LogicalOrFilter : ElementFilter
    {
        public LogicalOrFilter(IList<ElementFilter> filters) : base(e => filters.Any(f => f.PassesFilter(e))) { }
        public LogicalOrFilter(ElementFilter a, ElementFilter b) : base(e => a.PassesFilter(e) || b.PassesFilter(e)) { }
    }

    public partial class LogicalAndFilter : ElementFilter
    {
        public LogicalAndFilter(IList<ElementFilter> filters) : base(e => filters.All(f => f.PassesFilter(e))) { }
        public LogicalAndFilter(ElementFilter a, ElementFilter b) : base(e => a.PassesFilter(e) && b.PassesFilter(e)) { }
    }

    public partial class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> m_elements;

        /// <summary>
        /// This stub lets a collector with no filter be read, whereas the host throws an
        /// InvalidOperationException when an unfiltered collector is iterated or its elements are
        /// extracted.
        /// </summary>
        public FilteredElementCollector(Document document) { m_elements = document.elements.ToList(); }

        /// <summary>The elements visible in a view: every non-view element with a level that the view shows, or no level.</summary>
        public FilteredElementCollector(Document document, ElementId viewId)
        {
            View view = document.GetElement(viewId) as View;
            if (view == null)
                throw new Exceptions.ArgumentException("The id is not the id of a view.");
            m_elements = document.elements.Where(e => !(e is ElementType) && !(e is View) && !(e is ProjectInfo) && !(e is Family) && !(e is SketchPlane)
                && view.shows(e)).ToList();
        }

        public FilteredElementCollector OfClass(Type type) { return WherePasses(new ElementClassFilter(type)); }
        public FilteredElementCollector OfCategory(BuiltInCategory category) { return WherePasses(new ElementCategoryFilter(category)); }
        public FilteredElementCollector OfCategoryId(ElementId categoryId) { return WherePasses(new ElementCategoryFilter(categoryId)); }
        public FilteredElementCollector WhereElementIsNotElementType() { return WherePasses(new ElementIsElementTypeFilter(true)); }
        public FilteredElementCollector WhereElementIsElementType() { return WherePasses(new ElementIsElementTypeFilter(false)); }

        public FilteredElementCollector WherePasses(ElementFilter filter)
        {
            m_elements = m_elements.Where(filter.PassesFilter).ToList();
            return this;
        }

        public IList<Element> ToElements() { return m_elements.ToList(); }
        public ICollection<ElementId> ToElementIds() { return m_elements.Select(e => e.Id).ToList(); }
        public Element FirstElement() { return m_elements.FirstOrDefault(); }
        public int GetElementCount() { return m_elements.Count(); }
        public FilteredElementIterator GetElementIterator() { return new FilteredElementIterator(m_elements.ToList()); }
        public IEnumerator<Element> GetEnumerator() { return m_elements.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public partial class FilteredElementIterator : IEnumerator<Element>
    {
        private readonly List<Element> m_items;
        private int m_index = -1;
        internal FilteredElementIterator(List<Element> items) { m_items = items; }
        public Element Current { get { return m_items[m_index]; } }
        object IEnumerator.Current { get { return Current; } }
        public bool MoveNext() { return ++m_index < m_items.Count; }
        public void Reset() { m_index = -1; }
        public bool IsDone() { return m_index >= m_items.Count; }
        public void Dispose() { }
    }

    public partial class View
    {
        internal readonly HashSet<ElementId> m_hidden = new HashSet<ElementId>();
    }
}

namespace Autodesk.Revit.Creation
{
    public partial class Application
    {
        public DB.ElementSet NewElementSet() { return new DB.ElementSet(); }
    }

    public partial class Document
    {
        internal Document(DB.Document document) { m_document = document; }
        internal readonly DB.Document m_document;
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        public Application() { Create = new Creation.Application(); }
        public Creation.Application Create { get; private set; }
        /// <summary>
        /// A fixed value in this stub; the host returns the version of the running product.
        /// </summary>
        public string VersionNumber { get { return "2014"; } }
        public string VersionName { get { return "Autodesk Revit 2014 (stand-in)"; } }

        /// <summary>Opens a model file written in the stand-in's XML form.</summary>
        public DB.Document OpenDocumentFile(string fileName) { return DB.ModelFile.load(this, fileName); }
    }
}
