/*
 * Three definitions each offer one built-in parameter as a choice in an element filter: a label,
 * the values found in the model, Equals as the only comparison, and a way to build a filter from
 * the chosen text. The constructor fills the value set by running the matching value collector
 * over each root node of the model. getSupportedValues turns each stored value into display text,
 * first through the optional FromParameterUnitConversion and then through the converter.
 * createFilter goes the other way: converter, then the optional ToParameterUnitConversion, then
 * Filtering.createParameterFilter wrapped in an ElementTreeNodeParameterFilter. The conversion
 * delegates are read on every call, so setting them after construction still changes the output.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using BrareRio.DBUtils;
using NumericComparisonType = BrareRio.DBUtils.Filtering.NumericComparisonType;

namespace VelsaTix.UI {
    internal sealed class StringParameterFilterDefinition : IElementFilterDefinition {

        public delegate string UnitConversionDelegate(string value);
        /// <summary>
        /// A null delegate leaves values unchanged; a listed value reaches createFilter as its
        /// stored value again only when the two conversions undo each other.
        /// </summary>
        public UnitConversionDelegate ToParameterUnitConversion = null;
        public UnitConversionDelegate FromParameterUnitConversion = null;

        BuiltInParameter m_param;
        /// <summary>
        /// Only Equals is added; getSupportedComparisonTypes returns this set itself, so changes a
        /// caller makes to it change this definition.
        /// </summary>
        readonly HashSet<NumericComparisonType> m_comparisonTypes;
        readonly HashSet<string> m_supportedValues;

        readonly StringPassthroughConverter m_converter;

        public StringParameterFilterDefinition(BuiltInParameter param, IList<ElementTreeNode> model) {
            m_param = param;
            m_comparisonTypes = new HashSet<NumericComparisonType>();
            m_supportedValues = new HashSet<string>();
            m_converter = new StringPassthroughConverter();

            m_comparisonTypes.Add(NumericComparisonType.Equals);

            setSupportedValuesFromModel(model);
        }

        public string getText() {
            return LabelUtils.GetLabelFor(m_param);
        }

        /// <summary>
        /// The order follows HashSet enumeration and is not sorted; the list is rebuilt on each
        /// call.
        /// </summary>
        public IList<string> getSupportedValues() {
            var values = new List<string>();
            foreach (var v in m_supportedValues) {
                string p = v;
                if (FromParameterUnitConversion != null) {
                    p = FromParameterUnitConversion(p);
                }
                values.Add(m_converter.valueToString(p));
            }
            return values;
        }

        public HashSet<NumericComparisonType> getSupportedComparisonTypes() {
            return m_comparisonTypes;
        }

        /// <summary>
        /// The text comes from the user, usually one of the entries from getSupportedValues, and it
        /// is converted back to parameter form before the filter is built.
        /// </summary>
        public IElementTreeNodeFilter createFilter(NumericComparisonType compType, string valueStr) {
            var value = m_converter.stringToValue(valueStr);
            if (ToParameterUnitConversion != null) {
                value = ToParameterUnitConversion(value);
            }
            return new ElementTreeNodeParameterFilter(Filtering.createParameterFilter(m_param, compType, value), m_param);
        }

        /// <summary>
        /// collect clears values on every call, so the UnionWith after each root is what gathers
        /// results across roots. An empty model leaves the set empty, a null model makes the
        /// foreach throw, and a null node makes collect throw.
        /// </summary>
        public void setSupportedValuesFromModel(IList<ElementTreeNode> model) {
            m_supportedValues.Clear();

            StringValueCollector coll = new StringValueCollector(m_param);
            var values = new HashSet<string>();

            foreach (var node in model) {
                coll.collect(node, values);
                m_supportedValues.UnionWith(values);
            }
        }

    }

    internal sealed class DoubleParameterFilterDefinition : IElementFilterDefinition {

        public delegate double UnitConversionDelegate(double value);
        public UnitConversionDelegate ToParameterUnitConversion = null;
        public UnitConversionDelegate FromParameterUnitConversion = null;

        BuiltInParameter m_param;
        readonly HashSet<NumericComparisonType> m_comparisonTypes;
        /// <summary>
        /// Exact double equality applies, so values that differ only in their last bits stay
        /// separate and may show up as list entries that look the same once formatted.
        /// </summary>
        readonly HashSet<double> m_supportedValues;

        readonly DoubleStringConverter m_converter;

        public DoubleParameterFilterDefinition(BuiltInParameter param, IList<ElementTreeNode> model) {
            m_param = param;
            m_comparisonTypes = new HashSet<NumericComparisonType>();
            m_supportedValues = new HashSet<double>();
            m_converter = new DoubleStringConverter();

            m_comparisonTypes.Add(NumericComparisonType.Equals);

            setSupportedValuesFromModel(model);
        }

        public string getText() {
            return LabelUtils.GetLabelFor(m_param);
        }

        public IList<string> getSupportedValues() {
            var values = new List<string>();
            foreach (var v in m_supportedValues) {
                double p = v;
                if (FromParameterUnitConversion != null) {
                    p = FromParameterUnitConversion(p);
                }
                values.Add(m_converter.valueToString(p));
            }
            return values;
        }

        public HashSet<NumericComparisonType> getSupportedComparisonTypes() {
            return m_comparisonTypes;
        }

        public IElementTreeNodeFilter createFilter(NumericComparisonType compType, string valueStr) {
            var value = m_converter.stringToValue(valueStr);
            if (ToParameterUnitConversion != null) {
                value = ToParameterUnitConversion(value);
            }
            return new ElementTreeNodeParameterFilter(Filtering.createParameterFilter(m_param, compType, value), m_param);
        }

        /// <summary>
        /// Same flow as the string version: clear, collect each root, merge each result before the
        /// next collect clears it.
        /// </summary>
        public void setSupportedValuesFromModel(IList<ElementTreeNode> model) {
            m_supportedValues.Clear();

            DoubleValueCollector coll = new DoubleValueCollector(m_param);
            var values = new HashSet<double>();

            foreach (var node in model) {
                coll.collect(node, values);
                m_supportedValues.UnionWith(values);
            }
        }

    }

    internal sealed class BoolParameterFilterDefinition : IElementFilterDefinition {

        /// <summary>
        /// The MarshalAs attribute only matters if the delegate is passed to unmanaged code;
        /// managed calls pass the bool as usual.
        /// </summary>
        public delegate bool UnitConversionDelegate([MarshalAs(UnmanagedType.U1)] bool value);
        public UnitConversionDelegate ToParameterUnitConversion = null;
        public UnitConversionDelegate FromParameterUnitConversion = null;

        BuiltInParameter m_param;
        readonly HashSet<NumericComparisonType> m_comparisonTypes;
        /// <summary>
        /// Holds at most two values, so the list shown to the user has at most two entries.
        /// </summary>
        readonly HashSet<bool> m_supportedValues;

        readonly BoolStringConverter m_converter;

        public BoolParameterFilterDefinition(BuiltInParameter param, IList<ElementTreeNode> model) {
            m_param = param;
            m_comparisonTypes = new HashSet<NumericComparisonType>();
            m_supportedValues = new HashSet<bool>();
            m_converter = new BoolStringConverter();

            m_comparisonTypes.Add(NumericComparisonType.Equals);

            setSupportedValuesFromModel(model);
        }

        public string getText() {
            return LabelUtils.GetLabelFor(m_param);
        }

        public IList<string> getSupportedValues() {
            var values = new List<string>();
            foreach (var v in m_supportedValues) {
                bool p = v;
                if (FromParameterUnitConversion != null) {
                    p = FromParameterUnitConversion(p);
                }
                values.Add(m_converter.valueToString(p));
            }
            return values;
        }

        public HashSet<NumericComparisonType> getSupportedComparisonTypes() {
            return m_comparisonTypes;
        }

        public IElementTreeNodeFilter createFilter(NumericComparisonType compType, string valueStr) {
            var value = m_converter.stringToValue(valueStr);
            if (ToParameterUnitConversion != null) {
                value = ToParameterUnitConversion(value);
            }
            // The parameter filter gets an integer here: true becomes 1 and false becomes 0.
            return new ElementTreeNodeParameterFilter(Filtering.createParameterFilter(m_param, compType, (value ? 1 : 0)), m_param);
        }

        /// <summary>
        /// Same flow as the other two definitions, with each root's bools merged into the set
        /// before the next collect clears the shared buffer.
        /// </summary>
        public void setSupportedValuesFromModel(IList<ElementTreeNode> model) {
            m_supportedValues.Clear();

            BoolValueCollector coll = new BoolValueCollector(m_param);
            var values = new HashSet<bool>();

            foreach (var node in model) {
                coll.collect(node, values);
                m_supportedValues.UnionWith(values);
            }
        }

    }


} // namespace VelsaTix.UI
