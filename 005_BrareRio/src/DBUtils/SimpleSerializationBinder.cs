using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace BrareRio.DBUtils
{
	/// <summary>
	/// Finds a serialized type in the assemblies already loaded, by its name alone, so that data
	/// written by another version of an add-in assembly still reads.
	/// </summary>
	public sealed class SimpleSerializationBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type type = assembly.GetType(typeName);
				if (type != null)
				{
					return type;
				}
			}
			return Type.GetType(typeName + ", " + assemblyName);
		}
	}
}
