/*
 * Turns a Revit material's structural data into a MaterialProperties record in SI-style units.
 * createCollector looks up the material's structural asset element and picks one of three
 * collectors: one reads the StructuralAsset directly, one reads built-in parameters off the
 * property set element when no asset is available, and a placeholder only reports failure. Each
 * collect call fills a fresh MaterialProperties and returns true only on success; caught
 * exceptions are logged and turned into false. UnitConverter supplies the scaling used by the
 * first two collectors.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace BrareRio.DBUtils.detail
{

	using DBParameter = Autodesk.Revit.DB.BuiltInParameter;
    using Debug = BrareRio.Debug;


    #region MaterialPropertyCollector
    internal abstract class MaterialPropertyCollector
	{
		/// <summary>
		/// Every implementation assigns properties before anything can fail, so callers may read it
		/// after a false result; fields that are not set keep the defaults of new
		/// MaterialProperties().
		/// </summary>
		public abstract bool collect( out MaterialProperties properties );

		/// <summary>
		/// Throws on a null material and otherwise always returns a collector, never null, so
		/// callers can call collect without a null check.
		/// </summary>
		public static MaterialPropertyCollector createCollector(Material material)
		{
			if (material == null)
			{
				throw new ArgumentNullException();
			}

			// if the document is closed *after* the MaterialHelper is queried for
			// the material, accessing the element will produce an exception.
			PropertySetElement aspect = null;
			// Any exception while resolving the asset element, such as from a document closed
			// after the query, is swallowed and treated as having no aspect, so control falls
			// through to the placeholder.
			try
			{
				ElementId structAssetId = material.StructuralAssetId;
				aspect = DocumentHelper.getElement<PropertySetElement>(
                            material.Document, structAssetId);
			}
			catch (Exception)
			{
				aspect = null;
			}

			if (aspect != null)
			{
				// A StructuralAsset is preferred; the parameter-based collector is used only when
				// the property set element yields no asset.
				StructuralAsset asset = aspect.GetStructuralAsset();
				if (asset != null)
				{
					return new MaterialPropertyCollectorByAsset(asset);
				}
				return new MaterialPropertyCollectorByAspect(aspect);
			}

			
            // Logs with the material as context and returns the placeholder, whose collect returns
            // false, so MaterialHelper.getMaterialProperties reports failure.
            Application.instance().logWarning("Material does neither have a Structural Asset nor a "
                                              + "Structural Aspect. The material properties cannot"
                                              + " be determined.", material);
			return new MaterialPropertyCollectorDummy();
		}
	}
	#endregion

	#region MaterialPropertyCollectorByAspect
	internal class MaterialPropertyCollectorByAspect : MaterialPropertyCollector
	{
		private PropertySetElement m_aspect;

		public MaterialPropertyCollectorByAspect(PropertySetElement aspect)
		{
			if (aspect == null)
			{
				throw new ArgumentNullException();
			}

			m_aspect = aspect;
		}

		public override bool collect(out MaterialProperties properties)
		{
			Debug.rvt_assert(false);
			properties = new MaterialProperties();

			try
			{
				// If the class parameter cannot be read, the class becomes Undefined; a successful
				// read is cast directly to StructuralMaterialType.
				int matClass = 0;
				if (Parameters.readParameter(m_aspect, DBParameter.PHY_MATERIAL_PARAM_CLASS, out matClass))
				{
                    properties.Class = (StructuralMaterialType)matClass;
				}
				else
				{
					properties.Class = StructuralMaterialType.Undefined;
				}

				// The return value of this read is ignored, unlike the reads that follow.
				Parameters.readParameter(m_aspect, DBParameter.PHY_MATERIAL_PARAM_SUBCLASS, out properties.SubClass);


                // Each remaining value is assigned only when its read succeeds, so a missing
                // parameter leaves that field at its default.
                double shearMod = 0;
				if (Parameters.readParameter(m_aspect, DBParameter.PHY_MATERIAL_PARAM_SHEAR_MOD1, out shearMod))
				{
                    properties.ShearModulusX = UnitConverter.toMegaPascal(shearMod);
                }

                // Unit weight is converted to kN/m3 and then to density through
                // MaterialHelper.densityFromWeight, which multiplies by 100: a weight of 25 kN/m3
                // gives 2500 kg/m3.
                double dens = 0;
				if (Parameters.readParameter(m_aspect, DBParameter.PHY_MATERIAL_PARAM_UNIT_WEIGHT, out dens))
				{
                    double weight = UnitConverter.toKiloNewtonPerCubicMeter(dens);
					properties.Density = MaterialHelper.densityFromWeight(weight);
				}

                double YM = 0;
                if (Parameters.readParameter(m_aspect, DBParameter.PHY_MATERIAL_PARAM_YOUNG_MOD1, out YM)) {
                    properties.YoungModulusX = UnitConverter.toMegaPascal(YM);
                }

                double yield = 0;
                if (Parameters.readParameter(m_aspect, DBParameter.PHY_MATERIAL_PARAM_MINIMUM_YIELD_STRESS, out yield)) {
                    properties.YieldStress = UnitConverter.toMegaPascal(yield);
                }

                double tension = 0;
                if (Parameters.readParameter(m_aspect, DBParameter.PHY_MATERIAL_PARAM_MINIMUM_TENSILE_STRENGTH, out tension)) {
                    properties.TensileStrength = UnitConverter.toMegaPascal(tension);
                }

                // The expansion coefficient is copied without unit conversion, as in the asset
                // path.
                double therm = 0;
                if (Parameters.readParameter(m_aspect, DBParameter.PHY_MATERIAL_PARAM_EXP_COEFF1, out therm)) {
                    properties.ThermalExpansionCoefficientX = therm;
                }


                double concr = 0;
                if (Parameters.readParameter(m_aspect, DBParameter.PHY_MATERIAL_PARAM_CONCRETE_COMPRESSION, out concr)) {
                    properties.ConcreteCompression = UnitConverter.toMegaPascal(concr);
                }

				// This path reads no wood bending value, so the field is fixed at zero.
				properties.WoodBendingStrength = 0;

				return true;
			}
			catch (Exception e)
			{
				Debug.rvt_assert(false);
				
                Application.instance().logError("Failed to determine material properties from Aspect.", e);
				return false;
			}
		}
	}
	#endregion

	#region MaterialPropertyCollectorByAsset
	internal class MaterialPropertyCollectorByAsset : MaterialPropertyCollector
	{
		private StructuralAsset m_asset;

		public MaterialPropertyCollectorByAsset(StructuralAsset asset)
		{
			if (asset == null)
			{
				throw new ArgumentNullException();
			}

			m_asset = asset;
		}

		public override bool collect(out MaterialProperties properties)
		{
			properties = new MaterialProperties();
			try
			{
				// Metal maps to Steel; Basic and any asset class not listed here map to Other.
				switch(m_asset.StructuralAssetClass)
                {
                case StructuralAssetClass.Undefined:
                    { properties.Class = StructuralMaterialType.Undefined;
                    } break;
                case StructuralAssetClass.Generic:
                    { properties.Class = StructuralMaterialType.Generic;
                    } break;
                case StructuralAssetClass.Metal:
                    { properties.Class = StructuralMaterialType.Steel;
                    } break;
                case StructuralAssetClass.Concrete:
                    { properties.Class = StructuralMaterialType.Concrete;
                    } break;
                case StructuralAssetClass.Wood:
                    { properties.Class = StructuralMaterialType.Wood;
                    } break;
                case StructuralAssetClass.Basic:
                default:
					properties.Class =  StructuralMaterialType.Other;
					break;
				}

				properties.SubClass = m_asset.SubClass;
				properties.ShearModulusX = UnitConverter.toMegaPascal(m_asset.ShearModulus.X);
				// Density is taken straight from the asset through toKilogramPerCubicMeter,
				// whereas the aspect path derives it from unit weight.
				properties.Density = UnitConverter.toKilogramPerCubicMeter(m_asset.Density);
				properties.YoungModulusX = UnitConverter.toMegaPascal(m_asset.YoungModulus.X);
				properties.YieldStress = UnitConverter.toMegaPascal(m_asset.MinimumYieldStress);
				properties.TensileStrength = UnitConverter.toMegaPascal(m_asset.MinimumTensileStrength);
				properties.ThermalExpansionCoefficientX = m_asset.ThermalExpansionCoefficient.X;
				properties.ConcreteCompression = UnitConverter.toMegaPascal(m_asset.ConcreteCompression);
				properties.WoodBendingStrength = UnitConverter.toMegaPascal(m_asset.WoodBendingStrength);

				return true;
			}
			catch (Exception e)
			{
				Debug.rvt_assert(false);
                Application.instance().logError("Failed to determine material properties "
                                                + "from Asset.", e);
				return false;
			}
		}
	}
	#endregion

	#region MaterialPropertyCollectorDummy
	internal class MaterialPropertyCollectorDummy : MaterialPropertyCollector
	{
		public MaterialPropertyCollectorDummy()
		{
		}


		/// <summary>
		/// Always reports failure with default properties, so callers fall back to their own
		/// defaults, such as getMaterialType returning Undefined.
		/// </summary>
		public override bool collect(out MaterialProperties properties)
		{
			properties = new MaterialProperties();
			return false;
		}
	}
	#endregion

    


	/// <summary>
	/// Provides utility functions for unit conversion neccessary to convert between inner Revit units and
	/// SI units.
	/// </summary>
    internal static class UnitConverter
    {
        /// <summary>
        /// Converts a specified value in Revit inner units into Mega Pascal.
        /// </summary>
        /// <param name="val">Value that is to be converted, given in Revit inner units.</param>
        /// <returns>Value in Mega Pascal</returns>
        public static double toMegaPascal(double val)
        {
            // Divides by FT_2_M_FAC once, then the 1e-06 factor turns Pascal into megapascal.
            return val / Utils.Units.FT_2_M_FAC * 1e-06;
        }

        /// <summary>
        /// Converts a specified value in Revit inner units into Kilonewton per cubic meter.
        /// </summary>
        /// <param name="val">Value that is to be converted, given in Revit inner units.</param>
        /// <returns>Value in Kilonewton per cubic meter</returns>
        public static double toKiloNewtonPerCubicMeter(double val)
        {
            // Divides by a fixed factor rather than by FT_2_M_FAC and scales by 0.001; the aspect
            // collector passes the result on to MaterialHelper.densityFromWeight.
            return val / 0.09290304 * 0.001;
        }

        /// <summary>
        /// Converts a specified value in Revit inner units into kilogram per cubic meter.
        /// </summary>
        /// <param name="kilogramPerCubicFoot">Value that is to be converted, given in kilogram per cubic foot.</param>
        /// <returns>Value in kilogram per cubic meter</returns>
        public static double toKilogramPerCubicMeter(double kilogramPerCubicFoot)
        {
            // Divides by the cube of FT_2_M_FAC, because a value per cubic foot scales with the
            // length factor cubed.
            return kilogramPerCubicFoot / System.Math.Pow(Utils.Units.FT_2_M_FAC, 3);
        }
    }
	
}
