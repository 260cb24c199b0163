using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace BrareRio.DBUtils
{
	/// <summary>
	/// A dictionary of serialized objects kept in the project: the NOD entity on the project
	/// information, whose record list holds each key followed by its value in Base64.
	/// </summary>
	public class ProjectDictionaryAccess
	{
		private readonly Document m_doc;
		private readonly Schema m_schema = SchemaProvider.instance().getSchema(SchemaProvider.Schema.NOD);

		public ProjectDictionaryAccess(Document doc)
		{
			if (doc == null)
				throw new ArgumentNullException();

			m_doc = doc;
		}

		/// <summary>
		/// Reads the object stored under the key; false, with the default value, when there is none
		/// or it cannot be read.
		/// </summary>
		public bool deserializeFromDictionary<T>(string key, out T value)
		{
			value = default(T);
			IList<string> records = readRecords();
			int index = records.IndexOf(key);
			if (index < 0 || index % 2 != 0 || index + 1 >= records.Count)
				return false;

			try
			{
				value = LabUtils.DeserializeFromBase64<T>(records[index + 1]);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Stores the object under the key, replacing what was stored there; needs an open
		/// transaction.
		/// </summary>
		public void serializeToDictionary<T>(string key, T value)
		{
			IList<string> records = readRecords();
			int index = records.IndexOf(key);
			string s64 = LabUtils.SerializeToBase64<T>(value);
			if (index >= 0 && index % 2 == 0 && index + 1 < records.Count)
			{
				records[index + 1] = s64;
			}
			else
			{
				records.Add(key);
				records.Add(s64);
			}

			Entity entity = new Entity(m_schema);
			entity.Set<IList<string>>("RecordList", records);
			DocumentHelper.getProjectInfoElement(m_doc).SetEntity(entity);
		}

		private IList<string> readRecords()
		{
			Entity entity = DocumentHelper.getProjectInfoElement(m_doc).GetEntity(m_schema);
			return entity.IsValid() ? new List<string>(entity.Get<IList<string>>("RecordList")) : new List<string>();
		}
	}
}
