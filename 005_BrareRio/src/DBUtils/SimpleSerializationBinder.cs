using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace BrareRio.DBUtils
{
	/// <summary>
	/// Finds a serialized type among the loaded assemblies by their simple names, so that data
	/// written by another version of an assembly is still read.
	/// </summary>
	public sealed class SimpleSerializationBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			return Type.GetType(typeName + ", " + assemblyName, findLoadedAssembly, null);
		}

		private static Assembly findLoadedAssembly(AssemblyName name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name.Name);
		}
	}
}
