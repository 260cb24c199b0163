// Stand-in for the host's API (Revit 2014 era), not the real product: dynamic model updaters and
// the analytical model of an element. UpdaterRegistry keeps the updaters registered in this session;
// when a transaction commits, each updater whose trigger matches an added element (change type
// "element addition") or a changed one (change type "any") runs once, inside that transaction, with
// those elements. What the updaters change in turn does not trigger them again. Analytical models
// are read from the model file: <sketchComponent projection="Top"/> children of an element.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.DB
{
    public partial class AddInId
    {
        private readonly Guid m_guid;
        public AddInId(Guid guid) { m_guid = guid; }
        public Guid GetGUID() { return m_guid; }
    }

    public partial class UpdaterId
    {
        private readonly Guid m_addInGuid;
        private readonly Guid m_guid;

        public UpdaterId(AddInId addInId, Guid updaterGuid)
        {
            m_addInGuid = addInId.GetGUID();
            m_guid = updaterGuid;
        }

        public Guid GetGUID() { return m_guid; }
        public override bool Equals(object obj) { UpdaterId other = obj as UpdaterId; return other != null && other.m_guid == m_guid && other.m_addInGuid == m_addInGuid; }
        public override int GetHashCode() { return m_guid.GetHashCode(); }
    }

    public enum ChangePriority { Annotations, DetailComponents, FloorsRoofsStructuralWalls, FreeStandingComponents, GridsLevelsReferencePlanes, InteriorWalls, Massing, Rooms, Structure, Views }

    public partial class ChangeType
    {
        internal readonly bool m_addition;
        internal ChangeType(bool addition) { m_addition = addition; }
    }

    public partial class Element
    {
        public static ChangeType GetChangeTypeAny() { return new ChangeType(false); }
        public static ChangeType GetChangeTypeElementAddition() { return new ChangeType(true); }

        internal AnalyticalModel m_analyticalModel;

        public AnalyticalModel GetAnalyticalModel() { return m_analyticalModel; }
    }

    public interface IUpdater
    {
        void Execute(UpdaterData data);
        string GetAdditionalInformation();
        ChangePriority GetChangePriority();
        UpdaterId GetUpdaterId();
        string GetUpdaterName();
    }

    public partial class UpdaterData
    {
        private readonly Document m_document;
        private readonly ICollection<ElementId> m_added;
        private readonly ICollection<ElementId> m_modified;

        internal UpdaterData(Document document, ICollection<ElementId> added, ICollection<ElementId> modified)
        {
            m_document = document;
            m_added = added;
            m_modified = modified;
        }

        public Document GetDocument() { return m_document; }
        public ICollection<ElementId> GetAddedElementIds() { return m_added; }
        public ICollection<ElementId> GetModifiedElementIds() { return m_modified; }
    }

    public static partial class UpdaterRegistry
    {
        private class Trigger { public ElementFilter Filter; public ChangeType Change; }

        private static readonly Dictionary<UpdaterId, IUpdater> s_updaters = new Dictionary<UpdaterId, IUpdater>();
        private static readonly Dictionary<UpdaterId, List<Trigger>> s_triggers = new Dictionary<UpdaterId, List<Trigger>>();

        public static void RegisterUpdater(IUpdater updater)
        {
            if (s_updaters.ContainsKey(updater.GetUpdaterId()))
                throw new Exceptions.InvalidOperationException("The updater " + updater.GetUpdaterName() + " is already registered.");
            s_updaters[updater.GetUpdaterId()] = updater;
            s_triggers[updater.GetUpdaterId()] = new List<Trigger>();
        }

        public static bool IsUpdaterRegistered(UpdaterId id) { return s_updaters.ContainsKey(id); }

        public static void UnregisterUpdater(UpdaterId id)
        {
            if (!s_updaters.Remove(id))
                throw new Exceptions.ArgumentException("The updater is not registered.");
            s_triggers.Remove(id);
        }

        public static void AddTrigger(UpdaterId id, ElementFilter filter, ChangeType change)
        {
            if (!s_updaters.ContainsKey(id))
                throw new Exceptions.ArgumentException("The updater is not registered.");
            s_triggers[id].Add(new Trigger { Filter = filter, Change = change });
        }

        internal static void run(Document document, IList<ElementId> added, IList<ElementId> modified)
        {
            // Updaters run in the order the dictionary enumerates them, and GetChangePriority is
            // never called. The host uses each updater's change priority to order updater
            // execution, so these tests cannot show how updaters of different priorities
            // interleave.
            foreach (IUpdater updater in s_updaters.Values.ToList())
            {
                List<Trigger> triggers = s_triggers[updater.GetUpdaterId()];
                List<ElementId> addedIds = added.Where(id => triggers.Any(t => t.Change.m_addition && t.Filter.PassesFilter(document, id))).ToList();
                List<ElementId> modifiedIds = modified.Where(id => triggers.Any(t => !t.Change.m_addition && t.Filter.PassesFilter(document, id))).ToList();
                if (addedIds.Count > 0 || modifiedIds.Count > 0)
                    updater.Execute(new UpdaterData(document, addedIds, modifiedIds));
            }
        }
    }

    public partial class Document
    {
        partial void runUpdaters(IList<ElementId> added, IList<ElementId> modified)
        {
            UpdaterRegistry.run(this, added, modified);
        }
    }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum AnalyticalProjectionType { AutoDetect, Top, Center, Bottom }

    public partial class AnalyticalModel
    {
        private readonly List<AnalyticalModelSketchComponent> m_components = new List<AnalyticalModelSketchComponent>();

        public IList<AnalyticalModelSketchComponent> GetAnalyticalModelSketchComponents() { return m_components; }

        internal static void read(Element element, XElement xml)
        {
            foreach (XElement component in xml.Elements("sketchComponent"))
            {
                if (element.m_analyticalModel == null)
                    element.m_analyticalModel = new AnalyticalModel();
                element.m_analyticalModel.m_components.Add(new AnalyticalModelSketchComponent(element,
                    (AnalyticalProjectionType)Enum.Parse(typeof(AnalyticalProjectionType), (string)component.Attribute("projection"))));
            }
        }

        internal static void write(Element element, XElement xml)
        {
            if (element.m_analyticalModel != null)
                foreach (AnalyticalModelSketchComponent component in element.m_analyticalModel.m_components)
                    xml.Add(new XElement("sketchComponent", new XAttribute("projection", component.GetAnalyticalProjectionType())));
        }
    }

    public partial class AnalyticalModelSketchComponent
    {
        private readonly Element m_element;
        private AnalyticalProjectionType m_projection;

        internal AnalyticalModelSketchComponent(Element element, AnalyticalProjectionType projection)
        {
            m_element = element;
            m_projection = projection;
        }

        public AnalyticalProjectionType GetAnalyticalProjectionType() { return m_projection; }

        public void SetAnalyticalProjectionType(AnalyticalProjectionType projection)
        {
            AnalyticalProjectionType old = m_projection;
            m_element.Document.change(m_element, () => m_projection = old);
            m_projection = projection;
        }
    }
}

namespace Autodesk.Revit.UI
{
    public partial class UIControlledApplication
    {
        /// <summary>The id of the add-in being started, from its manifest; the host sets it.</summary>
        public DB.AddInId ActiveAddInId { get; set; }
    }
}
