// Stand-in for the host's API (Revit 2014 era), not the real product: materials and their
// structural assets. In the model file a material names its asset element, and the asset its class:
//   <element id="10" class="Material" name="S235" structuralAsset="11"/>
//   <element id="11" class="PropertySetElement" name="Steel" assetClass="Metal"/>
// Only the asset class is read; the asset's numbers are zero. The layers of host types and the
// materials of elements: Positioning.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public enum StructuralAssetClass { Undefined = -1, Basic = 0, Generic, Metal, Concrete, Wood, Liquid, Gas, Plastic }

    public partial class Material
    {
        public ElementId StructuralAssetId { get; internal set; } = ElementId.InvalidElementId;
        internal override void readXml(XElement xml) { StructuralAssetId = new ElementId((int)ModelFile.number(xml, "structuralAsset", -1)); }
        internal override void writeXml(XElement xml) { if (StructuralAssetId.IntegerValue >= 0) xml.SetAttributeValue("structuralAsset", StructuralAssetId); }
    }

    public partial class PropertySetElement : Element
    {
        private StructuralAssetClass m_class = StructuralAssetClass.Undefined;
        public StructuralAsset GetStructuralAsset() { return new StructuralAsset(Name, m_class); }
        internal override void readXml(XElement xml) { Enum.TryParse((string)xml.Attribute("assetClass") ?? "", out m_class); }
        internal override void writeXml(XElement xml) { xml.SetAttributeValue("assetClass", m_class); }
    }

    public partial class StructuralAsset
    {
        internal StructuralAsset(string name, StructuralAssetClass assetClass) { Name = name; StructuralAssetClass = assetClass; }
        public string Name { get; private set; }
        public StructuralAssetClass StructuralAssetClass { get; private set; }
        public string SubClass { get { return ""; } }
        public XYZ ShearModulus { get { return XYZ.Zero; } }
        public XYZ YoungModulus { get { return XYZ.Zero; } }
        public XYZ ThermalExpansionCoefficient { get { return XYZ.Zero; } }
        public double Density { get { return 0; } }
        public double MinimumYieldStress { get { return 0; } }
        public double MinimumTensileStrength { get { return 0; } }
        public double ConcreteCompression { get { return 0; } }
        public double WoodBendingStrength { get { return 0; } }
    }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralMaterialType { Undefined = 0, Steel, Concrete, Wood, Other, PrecastConcrete, Generic, Aluminum }
}
