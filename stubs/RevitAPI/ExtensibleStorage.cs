// Stand-in for the host's API (Revit 2014 era), not the real product: extensible storage. A schema
// is a GUID with named fields; an entity holds a value a field, and is stored on an element and in
// the model file as Base64-free plain text for strings and numbers, one <entity> an element.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public enum UnitType { UT_Undefined = -2, UT_Custom = -1, UT_Length = 0, UT_Area, UT_Volume }
    public enum DisplayUnitType { DUT_UNDEFINED = -2, DUT_CUSTOM = -1, DUT_METERS = 0, DUT_DECIMAL_FEET = 5 }
}

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public enum AccessLevel { Public, Vendor, Application }

    public partial class Field
    {
        internal Field(Schema schema, string name, Type valueType, Type keyType, bool isArray)
        {
            Schema = schema; FieldName = name; ValueType = valueType; KeyType = keyType; IsArray = isArray;
        }
        public Schema Schema { get; private set; }
        public string FieldName { get; private set; }
        public Type ValueType { get; private set; }
        public Type KeyType { get; private set; }
        public bool IsArray { get; private set; }
        public bool IsMap { get { return KeyType != null; } }
        public string Documentation { get; internal set; }
        public UnitType UnitType { get; internal set; } = UnitType.UT_Undefined;
    }

    public partial class Schema
    {
        private static readonly Dictionary<Guid, Schema> s_schemas = new Dictionary<Guid, Schema>();
        internal readonly List<Field> m_fields = new List<Field>();

        internal Schema(Guid guid) { GUID = guid; }
        public Guid GUID { get; private set; }
        public string SchemaName { get; internal set; }
        public string VendorId { get; internal set; }
        public AccessLevel ReadAccessLevel { get; internal set; }
        public AccessLevel WriteAccessLevel { get; internal set; }

        public Field GetField(string name) { return m_fields.FirstOrDefault(f => f.FieldName == name); }
        public IList<Field> ListFields() { return m_fields.ToList(); }

        public static Schema Lookup(Guid guid)
        {
            Schema schema;
            return s_schemas.TryGetValue(guid, out schema) ? schema : null;
        }

        internal static Schema register(Schema schema)
        {
            Schema known = Lookup(schema.GUID);
            if (known != null)
            {
                // Finishing a schema a second time with the same layout gives back the known one.
                if (known.m_fields.Select(f => f.FieldName + f.ValueType).SequenceEqual(schema.m_fields.Select(f => f.FieldName + f.ValueType)))
                    return known;
                throw new Exceptions.InvalidOperationException("A different schema with the GUID " + schema.GUID + " already exists.");
            }
            s_schemas[schema.GUID] = schema;
            return schema;
        }
    }

    public partial class FieldBuilder
    {
        private readonly Field m_field;
        internal FieldBuilder(Field field) { m_field = field; }
        public FieldBuilder SetDocumentation(string documentation) { m_field.Documentation = documentation; return this; }
        public FieldBuilder SetUnitType(UnitType unitType) { m_field.UnitType = unitType; return this; }
    }

    public partial class SchemaBuilder
    {
        private readonly Schema m_schema;
        public SchemaBuilder(Guid guid) { m_schema = new Schema(guid); }
        public SchemaBuilder SetSchemaName(string name) { m_schema.SchemaName = name; return this; }
        public SchemaBuilder SetVendorId(string vendorId) { m_schema.VendorId = vendorId; return this; }
        public SchemaBuilder SetReadAccessLevel(AccessLevel level) { m_schema.ReadAccessLevel = level; return this; }
        public SchemaBuilder SetWriteAccessLevel(AccessLevel level) { m_schema.WriteAccessLevel = level; return this; }
        public FieldBuilder AddSimpleField(string name, Type type) { return add(new Field(m_schema, name, type, null, false)); }
        public FieldBuilder AddArrayField(string name, Type type) { return add(new Field(m_schema, name, type, null, true)); }
        public FieldBuilder AddMapField(string name, Type keyType, Type valueType) { return add(new Field(m_schema, name, valueType, keyType, false)); }
        public Schema Finish() { return Schema.register(m_schema); }

        private FieldBuilder add(Field field)
        {
            if (m_schema.GetField(field.FieldName) != null)
                throw new Exceptions.ArgumentException("The schema has a field " + field.FieldName + " already.");
            m_schema.m_fields.Add(field);
            return new FieldBuilder(field);
        }
    }

    public partial class Entity
    {
        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        public Entity() { }
        public Entity(Schema schema) { Schema = schema; }
        public Entity(Guid guid) { Schema = Schema.Lookup(guid); }

        public Schema Schema { get; private set; }
        public bool IsValid() { return Schema != null; }

        public T Get<T>(string name) { return Get<T>(field(name)); }
        /// <summary>
        /// Both unit overloads here drop the DisplayUnitType and return the stored number as it is,
        /// unlike Revit, which converts the value from internal units into the given display unit.
        /// </summary>
        public T Get<T>(string name, DisplayUnitType unit) { return Get<T>(field(name)); }
        public T Get<T>(Field field, DisplayUnitType unit) { return Get<T>(field); }

        public T Get<T>(Field field)
        {
            object value;
            if (m_values.TryGetValue(field.FieldName, out value))
                return (T)value;
            if (field.IsMap)
                return (T)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(field.KeyType, field.ValueType));
            if (field.IsArray)
                return (T)Activator.CreateInstance(typeof(List<>).MakeGenericType(field.ValueType));
            return field.ValueType == typeof(string) ? (T)(object)"" : default(T);
        }

        public void Set<T>(string name, T value) { Set(field(name), value); }
        /// <summary>
        /// Both unit overloads here drop the DisplayUnitType and store the number unchanged, unlike
        /// Revit, which converts it from the given display unit into internal units before storing
        /// it.
        /// </summary>
        public void Set<T>(string name, T value, DisplayUnitType unit) { Set(field(name), value); }
        public void Set<T>(Field field, T value, DisplayUnitType unit) { Set(field, value); }

        public void Set<T>(Field field, T value)
        {
            if (field.IsMap)
                m_values[field.FieldName] = copyMap((System.Collections.IDictionary)value, field);
            else if (field.IsArray)
                m_values[field.FieldName] = copyList((System.Collections.IEnumerable)value, field);
            else
            {
                if (value != null && !field.ValueType.IsInstanceOfType(value))
                    throw new Exceptions.ArgumentException("The field " + field.FieldName + " holds " + field.ValueType.Name + ".");
                m_values[field.FieldName] = value;
            }
        }

        private Field field(string name)
        {
            if (Schema == null)
                throw new Exceptions.InvalidOperationException("The entity is not valid.");
            Field f = Schema.GetField(name);
            if (f == null)
                throw new Exceptions.ArgumentException("The schema has no field " + name + ".");
            return f;
        }

        private static object copyMap(System.Collections.IDictionary map, Field field)
        {
            var copy = (System.Collections.IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(field.KeyType, field.ValueType));
            foreach (System.Collections.DictionaryEntry entry in map)
                copy[entry.Key] = entry.Value;
            return copy;
        }

        private static object copyList(System.Collections.IEnumerable list, Field field)
        {
            var copy = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(field.ValueType));
            foreach (object item in list)
                copy.Add(item);
            return copy;
        }

        internal Entity copy()
        {
            Entity entity = new Entity(Schema);
            foreach (Field f in Schema.m_fields.Where(f => m_values.ContainsKey(f.FieldName)))
                entity.Set(f, m_values[f.FieldName]);
            return entity;
        }

        /// <summary>Writes the entity: each value as text, a map as key/value items, a list as items.</summary>
        internal XElement write()
        {
            XElement xml = new XElement("entity", new XAttribute("schema", Schema.GUID));
            foreach (KeyValuePair<string, object> value in m_values)
            {
                XElement f = new XElement("field", new XAttribute("name", value.Key));
                if (value.Value is System.Collections.IDictionary)
                    foreach (System.Collections.DictionaryEntry e in (System.Collections.IDictionary)value.Value)
                        f.Add(new XElement("item", new XAttribute("key", text(e.Key)), text(e.Value)));
                else if (value.Value is System.Collections.IList)
                    foreach (object item in (System.Collections.IList)value.Value)
                        f.Add(new XElement("item", text(item)));
                else
                    f.Value = text(value.Value);
                xml.Add(f);
            }
            return xml;
        }

        /// <summary>Reads an entity whose schema the add-in has built in this session; another is kept as read until it has.</summary>
        internal static void read(Element element, XElement xml)
        {
            Schema schema = Schema.Lookup(new Guid((string)xml.Attribute("schema")));
            if (schema == null)
            {
                element.m_unreadEntities[new Guid((string)xml.Attribute("schema"))] = xml;
                return;
            }
            Entity entity = new Entity(schema);
            foreach (XElement f in xml.Elements("field"))
            {
                Field field = schema.GetField((string)f.Attribute("name"));
                if (field == null)
                    continue;
                if (field.IsMap)
                {
                    var map = (System.Collections.IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(field.KeyType, field.ValueType));
                    foreach (XElement item in f.Elements("item"))
                        map[parse((string)item.Attribute("key"), field.KeyType)] = parse(item.Value, field.ValueType);
                    entity.m_values[field.FieldName] = map;
                }
                else if (field.IsArray)
                {
                    var list = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(field.ValueType));
                    foreach (XElement item in f.Elements("item"))
                        list.Add(parse(item.Value, field.ValueType));
                    entity.m_values[field.FieldName] = list;
                }
                else
                    entity.m_values[field.FieldName] = parse(f.Value, field.ValueType);
            }
            element.m_entities[schema.GUID] = entity;
        }

        private static string text(object value)
        {
            return value is ElementId ? ((ElementId)value).IntegerValue.ToString(CultureInfo.InvariantCulture)
                : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static object parse(string text, Type type)
        {
            if (type == typeof(ElementId)) return new ElementId(int.Parse(text, CultureInfo.InvariantCulture));
            if (type == typeof(Guid)) return new Guid(text);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
