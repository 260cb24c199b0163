using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace BrareRio.DBUtils {

	using Debug = BrareRio.Debug;
    using DBParameter = Autodesk.Revit.DB.BuiltInParameter;
	using BrareRio.DBUtils.detail;


    /// <summary>
    /// Provides comprehensive access to material properties of host objects and their structural assets implicitly.
    /// </summary>
    public static class MaterialHelper {


        /// <summary>
        /// 2500 kg/m3 gives 2500*10/1000 = 25 kN/m3, and 25 kN/m3 maps back to 2500 kg/m3, so the
        /// two conversions round-trip exactly.
        /// </summary>
        private const double DENSITY_TO_WEIGHT_FAC = 10; // comes from rule of thumb: 10 kn/m3 => 1,0 (t/m3)


        /// <summary>
        /// Reads the material id (not structural asset) from the instance's host. The element must not
        /// be an ElementType but a case specific element, e.g. a wall. 
        /// </summary>
        /// <param name="elem">Element that is queried.</param>
        /// <returns>Material id, or InvalidElementId if no material was found.</returns>
        public static ElementId getElementMaterial(Element elem) {
            // Search order, first valid id wins: the compound structure's structural layer, then
            // other Structure layers, the instance and then the type structural material
            // parameter, the category material when the element has no materials, its single
            // material, type and then instance material parameters, the category material, and the
            // first of several materials. A null type only skips the type-based steps.
            Element type = DocumentHelper.getElement(elem.Document, elem.GetTypeId());
            HostObjAttributes hostObjAtt = type as HostObjAttributes;
            if (hostObjAtt != null) {
                CompoundStructure compoundStruct = hostObjAtt.GetCompoundStructure();
                if (compoundStruct != null) {
                    // A negative index means no structural layer is designated, so GetMaterialId
                    // is never called with it.
                    if (compoundStruct.StructuralMaterialIndex >= 0) {
                        ElementId materialById = compoundStruct.GetMaterialId(compoundStruct.StructuralMaterialIndex);
                        if (materialById != ElementId.InvalidElementId) {
                            return materialById;
                        }
                    }

                    // The category material is returned as soon as a Structure layer has no
                    // material, before any later Structure layer is looked at.
                    foreach (CompoundStructureLayer structLayer in compoundStruct.GetLayers()) {
                        if (structLayer.Function == MaterialFunctionAssignment.Structure) {
                            if (structLayer.MaterialId != ElementId.InvalidElementId) {
                                return structLayer.MaterialId;
                            }
                            if (getCategoryMaterial(elem) != ElementId.InvalidElementId) {
                                return getCategoryMaterial(elem);
                            }

                        }
                    }
                }
            }


            // The instance parameter comes before the type parameter so a per-instance material
            // overrides the type.
            Parameter param = elem.get_Parameter(DBParameter.STRUCTURAL_MATERIAL_PARAM);
            if (param != null) {
                ElementId outMatId = ElementId.InvalidElementId;
                if (Parameters.readParameter(param, out outMatId)) {
                    if (outMatId != ElementId.InvalidElementId) {
                        return outMatId;
                    }
                }
            }

            // type overwrite parameter section==================================
            param = type == null ? null : type.get_Parameter(DBParameter.STRUCTURAL_MATERIAL_PARAM);
            if (param != null) {
                ElementId outMatId = ElementId.InvalidElementId;
                if (Parameters.readParameter(param, out outMatId)) {
                    if (outMatId != ElementId.InvalidElementId) {
                        return outMatId;
                    }
                }
            }

            // The category material only stands in when the element reports no non-paint materials
            // of its own.
            if (elem.GetMaterialIds(false).Count == 0) {
                if (getCategoryMaterial(elem) != ElementId.InvalidElementId) {
                    return getCategoryMaterial(elem);
                }
            }

            // Exactly one material is unambiguous and is taken directly.
            if (elem.GetMaterialIds(false).Count == 1) {
                foreach (ElementId matId in elem.GetMaterialIds(false)) {
                    if (matId != ElementId.InvalidElementId) {
                        return matId;
                    }
                }
            }

            if (type != null) {
                // Parameters are taken in the element's Parameters order; the first valid id wins.
                foreach (Parameter pTypeParam in findMaterialParameters(type)) {
                    if (pTypeParam.AsElementId() != ElementId.InvalidElementId) {
                        return pTypeParam.AsElementId();
                    }
                }
            }

            // We were not able to retrieve the material from the type parameters of a host.
            // This does not mean no type parameters specifying a material exist.
            // Therefore, we query the type _and_ the instance parameters for such parameters.
            foreach (Parameter param2 in findMaterialParameters(elem)) {
                if (param2.AsElementId() != ElementId.InvalidElementId) {
                    return param2.AsElementId();
                }
            }

            if (getCategoryMaterial(elem) != ElementId.InvalidElementId) {
                return getCategoryMaterial(elem);
            }


            // try to approximate by first member material id
            if (elem.GetMaterialIds(false).Count > 0) {
                Application.instance().logWarning(string.Format("Multiple materials found for element {0}", elem.Id));
                foreach (ElementId materialId in elem.GetMaterialIds(false)) {
                    if (materialId != ElementId.InvalidElementId) {
                        return materialId;
                    }
                }
            }


            // Callers must handle InvalidElementId; no exception is raised.
            Application.instance().logWarning(string.Format("No material found for element {0}", elem.Id));
            return ElementId.InvalidElementId;
        }

        /// <summary>
        /// Determines the structural material type associated with a given material id. 
        /// </summary>
        /// <param name="materialId">Element id referencing the material.</param>
        /// <param name="doc">Document that is queried.</param>
        /// <returns>A value of the enumeration StructuralMaterialType, or Undefined (0) on error</returns>        
        public static StructuralMaterialType getMaterialType(ElementId materialId, Document doc) {
            // Invalid ids return Undefined without touching the document. An id of a non-material
            // element also yields Undefined through the null check.
            if (materialId == ElementId.InvalidElementId) {
                return StructuralMaterialType.Undefined;
            }

			try {
				return getMaterialType(doc.GetElement(materialId) as Material);
			}
			catch (System.Exception e) {
				Debug.rvt_assert(false);
                Application.instance().logError("Determining the material type failed.", e);
				return StructuralMaterialType.Undefined;
			}
        }

        /// <summary>
        /// Determines the structural material type associated with a given Revit material
        /// instance.
        /// </summary>
        /// <param name="material">Material that is queried.</param>
        /// <returns>A value of the enumeration StructuralMaterialType, or Undefined (0) on error.</returns>
        public static StructuralMaterialType getMaterialType(Material material) {
            if (material == null) {
                return StructuralMaterialType.Undefined;
            }

            MaterialProperties properties = new MaterialProperties();
            // Only Class is used. A failed collection yields Undefined even if a class was set.
            if (getMaterialProperties(material, out properties)) {
                return properties.Class;
            }
            return StructuralMaterialType.Undefined;
        }

        /// <summary>
        /// Determines specific properties of a given material instance.
        /// </summary>
        /// <param name="material">Material that is queried.</param>
        /// <param name="properties">Properties of the given material instance. Properties will
        /// be set to invalid (indicator) values if access fails.</param>
        /// <returns>True if access succeeds, false otherwise.</returns>
        public static bool getMaterialProperties(Material material,
                                                 out MaterialProperties properties) {
            // properties is always assigned; with a null material Class is Undefined. On the
            // collector path it holds whatever the collector produced.
            properties = new MaterialProperties();
            properties.Class = StructuralMaterialType.Undefined;
            if (material == null) {
                return false;
            }

            try {
                MaterialPropertyCollector collector
                                            = MaterialPropertyCollector.createCollector(material);
                // Assets take precedence over aspects. Materials with neither get a collector that
                // always fails, so false is returned.
                return collector.collect(out properties);
            }
			catch (System.Exception e) {
				Debug.rvt_assert(false);
                Application.instance().logError(string.Format("Failed to determine properties of material {0}",
                                                               material.Id),
                                                e);
				return false;
			}
        }

        /// <summary>
        /// Calculates the weight density for a given material density.
        /// </summary>
        /// <param name="density">Material density in Kilogram per Cubic Metre.</param>
        /// <returns>Weight density in Kilonewton per Cubic Metre.</returns>
        public static double weightFromDensity(double density) {
            return density * DENSITY_TO_WEIGHT_FAC / 1000.0;
        }

        /// <summary>
        /// Calculates the density for a given material weight density.
        /// </summary>
        /// <param name="weight">Material weight density in Kilonewton per Cubic Metre.</param>
        /// <returns>Density in Kilogram per Cubic Metre.</returns>
        public static double densityFromWeight(double weight) {
            return weight * 1000.0 / DENSITY_TO_WEIGHT_FAC;
        }

        /// <summary>
        /// Determines the material id for an element based on the material associated with 
        /// the parent category
        /// </summary>
        /// <param name="elem">Element that is queried.</param>
        /// <returns>Material id of the category, or InvalidElementId.</returns>
        private static ElementId getCategoryMaterial(Element elem) {
            // A null element or category gives InvalidElementId rather than throwing.
            if (elem != null && elem.Category != null) {
                Material material = elem.Category.Material;
                if (material != null) {
                    return material.Id;
                }
            }
            return ElementId.InvalidElementId;
        }


        /// <summary>
        ///  Finds all parameters of an element that are suspected to be connected to a material definition
        /// </summary>
        /// <param name="elem">Element that is queried.</param>
        /// <returns>List of material parameters.</returns>
        private static IList<Parameter> findMaterialParameters(Element elem) {

            List<Parameter> matParameters = new List<Parameter>();
            if (elem == null) {
                return matParameters;
            }

            foreach (Parameter p in elem.Parameters) {
                // A parameter qualifies only if it stores an ElementId, sits in the Materials
                // group and has parameter type Material.
                if (p.StorageType == StorageType.ElementId) {
                    Definition definition = p.Definition;
                    if (definition != null) {
                        if (definition.ParameterGroup == BuiltInParameterGroup.PG_MATERIALS &&
                                definition.ParameterType == ParameterType.Material) {

                            matParameters.Add(p);
                        }
                    }
                }
            }
            return matParameters;
        }








    }
}
