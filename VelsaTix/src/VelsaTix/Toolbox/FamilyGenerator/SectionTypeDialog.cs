/*
 * Offers the section kind and one check box with a material combo per scope; the scope is cast
 * from the row index. getSectionType casts the section combo's index to SectionType.
 * getMaterialsByScope returns only the checked scopes, each with the material its combo names.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Material = Autodesk.Revit.DB.Material;

namespace VelsaTix.Toolbox.FamilyGenerator
{
	/// <summary>
	/// Asks for the kind of section and, for each category scope to create, its material from the
	/// materials of the current document.
	/// </summary>
	class SectionTypeDialog : BrareRio.UI.Qt.DialogWrapper
	{
		public enum SectionType
		{
			ST_PROFILE,
			ST_COMPOUND
		}

		/// <summary>
		/// The position of each name is cast to CategoryScope, so this order must match that enum's
		/// values.
		/// </summary>
		private static readonly string[] s_scopeNames = { "Beam", "Column", "Detail", "Profile" };

		private readonly ComboBox m_sectionType = new ComboBox { Name = "sectionType", DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
		private readonly Dictionary<CategoryScope, CheckBox> m_scopes = new Dictionary<CategoryScope, CheckBox>();
		private readonly Dictionary<CategoryScope, ComboBox> m_materials = new Dictionary<CategoryScope, ComboBox>();
		private readonly List<Material> m_documentMaterials;

		public SectionTypeDialog()
		{
			Text = "New Section";
			Document doc = BrareRio.Application.instance().RevitDocument;
			m_documentMaterials = new FilteredElementCollector(doc).OfClass(typeof(Material)).Cast<Material>().ToList();

			TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, ColumnCount = 2 };
			m_sectionType.Items.AddRange(new object[] { "Profile", "Compound" });
			m_sectionType.SelectedIndex = 0;
			addRow(table, "Section type", m_sectionType);
			for (int i = 0; i < s_scopeNames.Length; i++)
			{
				CategoryScope scope = (CategoryScope)i;
				CheckBox check = new CheckBox { Name = s_scopeNames[i], Text = s_scopeNames[i], AutoSize = true };
				ComboBox material = new ComboBox { Name = s_scopeNames[i] + "Material", DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
				// Item 0 means no material, which shifts each document material up by one index.
				material.Items.Add("(none)");
				material.Items.AddRange(m_documentMaterials.Select(m => (object)m.Name).ToArray());
				material.SelectedIndex = 0;
				m_scopes[scope] = check;
				m_materials[scope] = material;
				table.Controls.Add(check);
				table.Controls.Add(material);
			}
			Controls.Add(table);
			addButtons(true);
		}

		public SectionType getSectionType()
		{
			// Item 0 ("Profile") gives ST_PROFILE and item 1 ("Compound") gives ST_COMPOUND.
			return (SectionType)m_sectionType.SelectedIndex;
		}

		/// <summary>
		/// The checked scopes with their material; null where none is chosen.
		/// </summary>
		public Dictionary<CategoryScope, Material> getMaterialsByScope()
		{
			Dictionary<CategoryScope, Material> result = new Dictionary<CategoryScope, Material>();
			foreach (KeyValuePair<CategoryScope, CheckBox> kvp in m_scopes)
			{
				if (!kvp.Value.Checked)
					continue;
				int index = m_materials[kvp.Key].SelectedIndex;
				// The index is shifted back by one: index 3 gives m_documentMaterials[2], and
				// index 0 gives null.
				result[kvp.Key] = index > 0 ? m_documentMaterials[index - 1] : null;
			}
			return result;
		}
	}
}
