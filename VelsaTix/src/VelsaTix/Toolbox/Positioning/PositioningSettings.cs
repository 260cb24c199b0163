/*
 * Holds the positioning options: five flags plus numbering settings for each element category.
 * Every flag defaults to true except SelectedElementsOnly, which defaults to false. Callers store
 * a category's numbering with setCategorySetting and read it back with getCategorySetting. Because
 * CategorySettings is a struct, each read returns a copy, so a changed copy must be passed back to
 * setCategorySetting before the change takes effect.
 */
using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Parameter = Autodesk.Revit.DB.Parameter;

using BrareRio.DBUtils;

using VelsaTix;

namespace VelsaTix.Toolbox.Positioning {
    [Serializable]
    public class PositioningSettings {
        /// <summary>
        /// Public field, starts at 1 on every new instance.
        /// </summary>
        public int version = 1;

        private bool m_useBrarerioLevelParam;
        private bool m_considerGeometry;
        private bool m_considerMaterial;
        private bool m_keepExistingPositionNumbers;
        private bool m_selectedElementsOnly;

        /// <summary>
        /// One entry per category holding the whole CategorySettings, not just the prefix; it
        /// starts empty and is filled only through setCategorySetting.
        /// </summary>
        readonly Dictionary<BuiltInCategory, CategorySettings> m_cat2Prefix = new Dictionary<BuiltInCategory, CategorySettings>();

        public PositioningSettings() {
            m_useBrarerioLevelParam = true;
            m_considerGeometry = true;
            m_considerMaterial = true;
            m_keepExistingPositionNumbers = true;
            m_selectedElementsOnly = false;
        }

        public bool UseBrarerioLevelParameter {
            get { return m_useBrarerioLevelParam; }
            set { m_useBrarerioLevelParam = value; }
        }

        public bool ConsiderGeometry {
            get { return m_considerGeometry; }
            set { m_considerGeometry = value; }
        }

        public bool ConsiderMaterial {
            get { return m_considerMaterial; }
            set { m_considerMaterial = value; }
        }

        public bool KeepExistingPositionNumbers {
            get { return m_keepExistingPositionNumbers; }
            set { m_keepExistingPositionNumbers = value; }
        }

        public bool SelectedElementsOnly {
            get { return m_selectedElementsOnly; }
            set { m_selectedElementsOnly = value; }
        }

        /// <summary>
        /// A value type, so its default has zero start, increment and digit count and a null
        /// PositionString.
        /// </summary>
        [Serializable]
        public struct CategorySettings {
            private uint m_startNumber;
            private uint m_increment;
            private uint m_minDigits;
            private string m_prefix;

            public uint NumberStart {
                get {
                    return m_startNumber;
                }
                set {
                    m_startNumber = value;
                }
            }

            public uint NumberIncrement {
                get {
                    return m_increment;
                }
                set {
                    m_increment = value;
                }
            }

            /// <summary>
            /// Exposes the field m_minDigits under the name NumberPrecision.
            /// </summary>
            public uint NumberPrecision {
                get {
                    return m_minDigits;
                }
                set {
                    m_minDigits = value;
                }
            }

            /// <summary>
            /// Exposes the field m_prefix; it is null unless it has been set.
            /// </summary>
            public string PositionString {
                get {
                    return m_prefix;
                }
                set {
                    m_prefix = value;
                }
            }
        }

        /// <summary>
        /// The indexer adds a missing category or replaces an existing entry, so setting the same
        /// category twice keeps only the second value.
        /// </summary>
        public void setCategorySetting(BuiltInCategory cat, CategorySettings settings) {
            m_cat2Prefix[cat] = settings;
        }

        public CategorySettings getCategorySetting(BuiltInCategory cat) {
            // would be nicer if we just had a default constructor for a struct,
            // but as C# doesn't support those, we have to use this pattern here
            BrareRio.Debug.rvt_assert(cat != BuiltInCategory.INVALID);
            // Asks for the category to have been stored first. When execution goes on past a
            // missing key, TryGetValue leaves res at its default, so the caller gets zero numbers
            // and a null prefix.
            BrareRio.Debug.rvt_assert(m_cat2Prefix.ContainsKey(cat));

            CategorySettings res = default(CategorySettings);
            m_cat2Prefix.TryGetValue(cat, out res);
            return res;
        }
    }
} // VelsaTix.Toolbox.Positioning
