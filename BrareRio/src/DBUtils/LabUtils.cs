using System;
using System.IO;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using Autodesk.Revit.DB;

namespace BrareRio.DBUtils
{
    /// <summary>
    /// Provides utilities concerning additional parameter types
    /// </summary>
    public static class LabUtils
    {
        #region Read, Write, Clone
        /// <summary>
        /// Restrieves a specific Non-Element Data (NOD) parameter
        /// </summary>
        /// <param name="doc">Document</param>
        /// <param name="paramName">Name of the NOD parameter</param>
        /// <returns>The parameter, or null if accessing the parameter failed</returns>
        public static Parameter GetNODParameter(Document doc, string paramName)
        {
            // NOD parameters are read from the document's Project Information element.
            Element element = DocumentHelper.getProjectInfoElement(doc);
            return Parameters.getParameterByName(element, paramName);
        }


        /// <summary>
        /// Removes a specific NOD parameter from the document.
        /// </summary>
        /// <param name="doc">Document</param>
        /// <param name="paramName">Name of the NOD parameter</param>
        public static void DeleteNODParameter(Document doc, string paramName)
        {
            Parameter nodParam = GetNODParameter(doc, paramName);
            if (nodParam != null)
            {
                // Removing the binding drops the parameter from every category it is bound to, not
                // only Project Information, and needs an open transaction. The result goes
                // unchecked because rvt_assert does nothing.
                bool result = doc.ParameterBindings.Remove(nodParam.Definition);
                Debug.rvt_assert(result);
            }
        }
        #endregion

        /// <summary>
        /// Deserializes an object from the string s64, using BinaryFormatter.
        /// </summary>
        /// <typeparam name="T">Type of the object referenced by s64</typeparam>
        /// <param name="s64">Serialized object, generated using SerializeToBase64</param>
        /// <returns>Reference to the object</returns>
        public static T DeserializeFromBase64<T>(this String s64)
        {
			if( s64 == null )
			{
                throw new ArgumentNullException();
            }
			
			try
			{
				// Invalid Base64, a failed deserialization or a cast to the wrong T all land in
				// the catch, are logged and rethrown.
				MemoryStream instream = new MemoryStream(Convert.FromBase64String(s64));
				instream.Position = 0;
				BinaryFormatter formatter = new BinaryFormatter();
				// Simple assembly style lets stored types resolve without an exact assembly
				// version match; the binder handles type lookup.
				formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
				formatter.Binder = new SimpleSerializationBinder();
				return (T) formatter.Deserialize(instream);
			}
			catch(Exception e)
			{
                Debug.rvt_assert(false);
                Application.instance().logError("DeserializeFromBase64 failed.", e );
				throw;				
			}
        }

        /// <summary>
        /// Serializes an object, using BinaryFormatter.
        /// </summary>
        /// <typeparam name="T">Type of the object referenced by obj. Serializable attribute must be assigned.</typeparam>
        /// <param name="obj">Reference to the serializable object</param>
        /// <returns>String encoding of the serialized object</returns>
        public static String SerializeToBase64<T>(this T obj)
        {
            if( obj == null )
			{
                throw new ArgumentNullException();
            }

			try
			{
				BinaryFormatter formatter = new BinaryFormatter();
				MemoryStream outstream = new MemoryStream();
				// T must be marked Serializable. Otherwise Serialize throws, the error is logged
				// and null is returned instead of rethrowing.
				formatter.Serialize(outstream, obj);
				// Rewind after writing, or Read would copy nothing.
				outstream.Position = 0;
				byte[] bytes = new byte[outstream.Length];
				outstream.Read(bytes, 0, (int) outstream.Length);
				outstream.Position = 0;
				return Convert.ToBase64String(bytes);
			}
			catch(Exception e)
			{
                Debug.rvt_assert(false);
                Application.instance().logError("SerializeToBase64 failed.", e);
            }

			return null;
        }


        /// <summary>
        /// Deserializes an object from a NOD Parameter, using BinaryFormatter.
        /// </summary>
        /// <typeparam name="T">Type of the serialized object</typeparam>
        /// <param name="doc">Document</param>
        /// <param name="paramName">Name of the NOD parameter</param>
        /// <returns>Serialized object, or null on error</returns>
        public static T DeserializeFromNODParameter<T>(Document doc, string paramName)
                         where T : class
        {
			// Every failure, including a missing parameter, a null string or a type mismatch,
			// yields null, so callers cannot tell them apart.
			T obj = null;
			try
			{
				Parameter param = GetNODParameter(doc, paramName);
				if( param == null )
				{
					return null;				
				}

				string s64 = param.AsString();
				if( s64 == null )
				{
					return null;				
				}

				obj = DeserializeFromBase64<T>( s64 );
			}
			catch
			{
				obj = null;
			}
			return obj;
        }
    }
}
