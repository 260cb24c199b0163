/*
 * Holds one material's structural data as plain fields: a Revit structural material class, a
 * subclass string, and numeric values for shear modulus, density, Young's modulus, yield and
 * tensile strength, thermal expansion, concrete compression and wood bending strength.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace BrareRio.DBUtils
{
    public struct MaterialProperties
    {
        public StructuralMaterialType Class;
        public string SubClass;
        public double ShearModulusX;
        public double Density;
        public double YoungModulusX;
        public double YieldStress;
        public double TensileStrength;
        public double ThermalExpansionCoefficientX;
        /// <summary>
        /// The struct itself doesn't tie these concrete- and wood-specific fields to the value of
        /// Class.
        /// </summary>
        public double ConcreteCompression;
        public double WoodBendingStrength;
    }
}
