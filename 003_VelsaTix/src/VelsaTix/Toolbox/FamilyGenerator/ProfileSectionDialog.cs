using System;
using Autodesk.Revit.DB;
using BrareRio.UI;
using BrareRio.DBUtils;
using BrareRio.UI.Qt;

namespace VelsaTix.Toolbox.FamilyGenerator
{
	internal partial class ProfileSectionDialog : ISectionDialog
	{
		private unsafe SOF_CSimpleProfile* m_simpleProfile;
		
		public virtual unsafe Result exec()
		{
			// The native dialog result 1 means accepted; any other value counts as rejected.
			return Module1.ddd(this.m_simpleProfile) == 1 ? Result.Accepted : Result.Rejected;
		}
		
		/// <summary>
		/// Swaps standard designations in the type string for short keywords, e.g. "RO EN10210 ..."
		/// becomes "WARM ...". The replacements run in order on the whole string.
		/// </summary>
		private string getAquaTypeString()
		{
			string temp = this.getType();
			temp = temp.Replace("RD EN10060", "BAR");
			temp = temp.Replace("RO EN10210", "WARM");
			temp = temp.Replace("ROK EN10219", "COLD");
			return temp;
		}
	}
}
