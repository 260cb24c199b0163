/*
 * Builds Revit extensible-storage schema definitions on request. Callers get the one provider
 * through instance() and pass a key from the nested Schema enum to getSchema, which switches to a
 * private builder method. Each builder creates a SchemaBuilder with its own fixed GUID, sets the
 * schema name, the common vendor id and the access levels, adds documented fields, and returns the
 * result of Finish. Only the provider object is cached. No built schema is stored, so every
 * getSchema call runs its builder again.
 */
#region Using Directives

using System;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

#endregion // Using Directives

namespace BrareRio
{
    /// <summary>
    /// Defines the availability of BrareRio Schemas for Revit.
    /// </summary>
    public sealed class SchemaProvider
    {
        #region Singleton

        /// <summary>
        /// The singleton instance.
        /// </summary>
        private static SchemaProvider s_instance;

        /// <summary>
        /// Returns the static instance of the SchemaProvider class.
        /// </summary>
        /// <returns></returns>
        public static SchemaProvider instance()
        {
            // The provider is created lazily: the first call constructs it, and later calls return
            // that same object from the static field.
            if (s_instance == null)
            {
                s_instance = new SchemaProvider();
            }
            return s_instance;
        }

        #endregion // Singleton

        #region Public Schemas

        /// <summary>
        /// The key of the schemas to retrieve.
        /// </summary>
        public enum Schema
        {
            /// <summary>
            /// The explicit values run from 0 to 6, and getSchema has one case for each. A new key
            /// needs its own case and builder method, or it falls into the default branch and
            /// throws.
            /// </summary>
            Positioning = 0,
            PositioningSettings = 1,
            NOD = 2,
            OverrideVisibility = 3,
            ElementTagger = 4,
            BimtoolsAquaDat = 5,
            FormworkArea = 6
        };

        /// <summary>
        /// Returns the Schema for the given Key.
        /// </summary>
        /// <param name="schema">The key of the expected schema.</param>
        /// <returns>Returns the expected Schema.</returns>
        public Autodesk.Revit.DB.ExtensibleStorage.Schema getSchema(Schema schema)
        {
            // Inside this class the name Schema means the nested enum, so the return type has to
            // name the Revit Schema class in full. For example, getSchema(Schema.NOD) runs
            // createNODSchema, while a value cast from 7 matches no case and reaches the default
            // throw.
            switch (schema)
            {
                case Schema.Positioning: return createPositioningSchema();
                case Schema.PositioningSettings: return createPositioningSettingsSchema();
                case Schema.NOD: return createNODSchema();
                case Schema.OverrideVisibility: return createOverrideVisibilitySchema();
                case Schema.ElementTagger: return createElementTaggerSchema();
                case Schema.BimtoolsAquaDat: return createBimtoolsAquaDatSchema();
                case Schema.FormworkArea: return createFormworkSchema();
                default: throw new Exception("Unknown Schema.");
            }
        }

        #endregion // Public Schemas

        #region Schemas

        /// <summary>
        /// Eight fields record the inputs a positioning string was built from: one int, four
        /// strings, one double and two bools.
        /// </summary>
        private Autodesk.Revit.DB.ExtensibleStorage.Schema createPositioningSchema()
        {
            SchemaBuilder schemaBuilder = new SchemaBuilder(new Guid("7A53D135-D887-41B1-91D4-11BF3D20518F"));
            schemaBuilder.SetSchemaName("BrareRio_Schema_Positioning");
            schemaBuilder.SetVendorId("ZALLALIN");
            // Vendor read and write levels limit access to entities of this schema to add-ins
            // registered with the same vendor id. The Aqua schema is the only one that differs.
            schemaBuilder.SetReadAccessLevel(AccessLevel.Vendor);
            schemaBuilder.SetWriteAccessLevel(AccessLevel.Vendor);
            FieldBuilder fieldBuilderCategory = schemaBuilder.AddSimpleField("Category", typeof(int));
            fieldBuilderCategory.SetDocumentation("The positioning string had been created using this category.");
            FieldBuilder fieldBuilderElementType = schemaBuilder.AddSimpleField("ElementType", typeof(string));
            fieldBuilderElementType.SetDocumentation("The positioning string had been created using this element type.");
            FieldBuilder fieldBuilderLevel = schemaBuilder.AddSimpleField("Level", typeof(string));
            fieldBuilderLevel.SetDocumentation("The positioning string had been created using this element level.");
            FieldBuilder fieldBuilderSofLevel = schemaBuilder.AddSimpleField("BrarerioLevel", typeof(string));
            fieldBuilderSofLevel.SetDocumentation("The positioning string had been created using this brarerio level parameter value.");
            FieldBuilder fieldBuilderMaterial = schemaBuilder.AddSimpleField("Material", typeof(string));
            fieldBuilderMaterial.SetDocumentation("The positioning string had been created using this material.");
            FieldBuilder fieldBuilderVolume = schemaBuilder.AddSimpleField("Volume", typeof(double));
            // Volume is the only floating-point field in this file and the only field given a unit
            // type. It is set to UT_Custom rather than a measured unit type.
            fieldBuilderVolume.SetUnitType(UnitType.UT_Custom);
            fieldBuilderVolume.SetDocumentation("The positioning string had been created using this element volume.");
            FieldBuilder fieldBuilderConsiderGeometry = schemaBuilder.AddSimpleField("ConsiderGeometrySetting", typeof(bool));
            fieldBuilderConsiderGeometry.SetDocumentation("The positioning string had been created using this \'Consider Geometry\' setting.");
            FieldBuilder fieldBuilderConsiderMaterial = schemaBuilder.AddSimpleField("ConsiderMaterialSetting", typeof(bool));
            fieldBuilderConsiderMaterial.SetDocumentation("The positioning string had been created using this \'Consider Material\' setting.");
            return schemaBuilder.Finish();
        }

        private Autodesk.Revit.DB.ExtensibleStorage.Schema createPositioningSettingsSchema()
        {
            // The whole positioning dialog state is kept in one string field, so any structure
            // inside that string is up to the code that writes and reads it.
            SchemaBuilder schemaBuilder = new SchemaBuilder(new Guid("FA449651-FCFE-4D60-8F35-91A844ADB418"));
            schemaBuilder.SetSchemaName("BrareRio_Schema_Positioning_Settings");
            schemaBuilder.SetVendorId("ZALLALIN");
            schemaBuilder.SetReadAccessLevel(AccessLevel.Vendor);
            schemaBuilder.SetWriteAccessLevel(AccessLevel.Vendor);
            FieldBuilder fieldBuilderPositioningSettings = schemaBuilder.AddSimpleField("PositioningSettings", typeof(string));
            fieldBuilderPositioningSettings.SetDocumentation("The positioning command dialog settings.");
            return schemaBuilder.Finish();
        }

        private Autodesk.Revit.DB.ExtensibleStorage.Schema createNODSchema()
        {
            var schemaBuilder = new SchemaBuilder(new Guid("245342E7-E1E2-48DD-84B6-32B174C0AF3C"));
            schemaBuilder.SetSchemaName("BrareRio_Schema_NOD");
            schemaBuilder.SetVendorId("ZALLALIN");
            schemaBuilder.SetReadAccessLevel(AccessLevel.Vendor);
            schemaBuilder.SetWriteAccessLevel(AccessLevel.Vendor);
            // RecordList is an array field, so one entity holds a list of strings rather than a
            // single value.
            FieldBuilder fieldBuilderRecordList = schemaBuilder.AddArrayField("RecordList", typeof(string));
            fieldBuilderRecordList.SetDocumentation("All the NOD data as string list.");
            return schemaBuilder.Finish();
        }
        private Autodesk.Revit.DB.ExtensibleStorage.Schema createOverrideVisibilitySchema()
        {
            var schemaBuilder = new SchemaBuilder(new Guid("02018F0D-899F-4B30-9778-F2B12AE05376"));
            schemaBuilder.SetSchemaName("BrareRio_Schema_OverrideVisibility");
            schemaBuilder.SetVendorId("ZALLALIN");
            schemaBuilder.SetReadAccessLevel(AccessLevel.Vendor);
            schemaBuilder.SetWriteAccessLevel(AccessLevel.Vendor);
            // A map field with string keys and string values lets one entity hold a separate entry
            // for each view. Both the view key and its category list are kept as strings.
            FieldBuilder fieldBuilderMapField = schemaBuilder.AddMapField("View2Categories", typeof(string), typeof(string));
            fieldBuilderMapField.SetDocumentation("View2Categories maps the GUID of a View to all the BuiltInCategories that were disabled in that view by the Override Visibility command.");
            return schemaBuilder.Finish();
        }
        private Autodesk.Revit.DB.ExtensibleStorage.Schema createElementTaggerSchema()
        {
            // This schema and the formwork schema each have a single string field named
            // DialogData. Their different GUIDs and schema names keep them apart as separate
            // schemas.
            var schemaBuilder = new SchemaBuilder(new Guid("C249F3A4-8338-4F38-8CC2-35311BC3BA5F"));
            schemaBuilder.SetSchemaName("BrareRio_Schema_ElementTagger");
            schemaBuilder.SetVendorId("ZALLALIN");
            schemaBuilder.SetReadAccessLevel(AccessLevel.Vendor);
            schemaBuilder.SetWriteAccessLevel(AccessLevel.Vendor);
            FieldBuilder fieldBuilderDialogData = schemaBuilder.AddSimpleField("DialogData", typeof(string));
            fieldBuilderDialogData.SetDocumentation("The element tagger command dialog data.");
            return schemaBuilder.Finish();
        }
        private Autodesk.Revit.DB.ExtensibleStorage.Schema createBimtoolsAquaDatSchema()
        {
            var schemaBuilder = new SchemaBuilder(new Guid("2E44B463-AF86-45DD-B96E-0DDD02ACC6E0"));
            schemaBuilder.SetSchemaName("BrareRio_Schema_Bimtools_Aqua_Section_Info");
            schemaBuilder.SetVendorId("ZALLALIN");
            // Read access here is Public, so any add-in can read this data, while write access
            // stays limited to the vendor as in the other schemas.
            schemaBuilder.SetReadAccessLevel(AccessLevel.Public);
            schemaBuilder.SetWriteAccessLevel(AccessLevel.Vendor);
            // The integer Version is stored beside DatString, so a reader can check which version
            // of the dat string it holds before parsing it.
            FieldBuilder fieldBuilderVersion = schemaBuilder.AddSimpleField("Version", typeof(int));
            fieldBuilderVersion.SetDocumentation("The version of the dat string.");
            FieldBuilder fieldBuilderDatString = schemaBuilder.AddSimpleField("DatString", typeof(string));
            fieldBuilderDatString.SetDocumentation("The Aqua Dat string.");
            return schemaBuilder.Finish();
        }
        private Autodesk.Revit.DB.ExtensibleStorage.Schema createFormworkSchema()
        {
            // The method name and the schema name say Formwork, while the enum key is
            // FormworkArea. The GUID passed here is what ties the key to this definition.
            var schemaBuilder = new SchemaBuilder(new Guid("EBEC4711-CBE6-4CDC-BB5D-560B6AC8A2F4"));
            schemaBuilder.SetSchemaName("BrareRio_Schema_Formwork");
            schemaBuilder.SetVendorId("ZALLALIN");
            schemaBuilder.SetReadAccessLevel(AccessLevel.Vendor);
            schemaBuilder.SetWriteAccessLevel(AccessLevel.Vendor);
            FieldBuilder fieldBuilderDialogData = schemaBuilder.AddSimpleField("DialogData", typeof(string));
            fieldBuilderDialogData.SetDocumentation("The Formwork command dialog data.");
            return schemaBuilder.Finish();
        }

        #endregion // Schemas
    }
}
