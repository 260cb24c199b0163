/*
 * Produces the position strings written into Mark parameters by filling a per-category template
 * from the settings. The level placeholder receives the element's level text, and the serial
 * placeholder receives a zero-padded number. Both creators work on a dictionary supplied by the
 * caller that maps level text to a map from PositionProperty to its assigned number; equal
 * properties reuse one entry. When existing numbers are kept, the same dictionary also seeds the
 * starting serial. The default creator seeds from all levels, the level-based one from its own
 * level only. Building a string never moves the serial forward; only increaseSerial does, by the
 * category's NumberIncrement.
 */
using VelsaTix.Toolbox;
using BrareRio;
using BrareRio.DBUtils;
using System;
using System.Collections.Generic;
using Parameters = BrareRio.DBUtils.Parameters;
using SharedParameter = BrareRio.SharedParameter.Parameter;

namespace VelsaTix.Toolbox.Positioning
{
    using Autodesk.Revit.DB;
    using BrareRio;

    abstract internal class PositionStringCreatorBase : IPositionStringCreator
    {
        /// <summary>
        /// Supplies the category setting that holds the template, the start number, the increment
        /// and the precision.
        /// </summary>
        protected PositioningSettings m_settings;
        protected BuiltInCategory m_category = BuiltInCategory.INVALID;
        /// <summary>
        /// Number that the next new position receives; set by resetSerial and raised only by
        /// increaseSerial.
        /// </summary>
        protected UInt32 m_nextNumber;
        /// <summary>
        /// Held by reference, so numbers stored here are seen by any other creator built with the
        /// same dictionary.
        /// </summary>
        protected Dictionary<string, Dictionary<PositionProperty, UInt32>> m_level2positions;

        #region C_D_TOR

        public PositionStringCreatorBase(PositioningSettings settings,
                                         BuiltInCategory cat,
                                         Dictionary<string, Dictionary<PositionProperty, UInt32>> level2positions)
        {
            m_settings = settings;
            m_category = cat;
            m_level2positions = level2positions;
            // Calls the derived subResetSerial before the derived constructor body runs, so
            // derived fields still hold their initializer values at this point.
            resetSerial();
        }

        #endregion
        #region I_POSITION_STRING_CREATOR

        /// <summary>
        /// Example: NumberStart 1 and NumberIncrement 10 give the serials 1, 11 and 21 over two
        /// calls.
        /// </summary>
        public void increaseSerial()
        {
            var settings = m_settings.getCategorySetting(m_category);
            m_nextNumber += settings.NumberIncrement;
        }

        public void resetSerial()
        {
            subResetSerial();
        }

        public string createPositionString(PositionProperty prop, Element elem)
        {
            return subCreatePositionString(prop, elem);
        }

        #endregion
        #region ABSTRACT_MEMBERS
        protected abstract void subResetSerial();

        protected abstract string subCreatePositionString(PositionProperty prop, Element elem);
        #endregion

        /// <summary>
        /// Returns an empty string when the element's level cannot be resolved. With
        /// useBrarerioLevelParameter set, the level element's shared Level parameter is read,
        /// falling back to the level name when reading fails.
        /// </summary>
        public static String getElementLevelString(Element elem, bool useBrarerioLevelParameter)
        {
            var levelId = Parameters.determineElementLevel(elem);
            var level = elem.Document.GetElement(levelId);

            if (level == null)
            {
                return "";
            }

            var levelString = "";

            if (useBrarerioLevelParameter)
            {
                if (!Parameters.readParameter(level, SharedParameter.Parameter.Level, out levelString))
                {
                    levelString = level.Name;
                }
            }
            else
            {
                levelString = level.Name;
            }

            return levelString;
        }
    }

    /// <summary>
    /// Numbers a category across the whole model, seeding its serial from numbers kept on every
    /// level.
    /// </summary>
    internal class DefaultPositionStringCreator : PositionStringCreatorBase
    {
        #region C_D_TOR
        public
            DefaultPositionStringCreator(PositioningSettings settings,
                                         BuiltInCategory cat,
                                         Dictionary<string, Dictionary<PositionProperty, UInt32>> level2positions)
            : base(settings, cat, level2positions)
        {

        }
        #endregion
        #region OVERRIDES

        /// <summary>
        /// Starts at NumberStart and, when existing numbers are kept, moves past the highest number
        /// stored for this category on any level. Example: NumberStart 1 with stored 4 and 9 gives
        /// 10; with nothing stored it stays 1.
        /// </summary>
        protected override void subResetSerial()
        {
            var catSetting = m_settings.getCategorySetting(m_category);
            m_nextNumber = catSetting.NumberStart;

            if (m_settings.KeepExistingPositionNumbers)
            {
                foreach (var pair in m_level2positions)
                {
                    var pos2idx = pair.Value;

                    foreach (var propPair in pos2idx)
                    {
                        var prop = propPair.Key;
                        var idx = propPair.Value;

                        if (prop.Category == m_category)
                        {
                            m_nextNumber = Math.Max(m_nextNumber, idx + 1);
                        }
                    }
                }
            }
        }

        protected override string subCreatePositionString(PositionProperty prop, Element elem)
        {
            // Without settings there is no template, so an empty string is returned.
            if (m_settings == null)
            {
                return "";
            }

            var resProv = ResourceMgr.instance().getProvider();
            var settings = m_settings.getCategorySetting(m_category);
            var posString = settings.PositionString;
            var lvlString = getElementLevelString(elem, m_settings.UseBrarerioLevelParameter);

            // Placeholder tokens come from the resource provider rather than constants, so
            // templates must contain exactly those texts.
            if (posString.Contains(resProv.GetString("Positioning_Level_Placeholder")))
            {
                posString = posString.Replace(resProv.GetString("Positioning_Level_Placeholder"), lvlString);
            }
            // A template without the serial placeholder yields its string without reading or
            // changing the dictionary.
            if (posString.Contains(resProv.GetString("Positioning_SN_Placeholder")))
            {
                UInt32 posNum = m_nextNumber;

                if (!m_level2positions.ContainsKey(lvlString))
                {
                    m_level2positions[lvlString] = new Dictionary<PositionProperty, UInt32>();
                }

                Dictionary<PositionProperty, UInt32> pos2idx = m_level2positions[lvlString];

                // Equal properties on the same level share one entry. With ConsiderGeometry the
                // stored number is reused. Otherwise the current serial is used and the entry
                // keeps the larger value. Example: stored 3 and serial 5 give 3 with
                // ConsiderGeometry, or else 5 with the entry raised to 5.
                if (pos2idx.ContainsKey(prop))
                {
                    var number = pos2idx[prop];

                    if (m_settings.ConsiderGeometry)
                    {
                        posNum = number;
                    }
                    else
                    {
                        pos2idx[prop] = Math.Max(number, posNum);
                    }
                }
                else
                {
                    pos2idx[prop] = posNum;
                }

                // NumberPrecision becomes a D format that pads with zeros: precision 3 turns 7
                // into 007 and leaves 1234 unchanged.
                var format = string.Format("D{0}", settings.NumberPrecision.ToString());
                posString = posString.Replace(resProv.GetString("Positioning_SN_Placeholder"), posNum.ToString(format));
            }

            return posString;
        }

        #endregion
    }

    /// <summary>
    /// Numbers one category within the single level given as lvlString, so each level runs its own
    /// sequence.
    /// </summary>
    internal class LevelBasedPositionStringCreator : PositionStringCreatorBase
    {
        String m_levelString = "";

        #region C_D_TOR
        public
            LevelBasedPositionStringCreator(PositioningSettings settings,
                                            BuiltInCategory cat,
                                            Dictionary<string, Dictionary<PositionProperty, UInt32>> level2positions,
                                            String lvlString)
            : base(settings, cat, level2positions)
        {
            m_levelString = lvlString;
            resetSerial();
        }
        #endregion
        #region OVERRIDES

        /// <summary>
        /// Runs from the base constructor before m_levelString is assigned, and again from this
        /// class's constructor once it is, so that the numbers kept on its own level count.
        /// </summary>
        protected override void subResetSerial()
        {
            var catSetting = m_settings.getCategorySetting(m_category);
            m_nextNumber = catSetting.NumberStart;

            if (m_settings.KeepExistingPositionNumbers)
            {
                foreach (var pair in m_level2positions)
                {
                    var lvlString = pair.Key;

                    if (lvlString != m_levelString)
                    {
                        continue;
                    }

                    var pos2idx = pair.Value;

                    foreach (var propPair in pos2idx)
                    {
                        var prop = propPair.Key;
                        var idx = propPair.Value;

                        if (prop.Category == m_category)
                        {
                            m_nextNumber = Math.Max(m_nextNumber, idx + 1);
                        }
                    }
                }
            }
        }

        protected override string subCreatePositionString(PositionProperty prop, Element elem)
        {
            if (m_settings == null)
            {
                return "";
            }

            var resProv = ResourceMgr.instance().getProvider();
            var settings = m_settings.getCategorySetting(m_category);
            var posString = settings.PositionString;

            Debug.rvt_assert(posString.Contains(resProv.GetString("Positioning_Level_Placeholder")));

            var lvlString = getElementLevelString(elem, m_settings.UseBrarerioLevelParameter);

            // Only elements on the same level should be asigned to the same positioning string creator
            Debug.rvt_assert(m_levelString == lvlString);

            if (posString.Contains(resProv.GetString("Positioning_Level_Placeholder")))
            {
                posString = posString.Replace(resProv.GetString("Positioning_Level_Placeholder"), lvlString);
            }
            if (posString.Contains(resProv.GetString("Positioning_SN_Placeholder")))
            {
                UInt32 posNum = m_nextNumber;

                // Entries are filed under m_levelString, the level this creator was built for, and
                // not under the text read from the element.
                if (!m_level2positions.ContainsKey(m_levelString))
                {
                    m_level2positions[m_levelString] = new Dictionary<PositionProperty, UInt32>();
                }

                Dictionary<PositionProperty, UInt32> pos2idx = m_level2positions[m_levelString];

                if (pos2idx.ContainsKey(prop))
                {
                    var number = pos2idx[prop];

                    if (m_settings.ConsiderGeometry)
                    {
                        posNum = number;
                    }
                    else
                    {
                        pos2idx[prop] = Math.Max(number, posNum);
                    }
                }
                else
                {
                    pos2idx[prop] = posNum;
                }

                var format = string.Format("D{0}", settings.NumberPrecision.ToString());
                posString = posString.Replace(resProv.GetString("Positioning_SN_Placeholder"), posNum.ToString(format));
            }

            return posString;
        }
        #endregion
    }
}
