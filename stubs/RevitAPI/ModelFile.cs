// Stand-in for the host's API (Revit 2014 era), not the real product: the model file. A model is
// plain XML that a person can write by hand, in feet:
//   <model>
//     <element id="1" class="ProjectInfo" name="Project"/>
//     <element id="2" class="Level" name="Level 1" elevation="0"/>
//     <element id="3" class="FamilyInstance" category="OST_GenericModel" name="Einfügepunkt" type="4" level="2">
//       <parameter name="ALL_MODEL_MARK" string="P1"/>      (also double="", integer="", elementId="")
//       <location point="10 5 0" rotation="0"/>
//       <box min="0 0 0" max="1 1 1"/>                     (geometry, see Geometry.cs)
//     </element>
//     <element id="5" class="ViewPlan" name="Level 1"><hidden>4</hidden></element>   (elements the view does not show)
//     <binding name="..." guid="..." .../>                 (a bound shared parameter, see SharedParameters.cs)
//     <selection>3</selection>
//     <activeView>5</activeView>
//   </model>
// "class" names a class of Autodesk.Revit.DB (Element when left out), "category" a BuiltInCategory.
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public static partial class ModelFile
    {
        /// <summary>
        /// Builds a Document from the hand-written XML model described at the top of the file,
        /// unlike Revit, whose Application.OpenDocumentFile opens a project file in Revit's own
        /// binary format.
        /// </summary>
        public static Document load(ApplicationServices.Application application, string fileName)
        {
            return read(new Document(application, System.IO.Path.GetFullPath(fileName)), XDocument.Load(fileName).Root);
        }

        internal static Document read(Document document, XElement root)
        {
            foreach (XElement xml in root.Elements("element"))
            {
                string className = (string)xml.Attribute("class") ?? "Element";
                Type type = typeof(Element).Assembly.GetType("Autodesk.Revit.DB." + className);
                if (type == null || !typeof(Element).IsAssignableFrom(type))
                    throw new FormatException("Unknown element class " + className + " in " + document.PathName);
                Element element = (Element)Activator.CreateInstance(type, true);
                BuiltInCategory category = BuiltInCategory.INVALID;
                if (xml.Attribute("category") != null && !Enum.TryParse((string)xml.Attribute("category"), out category))
                    throw new FormatException("Unknown category " + (string)xml.Attribute("category"));
                element.UniqueId = (string)xml.Attribute("uniqueId");
                document.insert(element, (int)number(xml, "id", -1), category, (string)xml.Attribute("name"));
            }
            // Types, levels and hosts refer to other elements: read them when all exist.
            foreach (XElement xml in root.Elements("element"))
                readElement(document.GetElement(new ElementId((int)number(xml, "id", -1))), xml);
            foreach (FamilyInstance instance in document.elements.OfType<FamilyInstance>().Where(i => i.m_hostId != null))
                instance.Host = document.GetElement(instance.m_hostId);
            document.ParameterBindings.read(root);
            string selection = (string)root.Element("selection") ?? "";
            foreach (string id in selection.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
                document.SelectedIds.Add(new ElementId(int.Parse(id, CultureInfo.InvariantCulture)));
            XElement active = root.Element("activeView");
            document.ActiveView = active != null
                ? document.GetElement(new ElementId(int.Parse((string)active, CultureInfo.InvariantCulture))) as View
                : document.elements.OfType<View>().FirstOrDefault();
            readFamily(document, root);
            return document;
        }

        /// <summary>
        /// Saves the document as the same XML that load reads, unlike Revit's Document.Save and
        /// SaveAs, which write a project file in Revit's own format.
        /// </summary>
        public static void save(Document document, string fileName) { new XDocument(write(document)).Save(fileName); }

        internal static XElement write(Document document)
        {
            XElement root = new XElement("model");
            foreach (Element element in document.elements)
                root.Add(writeElement(element));
            document.ParameterBindings.write(root);
            if (document.SelectedIds.Count > 0)
                root.Add(new XElement("selection", string.Join(" ", document.SelectedIds)));
            if (document.ActiveView != null)
                root.Add(new XElement("activeView", document.ActiveView.Id));
            writeFamily(document, root);
            return root;
        }

        /// <summary>What an element of the file holds besides its id, class, category, name and unique id.</summary>
        internal static void readElement(Element element, XElement xml)
        {
            element.setTypeId(new ElementId((int)number(xml, "type", -1)));
            element.LevelId = new ElementId((int)number(xml, "level", -1));
            foreach (XElement p in xml.Elements("parameter"))
                readParameter(element, p);
            foreach (XElement e in xml.Elements("entity"))
                ExtensibleStorage.Entity.read(element, e);
            element.readXml(xml);
            element.readGeometry(xml);
            Structure.AnalyticalModel.read(element, xml);
        }

        internal static XElement writeElement(Element element)
        {
            XElement xml = new XElement("element", new XAttribute("id", element.Id), new XAttribute("class", element.GetType().Name));
            if (element.Category != null)
                xml.SetAttributeValue("category", (BuiltInCategory)element.Category.Id.IntegerValue);
            xml.SetAttributeValue("name", element.Name);
            xml.SetAttributeValue("uniqueId", element.UniqueId);
            if (element.GetTypeId().IntegerValue >= 0) xml.SetAttributeValue("type", element.GetTypeId());
            if (element.LevelId.IntegerValue >= 0) xml.SetAttributeValue("level", element.LevelId);
            foreach (Parameter p in element.m_parameters)
                xml.Add(writeParameter(p));
            foreach (ExtensibleStorage.Entity e in element.m_entities.Values)
                xml.Add(e.write());
            xml.Add(element.m_unreadEntities.Values);
            element.writeXml(xml);
            element.writeGeometry(xml);
            Structure.AnalyticalModel.write(element, xml);
            return xml;
        }

        static partial void readFamily(Document document, XElement root);
        static partial void writeFamily(Document document, XElement root);

        private static void readParameter(Element element, XElement xml)
        {
            string name = (string)xml.Attribute("name");
            Parameter parameter;
            if (xml.Attribute("double") != null)
                parameter = element.AddParameter(name, StorageType.Double, number(xml, "double", 0));
            else if (xml.Attribute("integer") != null)
                parameter = element.AddParameter(name, StorageType.Integer, (int)number(xml, "integer", 0));
            else if (xml.Attribute("elementId") != null)
                parameter = element.AddParameter(name, StorageType.ElementId, new ElementId((int)number(xml, "elementId", -1)));
            else
                parameter = element.AddParameter(name, StorageType.String, (string)xml.Attribute("string"));
            if (xml.Attribute("guid") != null)
                parameter.GUID = new Guid((string)xml.Attribute("guid"));
            parameter.IsReadOnly = (string)xml.Attribute("readOnly") == "true";
        }

        private static XElement writeParameter(Parameter p)
        {
            XElement xml = new XElement("parameter", new XAttribute("name", p.Definition.Name));
            switch (p.StorageType)
            {
                case StorageType.Double: xml.SetAttributeValue("double", format(p.AsDouble())); break;
                case StorageType.Integer: xml.SetAttributeValue("integer", p.AsInteger()); break;
                case StorageType.ElementId: xml.SetAttributeValue("elementId", p.AsElementId()); break;
                default: xml.SetAttributeValue("string", p.AsString() ?? ""); break;
            }
            if (p.GUID != Guid.Empty) xml.SetAttributeValue("guid", p.GUID);
            if (p.IsReadOnly) xml.SetAttributeValue("readOnly", "true");
            return xml;
        }

        internal static double number(XElement xml, string name, double fallback)
        {
            XAttribute a = xml.Attribute(name);
            return a == null ? fallback : double.Parse(a.Value, CultureInfo.InvariantCulture);
        }

        internal static XYZ point(XElement xml, string name)
        {
            double[] v = ((string)xml.Attribute(name)).Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return new XYZ(v[0], v[1], v.Length > 2 ? v[2] : 0);
        }

        internal static BoundingBoxXYZ box(XElement xml)
        {
            BoundingBoxXYZ box = new BoundingBoxXYZ { Min = point(xml, "min"), Max = point(xml, "max") };
            if (xml.Attribute("origin") != null)
            {
                Transform t = Transform.Identity;
                t.Origin = point(xml, "origin");
                t.BasisX = point(xml, "basisX");
                t.BasisY = point(xml, "basisY");
                t.BasisZ = point(xml, "basisZ");
                box.Transform = t;
            }
            return box;
        }

        internal static XElement box(string name, BoundingBoxXYZ box)
        {
            XElement xml = new XElement(name, new XAttribute("min", format(box.Min)), new XAttribute("max", format(box.Max)));
            if (!box.Transform.IsIdentity)
            {
                xml.SetAttributeValue("origin", format(box.Transform.Origin));
                xml.SetAttributeValue("basisX", format(box.Transform.BasisX));
                xml.SetAttributeValue("basisY", format(box.Transform.BasisY));
                xml.SetAttributeValue("basisZ", format(box.Transform.BasisZ));
            }
            return xml;
        }

        internal static string format(double value) { return value.ToString("R", CultureInfo.InvariantCulture); }
        internal static string format(XYZ p) { return format(p.X) + " " + format(p.Y) + " " + format(p.Z); }
    }
}
