/*
 * Command that opens the add-in's manual for the current culture, looked up under the name
 * BiMTOOLS in the folder holding this assembly.
 */
using System.IO;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Autodesk.Revit;
using BrareRio;

namespace VelsaTix.Toolbox.ShowHelp
{

	[Autodesk.Revit.Attributes.Transaction( Autodesk.Revit.Attributes.TransactionMode.Manual )]
	[Autodesk.Revit.Attributes.Regeneration( Autodesk.Revit.Attributes.RegenerationOption.Manual )]
	public class ShowHelpCmd : BrareRio.ExternalCommandBase
	{
		public ShowHelpCmd()
		{
		}

		protected override Result subExecute( ExternalCommandData revit, ref string message, ElementSet elements )
		{
			bool openedManual = Tools.openManualForCurrentCulture( "BiMTOOLS",
			Path.GetDirectoryName( this.GetType().Assembly.Location ) );
			
			// When the manual cannot be opened, a dialog shows the localized File_not_found text
			// with BiMTOOLS.pdf filled in, and the command reports Failed.
			if( !openedManual )
			{
				TaskDialog.Show( "BrareRio: BiMTOOLS",string.Format(  ResourceMgr.instance().getProvider().GetString( "File_not_found" ), "BiMTOOLS.pdf"));
				return Autodesk.Revit.UI.Result.Failed;
			}
			

			return Autodesk.Revit.UI.Result.Succeeded;
		}
	}
}
