/*
 * Gathers the settings for a new section in two steps. NewSectionDialog first shows a
 * SectionTypeDialog, which picks the section type and a material per category scope, then creates
 * and runs a type-specific section dialog, and forwards every ISectionDialog getter to it.
 * ProfileSectionDialog builds a form of text boxes, check boxes and numeric fields, copies their
 * values into a private SimpleProfile when the form closes, and derives the dimension map, flags
 * and a command string from that snapshot. The getters therefore give meaningful values only after
 * exec has run and the form has closed; before that they return empty defaults.
 */
using System;
using Autodesk.Revit.DB;
using Material = Autodesk.Revit.DB.Material;
using BrareRio.UI.Qt;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VelsaTix.Toolbox.FamilyGenerator
{
	public class NewSectionDialog : ISectionDialog
	{
		/// <summary>
		/// Null until exec has passed the type dialog; each forwarding getter asserts it is set and
		/// otherwise returns an empty string, null or zero.
		/// </summary>
		private ISectionDialog m_sectionDialog;
		private Dictionary<CategoryScope, Material> m_categoryScopes;

		/**
		 * Standard constructor. 
		 */
		public NewSectionDialog()
		{
			m_sectionDialog = null;
			// Replaced by the type dialog's map in exec, so it stays empty if the type dialog is
			// rejected.
			m_categoryScopes = new Dictionary<CategoryScope, Material>();
		}

		// implementation of ISectionDialog
		public virtual string getType()
		{
			BrareRio.Debug.rvt_assert(m_sectionDialog != null);
			return m_sectionDialog == null ? "" : m_sectionDialog.getType();
		}

		public virtual string getTitle()
		{
			BrareRio.Debug.rvt_assert(m_sectionDialog != null);
			return m_sectionDialog == null ? "" : m_sectionDialog.getTitle();
		}

		public virtual Dictionary<string, double> getUserDimensionsMap()
		{
			BrareRio.Debug.rvt_assert(m_sectionDialog != null);
			return m_sectionDialog == null ? null : m_sectionDialog.getUserDimensionsMap();
		}

		public virtual UV getReferencePointOffset()
		{
			BrareRio.Debug.rvt_assert(m_sectionDialog != null);
			return m_sectionDialog == null ? null : m_sectionDialog.getReferencePointOffset();
		}

		public Dictionary<CategoryScope, Material> getCategoryMap()
		{
			return m_categoryScopes;
		}

		public virtual int getFlags()
		{
			BrareRio.Debug.rvt_assert(m_sectionDialog != null);
			return m_sectionDialog == null ? 0 : m_sectionDialog.getFlags();
		}

		/**
		 * Asks for the section type and the materials by scope, then for the section itself.
		 */
		public virtual Result exec()
		{
			// The using block disposes the type dialog as soon as its choices are read, before the
			// section dialog is shown.
			using(SectionTypeDialog typeDialog = new SectionTypeDialog())
			{
				if(typeDialog.exec() == Result.Rejected)
				{
					return Result.Rejected;
				}
				m_categoryScopes = typeDialog.getMaterialsByScope();
				// Only ST_PROFILE yields a dialog; for any other type createSectionDialog throws,
				// and the exception leaves exec.
				m_sectionDialog = createSectionDialog(typeDialog.getSectionType());
			}
			// The result is the second dialog's; m_categoryScopes is already set even if that one
			// is rejected.
			return m_sectionDialog.exec();
		}

		public virtual string getAquaString()
		{
			BrareRio.Debug.rvt_assert(m_sectionDialog != null);
			return m_sectionDialog == null ? null : m_sectionDialog.getAquaString();
		}

		private ISectionDialog createSectionDialog(SectionTypeDialog.SectionType type)
		{
			switch(type)
			{
			case SectionTypeDialog.SectionType.ST_COMPOUND:
				throw new NotImplementedException();
			case SectionTypeDialog.SectionType.ST_PROFILE:
				return new ProfileSectionDialog();
			}

			throw new InvalidOperationException();
		}
	}

	class ProfileSectionDialog : DialogWrapper, ISectionDialog
	{
		/// <summary>
		/// Each name is both the Name of a numeric box and the suffix of a SimpleProfile field,
		/// such as "R1" for m_dR1.
		/// </summary>
		private static readonly string[] s_dimensionNames = { "D", "B", "S", "T", "R1", "R2", "B2", "T2" };

		private readonly TextBox m_type = new TextBox { Name = "type", Width = 200 };
		private readonly TextBox m_title = new TextBox { Name = "title", Width = 200 };
		private readonly CheckBox m_radius = new CheckBox { Name = "radius", Text = "Radius", AutoSize = true };
		private readonly CheckBox m_bezier = new CheckBox { Name = "bezier", Text = "Bézier", AutoSize = true };
		/// <summary>
		/// Two columns, a label and a control per row; number() looks the boxes up by Name in this
		/// panel's Controls.
		/// </summary>
		private readonly TableLayoutPanel m_table = new TableLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, ColumnCount = 2 };

		/**
		 * Asks for the profile type, the type name, the dimensions in metres, the flags, the Z
		 * values and the offset of the reference point.
		 */
		public ProfileSectionDialog()
		{
			Text = "Profile Section";
			addRow(m_table, "Profile type", m_type);
			addRow(m_table, "Type name", m_title);
			foreach(string name in s_dimensionNames)
			{
				addNumber(name + " [m]", name, 0);
			}
			addRow(m_table, "", m_radius);
			addRow(m_table, "", m_bezier);
			addNumber("Z1", "Z1", 0);
			addNumber("Z2", "Z2", 0);
			addNumber("Z3", "Z3", 0);
			// The two offsets may be negative, down to -1000; all other numbers range from 0 to
			// 1000.
			addNumber("Reference point Y offset [m]", "YM", -1000);
			addNumber("Reference point Z offset [m]", "ZM", -1000);
			Controls.Add(m_table);
			addButtons(true);
		}

		public virtual string getType()
		{
			return m_simpleProfile.m_type;
		}

		public virtual string getTitle()
		{
			return m_simpleProfile.m_title;
		}

		public virtual UV getReferencePointOffset()
		{
			return new UV(m_simpleProfile.m_dYM, m_simpleProfile.m_dZM);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			// The values are copied on closing, so the getters report what the controls held at
			// that moment.
			m_simpleProfile.m_type = m_type.Text;
			m_simpleProfile.m_title = m_title.Text;
			// Each number field m_dX holds the value of the box named X.
			foreach(System.Reflection.FieldInfo field in typeof(SimpleProfile).GetFields())
			{
				if(field.FieldType == typeof(double))
				{
					// Substring(3) strips the "m_d" prefix, for example m_dR1 reads the box "R1";
					// every double field of SimpleProfile therefore needs a box of that exact
					// name.
					field.SetValue(m_simpleProfile, number(field.Name.Substring(3)));
				}
			}
			m_simpleProfile.m_bRadius = m_radius.Checked;
			m_simpleProfile.m_bBezier = m_bezier.Checked;
		}

		private void addNumber(string label, string name, int minimum)
		{
			addRow(m_table, label, new NumericUpDown { Name = name, DecimalPlaces = 4, Increment = 0.001m, Minimum = minimum, Maximum = 1000, Width = 120 });
		}

		private double number(string name)
		{
			// NumericUpDown holds a decimal, converted to double here.
			return (double)((NumericUpDown)m_table.Controls[name]).Value;
		}

		public virtual Dictionary<string, double> getUserDimensionsMap()
		{
			Dictionary<string, double> result = new Dictionary<string, double>();

			result["D"] = m_simpleProfile.m_dD;

			// the aquarius dimension for diameter defines the radius...
			if(m_simpleProfile.m_bRadius)
			{
				// With the radius box checked, D is halved, for example 0.2 becomes 0.1.
				result["D"] = result["D"] * 0.5;
			}

			result["B"] = m_simpleProfile.m_dB;
			result["S"] = m_simpleProfile.m_dS;
			result["T"] = m_simpleProfile.m_dT;
			result["R1"] = m_simpleProfile.m_dR1;
			result["R2"] = m_simpleProfile.m_dR2;
			result["B2"] = m_simpleProfile.m_dB2;
			result["T2"] = m_simpleProfile.m_dT2;

			return result;
		}

		public virtual int getFlags()
		{
			// The value is 1 when the radius box is checked and 0 otherwise.
			return m_simpleProfile.m_bRadius ? 1 : 0;
		}

		public virtual string getAquaString()
		{
			System.Text.StringBuilder str = new System.Text.StringBuilder();

			// The invariant parts come from a writable copy of the de-DE format with a point
			// separator, no grouping and one decimal digit, so "F" turns 12.34 into "12.3".
			System.Globalization.NumberFormatInfo numberFormatInfo = new System.Globalization.CultureInfo("de-DE", false).NumberFormat;
			numberFormatInfo.NumberDecimalSeparator = ".";
			numberFormatInfo.NumberDecimalDigits = 1;
			numberFormatInfo.NumberGroupSeparator = "";

			str.Append("PROF TYPE ");
			str.Append(this.getAquaTypeString());

			// At least one of the three Z values is expected to be above zero.
			BrareRio.Debug.rvt_assert((BrareRio.Utils.Math.isGreater(m_simpleProfile.m_dZ1, 0) || BrareRio.Utils.Math.isGreater(m_simpleProfile.m_dZ2, 0) || BrareRio.Utils.Math.isGreater(m_simpleProfile.m_dZ3, 0)) == true);

			// Only Z values above zero are written; Z1 = 0 and Z2 = 5 give just " Z2 5.0".
			if(BrareRio.Utils.Math.isGreater(m_simpleProfile.m_dZ1, 0))
			{
				str.Append(string.Format(" Z1 {0}", m_simpleProfile.m_dZ1.ToString("F", numberFormatInfo)));
			}
			if(BrareRio.Utils.Math.isGreater(m_simpleProfile.m_dZ2, 0))
			{
				str.Append(string.Format(" Z2 {0}", m_simpleProfile.m_dZ2.ToString("F", numberFormatInfo)));
			}
			if(BrareRio.Utils.Math.isGreater(m_simpleProfile.m_dZ3, 0))
			{
				str.Append(string.Format(" Z3 {0}", m_simpleProfile.m_dZ3.ToString("F", numberFormatInfo)));
			}

			str.Append(" DTYP");
			str.Append(m_simpleProfile.m_bRadius ? " SP" : " S");

			// Each dimension is written as V plus its name and its value times 1000, so D = 0.2
			// with radius gives " VD 100.0".
			if(m_simpleProfile.m_bBezier)
			{
				// call here because we want to write everything to string...
				foreach(KeyValuePair<string, double> kp in getUserDimensionsMap())
				{
					string key = "V" + kp.Key;
					str.Append(" " + key);

					double value = kp.Value * 1000;

					str.Append(string.Format(" {0}", value.ToString("F", numberFormatInfo)));
				}
			}

			return str.ToString();
		}

		private SimpleProfile m_simpleProfile = new SimpleProfile();

		/**
		 * The values the dialog was closed with.
		 */
		private class SimpleProfile
		{
			/// <summary>
			/// Empty defaults keep the getters from returning null before the form has closed.
			/// </summary>
			public string m_type = "";
			public string m_title = "";
			public double m_dD, m_dB, m_dS, m_dT, m_dR1, m_dR2, m_dB2, m_dT2;
			public double m_dZ1, m_dZ2, m_dZ3, m_dYM, m_dZM;
			public bool m_bRadius, m_bBezier;
		}

		private string getAquaTypeString()
		{
			// Replaces three norm designations with short words; a type "RD EN10060 20" becomes
			// "BAR 20".
			string str = this.getType();

			str = str.Replace("RD EN10060", "BAR");
			str = str.Replace("RO EN10210", "WARM");
			return str.Replace("ROK EN10219", "COLD");
		}
	}
}
