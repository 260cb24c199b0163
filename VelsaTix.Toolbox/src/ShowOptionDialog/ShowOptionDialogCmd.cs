/*
 * Read-only command that shows the options dialog and always reports Succeeded to Revit.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Autodesk.Revit;

namespace VelsaTix.Toolbox.ShowOptionDialog
{
	[Autodesk.Revit.Attributes.Transaction( Autodesk.Revit.Attributes.TransactionMode.ReadOnly )]
	public class ShowOptionDialogCmd : BrareRio.ExternalCommandBase
	{
		protected override Result subExecute( ExternalCommandData revit, ref string message, ElementSet elements )
		{
			// Being marked ReadOnly, this command cannot open transactions on the document.
			OptionsDialog.show();
			return Autodesk.Revit.UI.Result.Succeeded;
		}
	}
}
