#region Using Directives

using System;
using System.Data;
using System.IO;
using System.Text;

#endregion // Using Directives

namespace BrareRio
{
    /// <summary>
    /// Reads columns separated by a delimiter in a file.
    /// </summary>
    public static class SimpleCSVReader
    {
        /// <summary>
        /// Reads the contents of a delimited file.
        /// </summary>
        /// <param name="path">The full path to the file.</param>
        /// <param name="separator">The character separating columns.</param>
        /// <returns>Returns a new DataTable filled with the column names and file contents.</returns>
        public static DataTable readFile(string path, char separator)
        {
            // Expects a first line holding the column names, followed by data lines.
            if (path == null)
            {
                throw new System.ArgumentNullException();
            }
            if (!File.Exists(path))
            {
                throw new System.ArgumentException("File does not exist.");
            }
            var dataTable = new DataTable();
            // The stream is closed together with the StreamReader that wraps it.
            FileStream filestream = new FileStream(path, FileMode.Open, FileAccess.Read);
            using (var streamReader = new StreamReader(filestream, Encoding.Default))
            {
                // An empty file gives an empty table.
                string line = streamReader.ReadLine();
                if (line == null)
                {
                    return dataTable;
                }
                foreach (string column in line.Split(separator))
                {
                    dataTable.Columns.Add(column.Trim());
                }
                // The row returned here is discarded and never added to the table.
                dataTable.NewRow();
                while (streamReader.Peek() > -1)
                {
                    line = streamReader.ReadLine();
                    // A line with more fields than the header has columns makes Rows.Add throw;
                    // fewer fields leave the remaining columns empty. Fields are not trimmed and
                    // quoting is not handled.
                    dataTable.Rows.Add(line.Split(separator));
                }
            }
            return dataTable;
        }
    }
}
