using Autodesk.Revit.DB;

namespace BrareRio.DBUtils
{
	/// <summary>
	/// Opens the families of a project as family documents and loads family documents and family
	/// files into a project. Each edited family is announced through FamilyEdited.
	/// </summary>
	public class FamilyDocumentManager
	{
		public delegate void FamilyEditedHandler(Family family, Document familyDocument);

		public static event FamilyEditedHandler FamilyEdited;

		public Document editFamily(Document document, Family family)
		{
			Document familyDocument = document.EditFamily(family);
			FamilyEditedHandler handler = FamilyEdited;
			if (handler != null)
				handler(family, familyDocument);
			return familyDocument;
		}

		public Family loadFamily(Document document, Document familyDocument)
		{
			return familyDocument.LoadFamily(document);
		}

		/// <summary>
		/// Null when a family of the file's name is already loaded.
		/// </summary>
		public Family loadFamily(Document document, string fileName)
		{
			Family family;
			return document.LoadFamily(fileName, out family) ? family : null;
		}
	}
}
