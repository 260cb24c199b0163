using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace BrareRio.DBUtils
{
	/// <summary>
	/// Finds a serialized type in the loaded assembly of the same name, whatever its version, so
	/// that data stored by another version of the add-in still reads.
	/// </summary>
	public sealed class SimpleSerializationBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			string name = new AssemblyName(assemblyName).Name;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (assembly.GetName().Name == name)
				{
					Type type = assembly.GetType(typeName);
					if (type != null)
						return type;
				}
			}
			return Type.GetType(typeName + ", " + name);
		}
	}
}
