/*
 * Revit command that runs a modal dialog on the active document and reports any exception text to
 * Revit as a failure; it also holds a helper that formats a parameter's name, value and storage
 * type as one line.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit;

namespace VelsaTix.Toolbox.ChangeFontCmd
{
	[Autodesk.Revit.Attributes.Transaction( Autodesk.Revit.Attributes.TransactionMode.Manual )]
	[Autodesk.Revit.Attributes.Regeneration( Autodesk.Revit.Attributes.RegenerationOption.Manual )]
	public class ChangeFontCmd : BrareRio.ExternalCommandBase
	{
		/// <summary>
		/// Any exception from building or running the dialog becomes the returned message with
		/// Failed; the using block disposes the dialog once exec returns.
		/// </summary>
		protected override Result subExecute( ExternalCommandData revit, ref string message, ElementSet elements )
		{
			try
			{
				using( MainDialog dlg = new MainDialog( revit.Application.ActiveUIDocument.Document ) )
				{
					dlg.exec();
				}
				return Result.Succeeded;
			}
			catch( Exception ex )
			{
				message = ex.Message;
				return Result.Failed;
			}
		}

		/// <summary>
		/// Returns the name, type and value of a Revit parameter passed in.
		/// </summary>
		/// <param name="para">The parameter.</param>
		/// <returns>
		/// String containing the element's information.
		/// </returns>
		private string GetParameterInformation( Autodesk.Revit.DB.Parameter para, Document document )
		{
			string paraName = para.Definition.Name + "\t";

			// Example: an Integer YesNo parameter named Visible with value 0 gives "Visible\t :
			// False as Bool", and any non-zero value reads True. Other storage types replace the
			// whole text, name included, with "Unexposed parameter."
			switch( para.StorageType )
			{
				case Autodesk.Revit.DB.StorageType.Double:
					paraName = paraName + " : " + para.AsValueString();
					paraName += " as Double";
					break;
				case Autodesk.Revit.DB.StorageType.Integer:
					if( Autodesk.Revit.DB.ParameterType.YesNo == para.Definition.ParameterType )
					{
						if( para.AsInteger() == 0 )
						{
							paraName += " : False";
						}
						else
						{
							paraName += " : True";
						}
						paraName += " as Bool";
					}
					else
					{
						paraName = paraName + " : " + para.AsInteger();
						paraName += " as Int";
					}
					break;
				case Autodesk.Revit.DB.StorageType.String:
					paraName = paraName + " : " + para.AsString();
					paraName += " as String";
					break;
				default:
					paraName = "Unexposed parameter.";
					break;
			}
			return paraName;
		}
	}
}
