#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;

using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;

using BrareRio.DBUtils;

#endregion // Using Directives

namespace BrareRio
{
    /// <summary>
    /// Represents a Revit SharedParameter.
    /// </summary>
    public sealed class SharedParameter
    {
        #region Static Members

        /// <summary>
        /// Keys to access a specific SharedParameter.
        /// The enum values are grouped in ranges (0s, 100s, 200s); each value needs an entry in
        /// the GUID map in the static constructor, or lookups throw KeyNotFoundException.
        /// </summary>
        public enum Parameter
        {
            PrimaryGroup = 0,
            LoadDistributionArea = 1,
            UseExcentricity = 2,
            EffectiveWidth = 3,
            ElementName = 4,
            LoadDivision = 5,

            Reinforcement_SOF_Sheet = 100,
            Reinforcement_Rebar_Shape_A = 101,
            Reinforcement_Rebar_Shape_B = 102,
            Reinforcement_Rebar_Shape_C = 103,
            Reinforcement_Rebar_Shape_D = 104,
            Reinforcement_Rebar_Shape_E = 105,
            Reinforcement_Rebar_Shape_F = 106,
            Reinforcement_Rebar_Shape_G = 107,
            Reinforcement_Rebar_Shape_H = 108,

            BrareRio_HeadShared = 200,
            BrareRio_HeadProject = 201,
            BrareRio_SillShared = 202,
            BrareRio_SillProject = 203,


            BrareRio_FormworkArea_Side = 204,
            BrareRio_FormworkArea_Bottom = 205,

            BiMTOOLS_StructuralMaterial = 206,
            Level = 207
        }

        /// <summary>
        /// Map every Parameter enum to the corresponding parameter guid.
        /// </summary>
        private static Dictionary<Parameter, Guid> s_parameter2GuidMap = new Dictionary<Parameter, Guid>();

        /// <summary>
        /// Maps the file resource name to the extracted temp file path.
        /// </summary>
        private static Dictionary<string, string> s_resourceName2FilePathMap = new Dictionary<string, string>();

        /// <summary>
        /// Fills both maps once per AppDomain before first use of the class.
        /// </summary>
        static SharedParameter()
        {
            // These GUIDs must match the GUIDs in the embedded shared parameter files, since
            // definitions are looked up by GUID, not by name.
            s_parameter2GuidMap[Parameter.PrimaryGroup] = new Guid("8426a45c-fab0-43c2-ba50-827d2407d4be");
            s_parameter2GuidMap[Parameter.LoadDistributionArea] = new Guid("41d5c134-52c8-4ba3-a05e-893e20bf2114");
            s_parameter2GuidMap[Parameter.UseExcentricity] = new Guid("5b50cb7d-8e15-44cf-bbf2-9c747a042f99");
            s_parameter2GuidMap[Parameter.EffectiveWidth] = new Guid("6e587c40-c47c-4fa0-99fe-0e1fc0e50609");
            s_parameter2GuidMap[Parameter.ElementName] = new Guid("14110d25-7566-4b55-bdde-3e7a56402833");
            s_parameter2GuidMap[Parameter.LoadDivision] = new Guid("ec2c95ea-526b-4ab2-94c8-3820d654c5f6");

            s_parameter2GuidMap[Parameter.Reinforcement_SOF_Sheet] = new Guid("12528d36-c906-4cee-a8cc-56468f55ecf6");
            s_parameter2GuidMap[Parameter.Reinforcement_Rebar_Shape_A] = new Guid("2873e5b8-2979-4bd6-93c3-ccc702642257");
            s_parameter2GuidMap[Parameter.Reinforcement_Rebar_Shape_B] = new Guid("b92920d5-3349-421a-a452-258ace295e30");
            s_parameter2GuidMap[Parameter.Reinforcement_Rebar_Shape_C] = new Guid("0437d023-f6c1-4ea4-b585-a1cf6345d431");
            s_parameter2GuidMap[Parameter.Reinforcement_Rebar_Shape_D] = new Guid("8b63d6dd-de07-40a1-9e72-0129718dc54d");
            s_parameter2GuidMap[Parameter.Reinforcement_Rebar_Shape_E] = new Guid("a1435df1-bd26-43d1-b5a9-33f7c2e20955");
            s_parameter2GuidMap[Parameter.Reinforcement_Rebar_Shape_F] = new Guid("896014e5-b4b2-4808-b97c-b0d20c14c385");
            s_parameter2GuidMap[Parameter.Reinforcement_Rebar_Shape_G] = new Guid("0b393c42-78c3-4cee-b68e-e888e30a3eb0");
            s_parameter2GuidMap[Parameter.Reinforcement_Rebar_Shape_H] = new Guid("ba045905-2afb-42c4-a6e2-1c06e753630d");

            s_parameter2GuidMap[Parameter.BrareRio_HeadShared] = new Guid("48ff4517-a587-44b0-a22d-2bc74a9ef8f8");
            s_parameter2GuidMap[Parameter.BrareRio_HeadProject] = new Guid("9f2c311c-4bc2-4e30-812d-ac3e606fedfd");
            s_parameter2GuidMap[Parameter.BrareRio_SillShared] = new Guid("8bba3d3c-4d00-4539-b079-425c8e02b13b");
            s_parameter2GuidMap[Parameter.BrareRio_SillProject] = new Guid("44955d81-dd86-4f49-adbc-f6c60d05a209");


            s_parameter2GuidMap[Parameter.BrareRio_FormworkArea_Side] = new Guid("1a5c29e1-26db-430c-b3d9-548afa9cb3c1");
            s_parameter2GuidMap[Parameter.BrareRio_FormworkArea_Bottom] = new Guid("ab94d75f-b837-422a-bab1-64507d300dcb");
            s_parameter2GuidMap[Parameter.BiMTOOLS_StructuralMaterial] = new Guid("5c9b0bdf-be3a-46f9-b41f-1d4a28041c96");

            s_parameter2GuidMap[Parameter.Level] = new Guid("d0a839ae-b745-437a-8df5-a80bba7f2a8d");

            // Keys are manifest resource names; a null value means the file has not been extracted
            // yet and is filled in lazily by getOrCreateSharedParameterFile.
            s_resourceName2FilePathMap["BrareRio.files.shared_parameter.BrareRio_Shared_Parameter_FEA.txt"] = null;
            s_resourceName2FilePathMap["BrareRio.files.shared_parameter.BrareRio_Shared_Parameter_Reinforcement.txt"] = null;
            s_resourceName2FilePathMap["BrareRio.files.shared_parameter.BrareRio_Shared_Parameter_BiMTOOLS.txt"] = null;
        }

        /// <summary>
        /// Returns the SharedParameter GUID for the given Parameter.
        /// </summary>
        /// <param name="parameter">The parameter for which the GUID is requested.</param>
        /// <returns>Returns the corresponding GUID.</returns>
        public static Guid getParameterGUID(Parameter parameter)
        {
            // Throws KeyNotFoundException for an enum value that has no GUID entry.
            return s_parameter2GuidMap[parameter];
        }

        #endregion // Static Members

        #region Constructors

        /// <summary>
        /// Constructs a valid class.
        /// </summary>
        /// <param name="doc">The current document or a family document.</param>
        /// <param name="parameterId">The Id of the parameter.</param>
        public SharedParameter(Document doc, Parameter parameterId)
        {
            if (doc == null)
            {
                throw new System.ArgumentNullException();
            }
            m_doc = doc;
            // Resolving the GUID here makes an unmapped parameter fail at construction rather than
            // at first use.
            m_parameterGuid = s_parameter2GuidMap[parameterId];
        }

        #endregion // Constructors

        #region Methods

        /// <summary>
        /// Returns the ExternalDefinition for the SharedParameter.
        /// </summary>
        /// <returns>Returns the Definition or 'null' if an error occurred.</returns>
        public ExternalDefinition getDefinition()
        {
            try
            {
                // The definition is cached per instance after the first successful lookup.
                if (m_definition != null)
                {
                    return m_definition;
                }
                // The keys are copied into a list because getOrCreateSharedParameterFile writes
                // back into the same dictionary, and changing a dictionary while enumerating its
                // keys throws.
                List<string> keys = new List<string>(s_resourceName2FilePathMap.Keys);
                // Files are searched in dictionary order and the first file containing the GUID
                // wins; a GUID present in none leaves the result null.
                foreach (string resourceName in keys)
                {
                    string filePath = getOrCreateSharedParameterFile(resourceName);
                    m_definition = getDefinitionFromFile(m_doc.Application, filePath, m_parameterGuid);
                    if (m_definition != null)
                    {
                        break;
                    }
                }
                Debug.rvt_assert(m_definition != null);
                return m_definition;
            }
            catch (Exception exception)
            {
                Debug.rvt_assert(false);
                Application.instance().logError("Failed to retrieve Shared Parameter Definition.", exception);
                return null;
            }
        }

        /// <summary>
        /// Adds a BiMTOOLS Shared Parameter as for all instances in an element.
        /// </summary>
        /// <param name="categorySet">The element to adopt the parameter.</param>
        public void addForInstances(CategorySet categorySet)
        {
            addForInstances(categorySet, BuiltInParameterGroup.INVALID);
        }

        /// <summary>
        /// Adds a BiMTOOLS Shared Parameter as for all instances in an element.
        /// </summary>
        /// <param name="categorySet">The element to adopt the parameter.</param>
        /// <param name="group">The built-in parameter group for the created parameter.</param>
        public void addForInstances(CategorySet categorySet, BuiltInParameterGroup group)
        {
            if (categorySet == null)
            {
                throw new System.ArgumentNullException();
            }
            try
            {
                // Returning early when a binding already exists avoids inserting the same
                // definition twice.
                if (exists())
                {
                    return;
                }
                // getDefinition can return null, in which case Insert throws and the exception is
                // logged by the catch below rather than passed to the caller.
                var definition = getDefinition();
                var binding = m_doc.Application.Create.NewInstanceBinding(categorySet);
                // INVALID as the group places the parameter in Revit's default group.
                bool bind = m_doc.ParameterBindings.Insert(definition, binding, group);
                if (!bind)
                {
                    Debug.rvt_assert(false);
                    Application.instance().logError(String.Format("SharedParameter.addForInstances(): " +
                        "Failed to bind Shared Parameter Definition {0}.", definition.Name));
                }
            }
            catch (Exception exception)
            {
                Debug.rvt_assert(false);
                Application.instance().logError("SharedParameter.addForInstances(): Failed to bind Shared Parameter Definition.", exception);
            }
        }

        /// <summary>
        /// Adds a BiMTOOLS Shared Parameter as for all instances in an element.
        /// </summary>
        /// <param name="cat">The element category to adopt the parameter.</param>
        public void addForInstances(BuiltInCategory cat)
        {
            addForInstances(cat, BuiltInParameterGroup.INVALID);
        }

        /// <summary>
        /// Adds a BiMTOOLS Shared Parameter as for all instances in an element.
        /// </summary>
        /// <param name="cat">The element category to adopt the parameter.</param>
        /// <param name="group">The built-in parameter group for the created parameter.</param>
        public void addForInstances(BuiltInCategory cat, BuiltInParameterGroup group)
        {
            if (cat == BuiltInCategory.INVALID)
            {
                throw new System.ArgumentException();
            }
            try
            {
                // Checked before building the category set so an existing parameter skips the
                // category lookup.
                if (exists())
                {
                    return;
                }
                var categorySet = new CategorySet();
                // If the category does not exist in this document, the lookup may yield no
                // category and the failure is logged by the catch.
                categorySet.Insert(DocumentHelper.getCategoryForBuiltIn(m_doc, cat));
                addForInstances(categorySet, group);
            }
            catch (Exception exception)
            {
                Debug.rvt_assert(false);
                Application.instance().logError("Failed to bind Shared Parameter Definition.", exception);
            }
        }

        /// <summary>
        /// Adds a BiMTOOLS Shared Parameter as for all types in an element.
        /// </summary>
        /// <param name="categorySet">The element to adopt the parameter.</param>
        public void addForTypes(CategorySet categorySet)
        {
            addForTypes(categorySet, BuiltInParameterGroup.INVALID);
        }

        /// <summary>
        /// Adds a BiMTOOLS Shared Parameter as for all types in an element.
        /// </summary>
        /// <param name="categorySet">The element to adopt the parameter.</param>
        /// <param name="group">The built-in parameter group for the created parameter.</param>
        public void addForTypes(CategorySet categorySet, BuiltInParameterGroup group)
        {
            if (categorySet == null)
            {
                throw new System.ArgumentNullException();
            }
            try
            {
                if (exists())
                {
                    return;
                }
                var definition = getDefinition();
                var binding = m_doc.Application.Create.NewTypeBinding(categorySet);
                bool bind = m_doc.ParameterBindings.Insert(definition, binding, group);
                if (!bind)
                {
                    Debug.rvt_assert(false);
                    Application.instance().logError(String.Format("SharedParameter.addForTypes(): " +
                        "Failed to bind Shared Parameter Definition {0}.", definition.Name));
                }
            }
            catch (Exception exception)
            {
                Debug.rvt_assert(false);
                Application.instance().logError("SharedParameter.addForTypes(): Failed to bind Shared Parameter Definition.", exception);
            }
        }

        /// <summary>
        /// Adds a BiMTOOLS Shared Parameter as for all types in an element.
        /// </summary>
        /// <param name="cat">The element category to adopt the parameter.</param>
        public void addForTypes(BuiltInCategory cat)
        {
            addForTypes(cat, BuiltInParameterGroup.INVALID);
        }

        /// <summary>
        /// Adds a BiMTOOLS Shared Parameter as for all types in an element.
        /// </summary>
        /// <param name="cat">The element category to adopt the parameter.</param>
        /// <param name="group">The built-in parameter group for the created parameter.</param>
        public void addForTypes(BuiltInCategory cat, BuiltInParameterGroup group)
        {
            if (cat == BuiltInCategory.INVALID)
            {
                throw new System.ArgumentException();
            }
            try
            {
                if (exists())
                {
                    return;
                }
                var categorySet = new CategorySet();
                categorySet.Insert(DocumentHelper.getCategoryForBuiltIn(m_doc, cat));
                addForTypes(categorySet, group);
            }
            catch (Exception exception)
            {
                Debug.rvt_assert(false);
                Application.instance().logError("Failed to bind Shared Parameter Definition.", exception);
            }
        }

        /// <summary>
        /// Removes the SharedParameter from a Document.
        /// </summary>
        public void remove()
        {
            try
            {
                Definition internalDefinition = getInternalDefinitionMatch();
                if (internalDefinition != null)
                {
                    bool unbind = m_doc.ParameterBindings.Remove(internalDefinition);
                    Debug.rvt_assert(unbind);
                }
            }
            catch (Exception exception)
            {
                Debug.rvt_assert(false);
                Application.instance().logError("Failed to remove Shared Parameter Definition.", exception);
            }
        }

        /// <summary>
        /// Returns true if the SharedParameter is bound to the given Document.
        /// </summary>
        /// <returns>Returns true if the parameter has been defined.</returns>
        public bool exists()
        {
            try
            {
                // Any exception inside the check is logged and reported as not existing, so the
                // add methods would then try to bind again.
                return getInternalDefinitionMatch() != null;
            }
            catch (Exception exception)
            {
                Debug.rvt_assert(false);
                Application.instance().logError("Failed to test Shared Parameter Definition.", exception);
                return false;
            }
        }

        /// <summary>
        /// Returns the name of the SharedParameter.
        /// </summary>
        /// <returns>The name of the SharedParameter or null if an error occurred.</returns>
        public string getName()
        {
            Definition definition = getDefinition();
            if (definition == null)
            {
                return null;
            }
            return definition.Name;
        }

        /// <summary>
        /// Returns the Parameter of an Element for this Parameter definition.
        /// </summary>
        /// <param name="element">The element to test.</param>
        /// <returns>The corresponding Parameter or null if an error occurred.</returns>
        public Autodesk.Revit.DB.Parameter getElementParameter(Element element)
        {
            if (element == null)
            {
                throw new System.ArgumentNullException();
            }
            try
            {
                ExternalDefinition externalDefinition = getDefinition();
                // Looks the parameter up by GUID, so a project parameter with the same name but a
                // different GUID is not matched.
                return element.get_Parameter(externalDefinition.GUID);
            }
            catch (Exception exception)
            {
                Debug.rvt_assert(false);
                Application.instance().logError("Failed to get Shared Parameter from element.", exception);
                return null;
            }
        }

        /// <summary>
        /// Returns the SharedParameter as included in the project.
        /// </summary>
        /// <returns>Returns Definition or null if an error occurred.</returns>
        private Definition getInternalDefinitionMatch()
        {
            // A match is a binding whose definition name equals the external name, also when no
            // element in its categories exists yet.
            try
            {
                var definition = getDefinition();
                var iterator = m_doc.ParameterBindings.ForwardIterator();
                while (iterator.MoveNext())
                {
                    var binding = iterator.Current as ElementBinding;
                    var definitionBinding = iterator.Key;
                    // Bindings are filtered by name first because the map key is the internal
                    // definition, which is compared cheaply by name before scanning elements.
                    if (binding == null || definitionBinding == null || definitionBinding.Name != definition.Name)
                    {
                        continue;
                    }

                    foreach (Category category in binding.Categories)
                    {
                        var collector = new FilteredElementCollector(m_doc);
                        // Each category is scanned with a fresh collector, so on large models this
                        // walks many elements.
                        foreach (var element in collector.OfCategoryId(category.Id))
                        {
                            var parameter = getElementParameter(element);
                            if (parameter != null && parameter.Definition != null)
                            {
                                return parameter.Definition;
                            }
                        }
                    }
                    return definitionBinding;
                }
                return null;
            }
            catch (Exception exception)
            {
                Debug.rvt_assert(false);
                Application.instance().logError("Failed to get InternalDefinition.", exception);
                return null;
            }
        }

        /// <summary>
        /// Returns the SharedParameter as defined in the shared parameter file.
        /// </summary>
        /// <param name="path">The path to the SharedParameter file.</param>
        /// <param name="guid">A parameter GUID.</param>
        /// <returns>Returns the definition or null if an error occurred.</returns>
        private static ExternalDefinition getDefinitionFromFile(Autodesk.Revit.ApplicationServices.Application app, string path, Guid guid)
        {
            try
            {
                // The application's shared parameter file setting is global, so the user's path is
                // saved and restored around opening the embedded file.
                string orgSharedParameterPath = app.SharedParametersFilename;
                app.SharedParametersFilename = path;
                DefinitionFile definitionFile;
                try
                {
                    definitionFile = app.OpenSharedParameterFile();
                }
                finally
                {
                    // Restored right after opening, before the groups are walked, also when
                    // opening throws.
                    app.SharedParametersFilename = orgSharedParameterPath;
                }
                foreach (var definitionGroup in definitionFile.Groups)
                {
                    foreach (ExternalDefinition extDefinition in definitionGroup.Definitions)
                    {
                        // Items of the wrong type would throw an InvalidCastException in the
                        // foreach cast, which the catch logs and turns into null.
                        if (extDefinition != null && extDefinition.GUID == guid)
                        {
                            return extDefinition;
                        }
                    }
                }
                return null;
            }
            catch (Exception exception)
            {
                Debug.rvt_assert(false);
                Application.instance().logError("Failed to retrieve Shared Parameter Definition from SPF.", exception);
                return null;
            }
        }

        /// <summary>
        /// Extracts the SharedParameter file and returns the path of that file.
        /// </summary>
        /// <returns>Returns the path to the SPF or null if the extraction failed.</returns>
        private static string getOrCreateSharedParameterFile(string resourceName)
        {
            try
            {
                string tempPath = s_resourceName2FilePathMap[resourceName];
                // The file is extracted again if it was never extracted or the temp file has been
                // deleted since.
                if (String.IsNullOrEmpty(tempPath) || !File.Exists(tempPath))
                {
                    // Returns null if no resource has this name, which makes CopyTo throw and the
                    // method log and return null.
                    Stream spStream = System.Reflection.Assembly.GetExecutingAssembly().
                                            GetManifestResourceStream(resourceName);
                    // GetTempFileName creates an empty uniquely named file, which is then
                    // overwritten with the resource contents.
                    tempPath = Path.GetTempFileName();
                    using (spStream)
                    using (var spFile = File.OpenWrite(tempPath))
                    {
                        spStream.CopyTo(spFile);
                        spFile.Close();
                    }
                    // Caching the path means each resource is written to disk once per session
                    // unless the file disappears.
                    s_resourceName2FilePathMap[resourceName] = tempPath;
                }
                return s_resourceName2FilePathMap[resourceName];
            }
            catch (Exception exception)
            {
                Debug.rvt_assert(false);
                Application.instance().logError("Failed to create Shared Parameter File.", exception);
                return null;
            }
        }

        #endregion // Methods

        #region Members

        /// <summary>
        /// The SharedParameter GUID.
        /// </summary>
        private Guid m_parameterGuid;

        /// <summary>
        /// The ExternalDefinition.
        /// </summary>
        private ExternalDefinition m_definition = null;

        /// <summary>
        /// A pointer to the expected Document.
        /// </summary>
        private readonly Document m_doc;

        #endregion // Members
    }
}
