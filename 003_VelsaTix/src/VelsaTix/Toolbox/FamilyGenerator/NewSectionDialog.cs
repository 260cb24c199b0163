using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using BrareRio.DBUtils;

namespace VelsaTix.Toolbox.FamilyGenerator
{
	/// <summary>
	/// Forwards every query to the inner section dialog. m_sectionDialog starts null and nothing
	/// shown here sets it, so each getter asserts it is present and then falls back to an empty or
	/// null value.
	/// </summary>
	public class NewSectionDialog : ISectionDialog
	{
		private ISectionDialog m_sectionDialog;
		private Dictionary<CategoryScope, Material> m_categoryScopes;
		
		public NewSectionDialog()
		{
			this.m_sectionDialog = null;
			this.m_categoryScopes = new Dictionary<CategoryScope, Material>();
		}
		
		public virtual string getType()
		{
			byte b;
			if (this.m_sectionDialog != null)
			{
				b = 1;
			}
			else
			{
				b = 0;
			}
			ISectionDialog m_sectionDialog;
			byte flag = b;
			// Debug check that an inner dialog exists; the null check below still guards builds
			// where the assert does nothing.
			BrareRio.Debug.rvt_assert(flag != 0);
			if ((m_sectionDialog = this.m_sectionDialog) == null)
			{
				return "";
			}
			return m_sectionDialog.getType();
		}
		
		public virtual string getTitle()
		{
			byte b;
			if (this.m_sectionDialog != null)
			{
				b = 1;
			}
			else
			{
				b = 0;
			}
			ISectionDialog m_sectionDialog;
			byte flag = b;
			BrareRio.Debug.rvt_assert(flag != 0);
			if ((m_sectionDialog = this.m_sectionDialog) == null)
			{
				return "";
			}
			return m_sectionDialog.getTitle();
		}
		
		public virtual Dictionary<string, double> getUserDimensionsMap()
		{
			byte b;
			if (this.m_sectionDialog != null)
			{
				b = 1;
			}
			else
			{
				b = 0;
			}
			ISectionDialog m_sectionDialog;
			byte flag = b;
			BrareRio.Debug.rvt_assert(flag != 0);
			if ((m_sectionDialog = this.m_sectionDialog) == null)
			{
				// Callers must handle a null map when no inner dialog is set.
				return null;
			}
			return m_sectionDialog.getUserDimensionsMap();
		}
		
		public virtual UV getReferencePointOffset()
		{
			byte b;
			if (this.m_sectionDialog != null)
			{
				b = 1;
			}
			else
			{
				b = 0;
			}
			ISectionDialog m_sectionDialog;
			byte flag = b;
			BrareRio.Debug.rvt_assert(flag != 0);
			if ((m_sectionDialog = this.m_sectionDialog) == null)
			{
				return null;
			}
			return m_sectionDialog.getReferencePointOffset();
		}
		
		/// <summary>
		/// Returns the live dictionary, not a copy, so changes made by callers show up here.
		/// </summary>
		public Dictionary<CategoryScope, Material> getCategoryMap()
		{
			return this.m_categoryScopes;
		}
		
		public virtual int getFlags()
		{
			byte b;
			if (this.m_sectionDialog != null)
			{
				b = 1;
			}
			else
			{
				b = 0;
			}
			ISectionDialog m_sectionDialog;
			byte flag = b;
			BrareRio.Debug.rvt_assert(flag != 0);
			if ((m_sectionDialog = this.m_sectionDialog) == null)
			{
				// With no inner dialog the result is 0, meaning no flags set.
				return 0;
			}
			return m_sectionDialog.getFlags();
		}
		
		public virtual string getAquaString()
		{
			byte b;
			if (this.m_sectionDialog != null)
			{
				b = 1;
			}
			else
			{
				b = 0;
			}
			ISectionDialog m_sectionDialog;
			byte flag = b;
			BrareRio.Debug.rvt_assert(flag != 0);
			if ((m_sectionDialog = this.m_sectionDialog) == null)
			{
				return null;
			}
			return m_sectionDialog.getAquaString();
		}
		
		/// <summary>
		/// Only the PRO type is supported; any other section type throws InvalidOperationException.
		/// </summary>
		private ISectionDialog createSectionDialog(SectionTypeDialog.SectionType type)
		{
			switch (type)
			{
			case SectionTypeDialog.SectionType.PRO:
				return new ProfileSectionDialog();
			default:
				throw new InvalidOperationException();
			}
		}
	}
}
