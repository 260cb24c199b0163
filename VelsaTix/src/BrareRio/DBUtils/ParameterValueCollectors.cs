/*
 * Three visitors gather the distinct values of one built-in parameter from the element tree below
 * a start node: one for strings, one for doubles and one for bools. collect stores the caller's
 * set, clears it, then gives itself to its ElementTreeDefaultIterator, which calls
 * visitElementTreeNode for the nodes it walks. Each visit reads the parameter and adds the value
 * to that same set, so results land straight in the caller's set. visitElementTreeNode throws
 * until collect has supplied a set.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;

namespace BrareRio.DBUtils {

    public class StringValueCollector : IElementTreeNodeVisitor {

        BuiltInParameter m_param;
        /// <summary>
        /// Holds the set passed to the last collect call, not a copy, so the caller sees every
        /// added value; it stays null until collect runs.
        /// </summary>
        HashSet<string> m_values;
        readonly ElementTreeDefaultIterator m_iterator;

        public StringValueCollector(BuiltInParameter param) {
            m_param = param;
            m_iterator = new ElementTreeDefaultIterator();
        }

        /// <summary>
        /// The copy gets a new set, so its visits never add to this collector's results; a copy
        /// made before any collect has a null set and throws on visit.
        /// </summary>
        public virtual IElementTreeNodeVisitor clone() {
            StringValueCollector copy = new StringValueCollector(m_param);
            if (m_values != null) {
                copy.m_values = new HashSet<string>(m_values);
            }
            return copy;
        }

        public virtual void visitElementTreeNode(ElementTreeNode node) {
            // Guards against a visit before collect, for example when the iterator is used on its
            // own or on a fresh clone.
            if (m_values == null) {
                throw new NullReferenceException();
            }
            Element element = node.getElement();
            string value = null;
            // Nodes without an element, or whose parameter read fails, add nothing; equal values
            // collapse into one set entry.
            if (element != null && Parameters.readParameter(element, m_param, out value)) {
                m_values.Add(value);
            }
        }

        public void collect(ElementTreeNode startNode, HashSet<string> values) {
            if (startNode == null || values == null) {
                throw new NullReferenceException();
            }
            m_values = values;
            // Clearing before the walk makes the set reflect only this start node, so calling
            // collect again with the same set discards earlier results.
            values.Clear();
            m_iterator.traverse(startNode, this);
        }

    }

    public class DoubleValueCollector : IElementTreeNodeVisitor {

        BuiltInParameter m_param;
        /// <summary>
        /// Doubles are compared exactly, so 2.0 and 2.0000001 are kept as two entries.
        /// </summary>
        HashSet<double> m_values;
        readonly ElementTreeDefaultIterator m_iterator;

        public DoubleValueCollector(BuiltInParameter param) {
            m_param = param;
            m_iterator = new ElementTreeDefaultIterator();
        }

        public virtual IElementTreeNodeVisitor clone() {
            DoubleValueCollector copy = new DoubleValueCollector(m_param);
            if (m_values != null) {
                copy.m_values = new HashSet<double>(m_values);
            }
            return copy;
        }

        public virtual void visitElementTreeNode(ElementTreeNode node) {
            if (m_values == null) {
                throw new NullReferenceException();
            }
            Element element = node.getElement();
            double value;
            if (element != null && Parameters.readParameter(element, m_param, out value)) {
                m_values.Add(value);
            }
        }

        public void collect(ElementTreeNode startNode, HashSet<double> values) {
            if (startNode == null || values == null) {
                throw new NullReferenceException();
            }
            m_values = values;
            values.Clear();
            m_iterator.traverse(startNode, this);
        }

    }

    public class BoolValueCollector : IElementTreeNodeVisitor {

        BuiltInParameter m_param;
        /// <summary>
        /// Holds at most two entries, true and false.
        /// </summary>
        HashSet<bool> m_values;
        readonly ElementTreeDefaultIterator m_iterator;

        public BoolValueCollector(BuiltInParameter param) {
            m_param = param;
            m_iterator = new ElementTreeDefaultIterator();
        }

        public virtual IElementTreeNodeVisitor clone() {
            BoolValueCollector copy = new BoolValueCollector(m_param);
            if (m_values != null) {
                copy.m_values = new HashSet<bool>(m_values);
            }
            return copy;
        }

        public virtual void visitElementTreeNode(ElementTreeNode node) {
            if (m_values == null) {
                throw new NullReferenceException();
            }
            Element element = node.getElement();
            bool value;
            if (element != null && Parameters.readParameter(element, m_param, out value)) {
                m_values.Add(value);
            }
        }

        public void collect(ElementTreeNode startNode, HashSet<bool> values) {
            if (startNode == null || values == null) {
                throw new NullReferenceException();
            }
            m_values = values;
            values.Clear();
            m_iterator.traverse(startNode, this);
        }

    }

} // namespace BrareRio.DBUtils
