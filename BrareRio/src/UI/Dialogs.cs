using System;
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.UI;

namespace BrareRio.UI
{
	/// <summary>
	/// Utility class to show common dialog boxes.
	/// </summary>
	public class Dialogs
	{
		public static string selectPath(string description)
		{
			// An empty start path makes the picker open at Program Files.
			return selectPath(description, "");
		}

		private static string removeTrailingSlash(string text)
		{
			if (String.IsNullOrEmpty(text))
				return text;

			string result = text;

			// Only one trailing separator is stripped, so "C:\a\\" becomes "C:\a\".
			if (result.EndsWith("\\") || result.EndsWith("/"))
				result = result.Substring(0, result.Length-1);

			return result;
		}

		public static string selectPath(string description, string startPath)
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				dialog.Description = description;
				dialog.RootFolder	= Environment.SpecialFolder.MyComputer;
				if (String.IsNullOrEmpty(startPath))
					dialog.SelectedPath	= Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
				else
					dialog.SelectedPath = removeTrailingSlash(startPath);
				dialog.ShowNewFolderButton	= false;

				// Cancel or closing the dialog gives null, never an empty string.
				DialogResult res = dialog.ShowDialog();
				if (res != DialogResult.OK)
					return null;

				return dialog.SelectedPath;
			}
		}

		/// <summary>
		/// Display a message indicating that no write permissions were found
		/// on a file or directory.
		/// </summary>
		/// <param name="path">
		/// Path to the file that we don't have write access to.
		/// </param>
		public static void WriteAccessDenied(
			String path)
		{
			ResourceProvider resources;
			resources = ResourceProvider.create(
				"BrareRio.Properties.Resources",
				typeof(Dialogs).Assembly);

			Autodesk.Revit.UI.TaskDialog dlg =
				new Autodesk.Revit.UI.TaskDialog(
				resources.GetString("ACCESS_DENIED_TITLE"));

			// NOTE: Without setting these two properties to the Task Dialog
			// the class won't accept MainContent.
			dlg.MainIcon = TaskDialogIcon.TaskDialogIconError;
			dlg.TitleAutoPrefix = false;

			// NOTE: Set to true to add a Cancel button at the bottom of the
			// window.  If this is set to false, the task dialog will only
			// be closeable by clicking the X on the top left.
			dlg.AllowCancellation = true;

			dlg.MainInstruction = resources.GetString("ACCESS_DENIED_MAIN");
			dlg.MainContent = resources.GetString("ACCESS_DENIED_MSG");
			// The path goes in the collapsed details section, not the main text.
			dlg.ExpandedContent = String.Format("{0}", path);
			dlg.CommonButtons = TaskDialogCommonButtons.Ok;
			dlg.Show();
		}

		/// <summary>
		/// Each value is cast from TaskDialogIcon, so the two enums convert to each other with a
		/// plain cast.
		/// </summary>
		public enum RevitTaskDialogIcon : int
		{
			None = (int)TaskDialogIcon.TaskDialogIconNone,
			Warning = (int)TaskDialogIcon.TaskDialogIconWarning,
			Error = (int)TaskDialogIcon.TaskDialogIconError,
			Information = (int)TaskDialogIcon.TaskDialogIconInformation,
			Shield = (int)TaskDialogIcon.TaskDialogIconShield
		}
	}
}
