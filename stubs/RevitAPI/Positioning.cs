// Stand-in for the host's API (Revit 2014 era), not the real product: what positioning needs.
// - Materials of elements: a type of class HostObjAttributes reads its layers from the model file
//   (<layer function="Structure" material="20"/>, the first Structure layer is the structural one);
//   GetMaterialIds gives the materials that the element's and its type's parameters name.
//   Materials and their structural assets: Materials.cs.
// - Failure handling: on Commit, elements of one category that the transaction changed and that
//   share a non-empty Mark give a DuplicateValue warning; the transaction's failures preprocessor
//   sees the warnings and may delete them; the others are printed. No other failure is posted.
// - The element classes RoofBase, ContFooting, BeamSystem and Truss, for the element collectors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public enum MaterialFunctionAssignment { None, Structure, Substrate, Insulation, Finish1, Finish2, Membrane, StructuralDeck }

    public partial class CompoundStructureLayer
    {
        public MaterialFunctionAssignment Function { get; internal set; }
        public ElementId MaterialId { get; internal set; }
    }

    public partial class CompoundStructure
    {
        internal readonly List<CompoundStructureLayer> m_layers = new List<CompoundStructureLayer>();
        public int StructuralMaterialIndex { get { return m_layers.FindIndex(l => l.Function == MaterialFunctionAssignment.Structure); } }
        public ElementId GetMaterialId(int index) { return m_layers[index].MaterialId; }
        public IList<CompoundStructureLayer> GetLayers() { return m_layers.ToList(); }
    }

    /// <summary>A wall, floor or roof type with its layers.</summary>
    public partial class HostObjAttributes : ElementType
    {
        private CompoundStructure m_structure;

        public CompoundStructure GetCompoundStructure() { return m_structure; }

        internal override void readXml(XElement xml)
        {
            foreach (XElement layer in xml.Elements("layer"))
            {
                MaterialFunctionAssignment function;
                Enum.TryParse((string)layer.Attribute("function") ?? "", out function);
                m_structure = m_structure ?? new CompoundStructure();
                m_structure.m_layers.Add(new CompoundStructureLayer { Function = function, MaterialId = new ElementId((int)ModelFile.number(layer, "material", -1)) });
            }
        }

        internal override void writeXml(XElement xml)
        {
            if (m_structure != null)
                foreach (CompoundStructureLayer layer in m_structure.m_layers)
                    xml.Add(new XElement("layer", new XAttribute("function", layer.Function), new XAttribute("material", layer.MaterialId)));
        }
    }

    public partial class Element
    {
        /// <summary>The materials that the element's parameters and its type's name.</summary>
        public ICollection<ElementId> GetMaterialIds(bool returnPaintMaterials)
        {
            Element type = Document.GetElement(GetTypeId());
            return m_parameters.Concat(type == null ? new List<Parameter>() : type.m_parameters)
                .Where(p => p.StorageType == StorageType.ElementId && Document.GetElement(p.AsElementId()) is Material)
                .Select(p => p.AsElementId()).Distinct().ToList();
        }
    }

    public partial class RoofBase : Element { }
    public partial class ContFooting : Element { }
    public partial class BeamSystem : Element { }

    public enum FailureProcessingResult { Continue, ProceedWithCommit, ProceedWithRollBack, WaitForUserInput }

    public partial class FailureDefinitionId
    {
        internal FailureDefinitionId(Guid guid) { Guid = guid; }
        public Guid Guid { get; private set; }
        public override bool Equals(object obj) { FailureDefinitionId o = obj as FailureDefinitionId; return o != null && o.Guid == Guid; }
        public override int GetHashCode() { return Guid.GetHashCode(); }
        public static bool operator ==(FailureDefinitionId a, FailureDefinitionId b) { return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b); }
        public static bool operator !=(FailureDefinitionId a, FailureDefinitionId b) { return !(a == b); }
    }

    public static partial class BuiltInFailures
    {
        public static partial class GeneralFailures
        {
            public static FailureDefinitionId DuplicateValue { get { return new FailureDefinitionId(new Guid("b4176cef-6086-45a8-a066-c3fd424c9412")); } }
        }
    }

    public partial class FailureMessageAccessor
    {
        private readonly FailureDefinitionId m_id;
        private readonly string m_text;
        internal FailureMessageAccessor(FailureDefinitionId id, string text) { m_id = id; m_text = text; }
        public FailureDefinitionId GetFailureDefinitionId() { return m_id; }
        public string GetDescriptionText() { return m_text; }
    }

    public partial class FailuresAccessor
    {
        internal readonly List<FailureMessageAccessor> m_messages;
        internal FailuresAccessor(List<FailureMessageAccessor> messages) { m_messages = messages; }
        public IList<FailureMessageAccessor> GetFailureMessages() { return m_messages.ToList(); }
        public void DeleteWarning(FailureMessageAccessor message) { m_messages.Remove(message); }
    }

    public interface IFailuresPreprocessor
    {
        FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor);
    }

    public partial class FailureHandlingOptions
    {
        internal IFailuresPreprocessor m_preprocessor;
        public void SetFailuresPreprocessor(IFailuresPreprocessor preprocessor) { m_preprocessor = preprocessor; }
    }

    public partial class Transaction
    {
        private FailureHandlingOptions m_failureOptions = new FailureHandlingOptions();

        public FailureHandlingOptions GetFailureHandlingOptions() { return new FailureHandlingOptions { m_preprocessor = m_failureOptions.m_preprocessor }; }
        public void SetFailureHandlingOptions(FailureHandlingOptions options) { m_failureOptions = options; }

        /// <summary>Posts the warnings of the changes, lets the preprocessor see them, and prints the rest.</summary>
        private void processFailures()
        {
            List<FailureMessageAccessor> messages = m_document.duplicateMarks()
                .Select(ids => new FailureMessageAccessor(BuiltInFailures.GeneralFailures.DuplicateValue,
                    "Elements have duplicate \"Mark\" values: " + string.Join(", ", ids))).ToList();
            FailuresAccessor accessor = new FailuresAccessor(messages);
            if (messages.Count > 0 && m_failureOptions.m_preprocessor != null)
                m_failureOptions.m_preprocessor.PreprocessFailures(accessor);
            foreach (FailureMessageAccessor message in accessor.m_messages)
                Console.WriteLine("[Warning] " + message.GetDescriptionText());
        }
    }

    public partial class Document
    {
        /// <summary>The groups of elements of one category with one non-empty Mark, of which the transaction changed one.</summary>
        internal IEnumerable<List<ElementId>> duplicateMarks()
        {
            return elements.Where(e => e.Category != null && !string.IsNullOrEmpty(e.get_Parameter(BuiltInParameter.ALL_MODEL_MARK)?.AsString()))
                .GroupBy(e => e.Category.Id.IntegerValue + "\n" + e.get_Parameter(BuiltInParameter.ALL_MODEL_MARK).AsString())
                .Where(g => g.Count() > 1 && g.Any(e => m_modified.Contains(e.Id)))
                .Select(g => g.Select(e => e.Id).ToList());
        }
    }
}

namespace Autodesk.Revit.DB.Structure
{
    public partial class Truss : Element { }
}
