/*
 * Holds the font settings of a text or dimension type as nullable values, where null means unknown
 * after a read and "leave as is" on a write. subReadProperty fills the fields from the element's
 * built-in parameters, and subWriteProperty sets each non-null field inside one Revit transaction.
 * When at least one parameter was set, subWriteProperty can rename the type from the result of
 * buildFontName. subClone and subEquals cover every field, so a copy read from one node can be
 * compared with a copy read from another. Size and border offset set by a caller are taken as
 * millimetres, while values read back are converted from feet.
 */
using System;
using System.Linq;
using System.Text;

using BrareRio;
using BrareRio.DBUtils;

using Autodesk.Revit.DB;

using Units = BrareRio.Utils.Units;

namespace VelsaTix.Toolbox.ChangeFontCmd
{
    /// <summary>
    /// Font settings of one element type, read from and written to its built-in parameters; each
    /// nullable field is written only when it holds a value.
    /// </summary>
    sealed class FontProperty : NodePropertyBase
    {
        /// <summary>
        /// Defaults used until a read or a setter replaces them, with the tick mark left null; for
        /// example the default object builds the name "3,0mm Arial", because colour 0, width factor
        /// 1 and border offset 1 add nothing to it.
        /// </summary>
        public FontProperty()
        {
            m_fontName = "Arial";
            m_fontSize = 3;
            m_fontColor = 0;
            m_widthFactor = 1;
            m_textOffset = 2;
            m_borderOffset = 1;
            m_showBorder = false;
            m_underline = false;
            m_italic = false;
            m_bold = false;
            m_textBackground = TextElementBackground.TBGR_OPAQUE;
            m_Rename = true;
        }

        public string FontName
        {
            get { return m_fontName; }
            set { m_fontName = value; }
        }

        /// <summary>
        /// Set by a caller in millimetres; subWriteProperty converts it to feet with Units.mm2ft,
        /// while a value filled by subReadProperty is stored as read.
        /// </summary>
        public Nullable<double> FontSize
        {
            get { return m_fontSize; }
            set { m_fontSize = value; }
        }

        /// <summary>
        /// Packed colour with red in bits 0 to 7, green in bits 8 to 15 and blue in bits 16 to 23,
        /// as unpacked in buildFontName.
        /// </summary>
        public Nullable<UInt32> FontColor
        {
            get { return m_fontColor; }
            set { m_fontColor = value; }
        }

        public Nullable<double> WidthFactor
        {
            get { return m_widthFactor; }
            set { m_widthFactor = value; }
        }

        public Nullable<double> TextOffset
        {
            get { return m_textOffset; }
            set { m_textOffset = value; }
        }

        public Nullable<double> BorderOffset
        {
            get { return m_borderOffset; }
            set { m_borderOffset = value; }
        }

        public Nullable<bool> ShowBorder
        {
            get { return m_showBorder; }
            set { m_showBorder = value; }
        }

        public Nullable<bool> Underline
        {
            get { return m_underline; }
            set { m_underline = value; }
        }

        public Nullable<bool> Italic
        {
            get { return m_italic; }
            set { m_italic = value; }
        }

        public Nullable<bool> Bold
        {
            get { return m_bold; }
            set { m_bold = value; }
        }

        public Nullable<TextElementBackground> TextBackground
        {
            get { return m_textBackground; }
            set { m_textBackground = value; }
        }

        /// <summary>
        /// Name of the dimension tick mark type; only subReadProperty fills it, and
        /// subWriteProperty never writes it.
        /// </summary>
        public string DimensionTickMark
        {
            get { return m_dimensionTickMark; }
            set { m_dimensionTickMark = value; }
        }

        /// <summary>
        /// When true, a successful write renames the type with buildFontName, unless it is a
        /// radial, diameter or angular dimension type.
        /// </summary>
        public bool Rename
        {
            get { return m_Rename; }
            set { m_Rename = value; }
        }

        /// <summary>
        /// Returns a field-by-field copy; the tick mark and Rename flag are copied as well, so the
        /// clone compares equal in subEquals.
        /// </summary>
        protected sealed override IElementProperty subClone()
        {
            var pCopy = new FontProperty();
            pCopy.m_fontName = this.m_fontName;
            pCopy.m_fontSize = this.m_fontSize;
            pCopy.m_fontColor = this.m_fontColor;
            pCopy.m_widthFactor = this.m_widthFactor;
            pCopy.m_textOffset = this.m_textOffset;
            pCopy.m_borderOffset = this.m_borderOffset;
            pCopy.m_underline = this.m_underline;
            pCopy.m_italic = this.m_italic;
            pCopy.m_bold = this.m_bold;
            pCopy.m_showBorder = this.m_showBorder;
            pCopy.m_textBackground = this.m_textBackground;
            pCopy.m_dimensionTickMark = this.m_dimensionTickMark;
            pCopy.m_Rename = this.m_Rename;

            return pCopy;
        }

        /// <summary>
        /// Overwrites every setting except Rename from the node's element, and nulls each one whose
        /// parameter can't be read, so later writes skip it; returns false only for a missing
        /// element or an exception.
        /// </summary>
        protected sealed override bool subReadProperty(ElementTreeNode node)
        {
            try
            {
                // A node without an element gives no property; false lets the caller leave that
                // node out.
                Element nodeElement = node.getElement();
                if (nodeElement == null)
                    return false;

                //set default values
                string fontName = "";
                //read the text style (font, size, ...)
                if (Parameters.readParameter(nodeElement, BuiltInParameter.TEXT_FONT, out fontName))
                    m_fontName = fontName;
                else
                    m_fontName = null;

                double fontSize = 0.0;
                if (Parameters.readParameter(nodeElement, BuiltInParameter.TEXT_SIZE, out fontSize))
                    m_fontSize = fontSize;
                else
                    m_fontSize = null;

                // The parameter is read as a signed int and stored unsigned; subWriteProperty
                // casts it back to Int32, so the bit pattern is kept.
                Int32 nFontColor = 0;
                if (Parameters.readParameter(nodeElement, BuiltInParameter.LINE_COLOR, out nFontColor))
                    m_fontColor = (UInt32)nFontColor;
                else
                    m_fontColor = null;

                //read the Width factor from font
                double dWidthFactor = 0.0;
                if (Parameters.readParameter(nodeElement, BuiltInParameter.TEXT_WIDTH_SCALE, out dWidthFactor))
                    m_widthFactor = dWidthFactor;
                else
                    m_widthFactor = null;

                double dBorderOffset = 0.0;
                if (Parameters.readParameter(nodeElement, BuiltInParameter.TEXT_BOX_OFFSET, out dBorderOffset))
                    m_borderOffset = dBorderOffset;
                else
                    m_borderOffset = null;

                //read show border value
                bool bShowBorder = false;
                if (Parameters.readParameter(nodeElement, BuiltInParameter.LEADER_LINE_STYLE_SHOW, out bShowBorder))
                    m_showBorder = bShowBorder;
                else
                    m_showBorder = null;

                bool bUnderline = false;
                if (Parameters.readParameter(nodeElement, BuiltInParameter.TEXT_STYLE_UNDERLINE, out bUnderline))
                    m_underline = bUnderline;
                else
                    m_underline = null;

                bool bItalic = false;
                if (Parameters.readParameter(nodeElement, BuiltInParameter.TEXT_STYLE_ITALIC, out bItalic))
                    m_italic = bItalic;
                else
                    m_italic = null;

                bool bBold = false;
                if (Parameters.readParameter(nodeElement, BuiltInParameter.TEXT_STYLE_BOLD, out bBold))
                    m_bold = bBold;
                else
                    m_bold = null;

                //read the text offset
                double dTextOffset = 0.0;
                if (Parameters.readParameter(nodeElement, BuiltInParameter.TEXT_ORIENT_UP, out dTextOffset))
                    m_textOffset = dTextOffset;
                else
                    m_textOffset = null;

                //read the text background
                int nTextBackground = 0;
                // Text elements carry TEXT_BACKGROUND and tags carry LEADER_TEXT_BACKGROUND;
                // subWriteProperty tries them in the same order.
                if (Parameters.readParameter(nodeElement, BuiltInParameter.TEXT_BACKGROUND, out nTextBackground))
                    m_textBackground = (TextElementBackground)nTextBackground;
                else if (Parameters.readParameter(nodeElement, BuiltInParameter.LEADER_TEXT_BACKGROUND, out nTextBackground))
                    m_textBackground = (TextElementBackground)nTextBackground;
                else
                    m_textBackground = null;

                // Exact type test, so subclasses of DimensionType are not matched;
                // m_dimensionTickMark is assigned only inside this branch.
                if (nodeElement.GetType() == typeof(DimensionType))
                {
                    //Dim arrows
                    ElementId dimEndArrow1 = ElementId.InvalidElementId;
                    if (Parameters.readParameter(nodeElement, BuiltInParameter.DIM_TICK_MARK, out dimEndArrow1))
                    {
                        // InvalidElementId means no tick mark type is set, so nothing is looked
                        // up.
                        if (dimEndArrow1 != ElementId.InvalidElementId)
                        {
                            //get the exemplary object
                            var tickmarkType = DocumentHelper.getElement(nodeElement.Document, dimEndArrow1);
                            Debug.rvt_assert(tickmarkType != null);
                            if (tickmarkType != null && !string.IsNullOrWhiteSpace(tickmarkType.Name))
                            {
                                // Tick mark types whose name starts with "diagonal" in any case
                                // are not recorded, so buildFontName adds no tick suffix for them.
                                if (!tickmarkType.Name.StartsWith("diagonal", StringComparison.CurrentCultureIgnoreCase))
                                    m_dimensionTickMark = tickmarkType.Name;
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported as an unreadable property instead of passing
                // the exception to the tree traversal.
                Debug.rvt_assert(false);
                Application.instance().logError("Unexpected exception in FontProperty::subReadProperty()", ex);
                return false;
            }
        }

        /// <summary>
        /// Writes every non-null setting to the node's element in one transaction and returns true
        /// when at least one Parameter.Set succeeded. Missing parameters are skipped silently, so
        /// for example a type without TEXT_WIDTH_SCALE still gets its font name set.
        /// </summary>
        protected sealed override bool subWriteProperty(ElementTreeNode node)
        {
            try
            {
                // The base validity check; subIsPropertyValid always returns true here.
                if (isPropertyValid() == false)
                    return false;

                Element pElement = node.getElement();
                if (pElement == null)
                    return false;

                // The transaction is committed only when something was set; otherwise the using
                // block disposes it uncommitted.
                using (var t = new Autodesk.Revit.DB.Transaction(pElement.Document))
                {
                    //start transaction
                    t.Start("Setting font");

                    //save all parameters
                    bool bReturn = false;

                    // bReturn collects the results with OR, so a single successful Set is enough
                    // to commit and rename.
                    if (FontName != null)
                    {
                        //Schriftart
                        var pParam0 = pElement.get_Parameter(BuiltInParameter.TEXT_FONT);
                        if (pParam0 != null)
                        {
                            bool bRet = pParam0.Set(FontName);
                            bReturn = bReturn | bRet;
                        }
                    }

                    if (FontSize.HasValue)
                    {
                        //Schriftgroesse
                        var pParam1 = pElement.get_Parameter(BuiltInParameter.TEXT_SIZE);
                        if (pParam1 != null)
                        {
                            // FontSize is held in millimetres; for example 2.5 is converted with
                            // Units.mm2ft before it is set.
                            bool bRet = pParam1.Set(Units.mm2ft(FontSize.Value));
                            bReturn = bReturn | bRet;
                        }
                    }

                    if (FontColor.HasValue)
                    {
                        //this is the line color, as it is called within Revit
                        var pParam2 = pElement.get_Parameter(BuiltInParameter.LINE_COLOR);
                        if (pParam2 != null)
                        {
                            bool bRet = pParam2.Set((Int32)FontColor.Value);
                            bReturn = bReturn | bRet;
                        }
                    }

                    if (WidthFactor.HasValue)
                    {
                        var pParam3 = pElement.get_Parameter(BuiltInParameter.TEXT_WIDTH_SCALE);
                        if (pParam3 != null)
                        {
                            bool bRet = pParam3.Set(WidthFactor.Value);
                            bReturn = bReturn | bRet;
                        }
                    }

                    if (BorderOffset.HasValue)
                    {
                        var pParam5 = pElement.get_Parameter(BuiltInParameter.TEXT_BOX_OFFSET);
                        if (pParam5 != null)
                        {
                            // Border offset is held in millimetres as well, while WidthFactor
                            // above is a plain ratio and is set unconverted.
                            bool bRet = pParam5.Set(Units.mm2ft(BorderOffset.Value));
                            bReturn = bReturn | bRet;
                        }
                    }

                    if (ShowBorder.HasValue)
                    {
                        var pParam6 = pElement.get_Parameter(BuiltInParameter.LEADER_LINE_STYLE_SHOW);
                        if (pParam6 != null)
                        {
                            // These flags are set as integers, 1 for true and 0 for false, like
                            // the other yes/no parameters below.
                            int nValue = ShowBorder.Value ? 1 : 0;
                            bool bRet = pParam6.Set(nValue);
                            bReturn = bReturn | bRet;
                        }
                    }

                    if (Underline.HasValue)
                    {
                        //underline
                        var pParam7 = pElement.get_Parameter(BuiltInParameter.TEXT_STYLE_UNDERLINE);
                        if (pParam7 != null)
                        {
                            int nValue = Underline.Value ? 1 : 0;
                            bool bRet = pParam7.Set(nValue);
                            bReturn = bReturn | bRet;
                        }
                    }

                    if (Italic.HasValue)
                    {
                        var pParam8 = pElement.get_Parameter(BuiltInParameter.TEXT_STYLE_ITALIC);
                        if (pParam8 != null)
                        {
                            int nValue = Italic.Value ? 1 : 0;
                            bool bRet = pParam8.Set(nValue);
                            bReturn = bReturn | bRet;
                        }
                    }

                    if (Bold.HasValue)
                    {
                        //bold
                        var pParam9 = pElement.get_Parameter(BuiltInParameter.TEXT_STYLE_BOLD);
                        if (pParam9 != null)
                        {
                            int nValue = Bold.Value ? 1 : 0;
                            bool bRet = pParam9.Set(nValue);
                            bReturn = bReturn | bRet;
                        }
                    }

                    // Only one of the two background parameters is set, chosen by which one the
                    // element has, TEXT_BACKGROUND first.
                    if (TextBackground.HasValue)
                    {
                        //if we have a text NOT within a specific tag
                        Parameter pParam10 = null;
                        if (Parameters.hasParameter(pElement, BuiltInParameter.TEXT_BACKGROUND))
                        {
                            pParam10 = pElement.get_Parameter(BuiltInParameter.TEXT_BACKGROUND);
                        }
                        //or if its within a number element
                        else if (Parameters.hasParameter(pElement, BuiltInParameter.LEADER_TEXT_BACKGROUND))
                        {
                            pParam10 = pElement.get_Parameter(BuiltInParameter.LEADER_TEXT_BACKGROUND);
                        }

                        if (pParam10 != null)
                        {
                            bool bRet = pParam10.Set((Int32)TextBackground.Value);
                            bReturn = bReturn | bRet;
                        }
                    }

                    // The rename and the commit run only after some parameter was set, so an
                    // element with no matching parameters keeps its name and the transaction is
                    // not committed.
                    if (bReturn == true)
                    {
                        //leave 'Rename' the tags
                        bool bRenameTags = true;
                        // Radial, diameter and angular dimension types keep their names even when
                        // Rename is true.
                        var pDimension = pElement as DimensionType;
                        if (pDimension != null)
                        {
                            if (pDimension.StyleType == DimensionStyleType.Radial ||
                                pDimension.StyleType == DimensionStyleType.Diameter ||
                                pDimension.StyleType == DimensionStyleType.Angular)
                                bRenameTags = false;
                        }

                        //Rename' the tags
                        if (m_Rename == true && bRenameTags == true)
                        {
                            // Re-reads the element inside the still open transaction, so the name
                            // is built from the values just written; a failed read leaves the name
                            // unchanged.
                            FontProperty cloneProperty = new FontProperty();
                            if (cloneProperty.readProperty(node))
                            {
                                var strNewName = buildFontName(cloneProperty);
                                // The name is assigned only when it differs, which avoids setting
                                // an unchanged name.
                                if (pElement.Name != strNewName)
                                {
                                    pElement.Name = strNewName;
                                }
                            }
                        }

                        // The rename and all parameter changes are committed together.
                        t.Commit();
                    }

                    //everything's fine
                    return bReturn;
                }
            }
            catch (Exception ex)
            {
                Debug.rvt_assert(false);
                Application.instance().logError("Unexpected exception in FontProperty::subWriteProperty()", ex);
                return false;
            }
        }


        /// <summary>
        /// Every combination of values is accepted, so the validity check in subWriteProperty never
        /// blocks a write.
        /// </summary>
        protected sealed override bool subIsPropertyValid()
        {
            return true;
        }

        /// <summary>
        /// All fields must match exactly, including the tick mark and the Rename flag; two nulls
        /// compare equal, and doubles are compared without tolerance.
        /// </summary>
        protected sealed override bool subEquals(NodePropertyBase other)
        {
            var o = other as FontProperty;
            return o != null && m_fontName == o.m_fontName && m_fontSize == o.m_fontSize && m_fontColor == o.m_fontColor
                && m_widthFactor == o.m_widthFactor && m_textOffset == o.m_textOffset && m_borderOffset == o.m_borderOffset
                && m_showBorder == o.m_showBorder && m_underline == o.m_underline && m_italic == o.m_italic && m_bold == o.m_bold
                && m_textBackground == o.m_textBackground && m_dimensionTickMark == o.m_dimensionTickMark && m_Rename == o.m_Rename;
        }

        #region Members

        // font name and styles
        private string m_fontName;

        // font size
        private Nullable<double> m_fontSize;

        // this is the line color, as it is called within Revit
        private Nullable<UInt32> m_fontColor;

        // width factor
        private Nullable<double> m_widthFactor;

        // offset of text
        private Nullable<double> m_textOffset;

        // offset of rectangle/background
        private Nullable<double> m_borderOffset;

        // show border (rectangle)
        private Nullable<bool> m_showBorder;

        // change underline
        private Nullable<bool> m_underline;

        // change italic
        private Nullable<bool> m_italic;

        // change bold
        private Nullable<bool> m_bold;

        /// <summary>
        /// Null after a read when the element has neither background parameter.
        /// </summary>
        private Nullable<TextElementBackground> m_textBackground;

        private string m_dimensionTickMark;

        // rename the types
        private bool m_Rename;

        #endregion Members
        /// <summary>
        /// Builds a type name from the settings, taking each one from this object when it is
        /// non-null and otherwise from currentProp, the values read back from the element. This
        /// object's size and border offset are taken as millimetres; currentProp's are converted
        /// from feet with Units.ft2mm.
        /// </summary>
        private string buildFontName(FontProperty currentProp)
        {
            var namebuilder = new StringBuilder();
            // Comma decimal separator, one decimal place for "F" and no grouping, so 2.5 is
            // written as "2,5" and 1234.5 as "1234,5".
            var format = new System.Globalization.CultureInfo("de-DE", false).NumberFormat;
            format.NumberDecimalSeparator = ",";
            format.NumberDecimalDigits = 1;
            format.NumberGroupSeparator = "";
            // Size comes first, followed by "mm", as in "2,5mm".
            if (m_fontSize != null)
            {
                namebuilder.Append(m_fontSize.Value.ToString("F", format));
                namebuilder.Append("mm");
            }
            else if (currentProp.m_fontSize != null)
                namebuilder.Append(Units.ft2mm(currentProp.m_fontSize.Value).ToString("F", format) + "mm");

            // The font name is always preceded by a space; if both names are null, StringBuilder
            // appends nothing after that space.
            if (m_fontName != null)
            {
                namebuilder.Append(" ");
                namebuilder.Append(m_fontName);
            }
            else
            {
                namebuilder.Append(" ");
                namebuilder.Append(currentProp.m_fontName);
            }

            if (m_fontColor != null)
            {
                // Unpacks the colour with red in the low byte; for example 255 gives red 255,
                // green 0 and blue 0.
                Int32 red = (Int32)(m_fontColor & 0xFF);
                Int32 green = (Int32)((m_fontColor >> 8) & 0xFF);
                Int32 blue = (Int32)((m_fontColor >> 16) & 0xFF);
                // Black (all zero) adds no colour part to the name.
                if (red != 0 || green != 0 || blue != 0)
                {
                    string strColor = "";
                    // When no colour name is known, the components are written out, so 255 gives
                    // "R255G0B0".
                    if (!Parameters.getColorName(red, green, blue, out strColor))
                    {
                        strColor = string.Format(
                            "R{0}G{1}B{2}", red.ToString(format),
                                         green.ToString(format),
                                         blue.ToString(format));
                    }
                    namebuilder.Append(" ");
                    namebuilder.Append(strColor);
                }
            }
            else if (currentProp.m_fontColor != null)
            {
                string colorname = "";
                Int32 red = (Int32)(currentProp.m_fontColor & 0xFF);
                Int32 green = (Int32)((currentProp.m_fontColor >> 8) & 0xFF);
                Int32 blue = (Int32)((currentProp.m_fontColor >> 16) & 0xFF);
                if (red != 0 || green != 0 || blue != 0)
                {
                    if (!Parameters.getColorName(red, green, blue, out colorname))
                    {
                        colorname = string.Format("R{0}G{1}B{2}",
                            red.ToString(format), green.ToString(format), blue.ToString(format));
                    }
                    //add it
                    namebuilder.Append(" ");
                    namebuilder.Append(colorname);
                }
            }

            // A width factor of exactly 1 is left out; 0.8 adds " BF0,8".
            if (m_widthFactor != null)
            {
                if (m_widthFactor.Value != 1.0)
                {
                    namebuilder.Append(" BF");
                    namebuilder.Append(m_widthFactor.Value.ToString("F", format));
                }
            }
            else if (currentProp.m_widthFactor != null)
            {
                if (currentProp.m_widthFactor.Value != 1.0)
                {
                    namebuilder.Append(" BF");
                    namebuilder.Append(currentProp.m_widthFactor.Value.ToString("F", format));
                }
            }

            // An offset of exactly 1 mm is left out; 1.5 adds " RV1,5mm".
            if (m_borderOffset != null)
            {
                if (m_borderOffset.Value != 1.0)
                {
                    namebuilder.Append(" RV");
                    namebuilder.Append(m_borderOffset.Value.ToString("F", format));
                    namebuilder.Append("mm");
                }
            }
            else if (currentProp.m_borderOffset != null)
            {
                // A read offset is compared after conversion to millimetres, so it is left out
                // only when it converts to exactly 1.0.
                if (Units.ft2mm(currentProp.m_borderOffset.Value) != 1.0)
                {
                    namebuilder.Append(" RV");
                    namebuilder.Append(Units.ft2mm(currentProp.m_borderOffset.Value).ToString("F", format));
                    namebuilder.Append("mm");
                }
            }

            // Each enabled flag adds a fixed marker in the fixed order border, bold, italic and
            // underline, so bold and italic together give " F K".
            if (m_showBorder != null && m_showBorder.Value == true)
            {
                namebuilder.Append(" R");
            }
            else if (currentProp.m_showBorder != null && currentProp.m_showBorder.Value == true)
            {
                namebuilder.Append(" R");
            }

            if (m_bold != null && m_bold.Value == true)
            {
                namebuilder.Append(" F");
            }
            else if (currentProp.m_bold != null && currentProp.Bold.Value == true)
            {
                namebuilder.Append(" F");
            }

            if (Italic != null && Italic.Value == true)
            {
                namebuilder.Append(" K");
            }
            else if (currentProp.m_italic != null && currentProp.Italic.Value == true)
            {
                namebuilder.Append(" K");
            }

            if (m_underline != null && m_underline.Value == true)
            {
                namebuilder.Append(" U");
            }
            else if (currentProp.m_underline != null && currentProp.m_underline.Value == true)
            {
                namebuilder.Append(" U");
            }

            //tick
            if (!String.IsNullOrWhiteSpace(currentProp.m_dimensionTickMark))
            {
                // The tick mark comes only from currentProp, so it appears when the re-read
                // element is a DimensionType whose tick mark type has a name that doesn't start
                // with "diagonal".
                namebuilder.Append(" ");
                namebuilder.Append(currentProp.DimensionTickMark);
            }

            // For example, size 2.5, Arial, colour 255 with no known colour name and bold give
            // "2,5mm Arial R255G0B0 F".
            return namebuilder.ToString();
        }

    }
}
