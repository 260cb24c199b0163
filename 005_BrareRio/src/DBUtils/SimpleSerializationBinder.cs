using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace BrareRio.DBUtils
{
	/// <summary>
	/// Finds the types of serialized data by their assembly's simple name among the loaded
	/// assemblies, since the add-in's assemblies are loaded from a path the runtime does not probe.
	/// </summary>
	public sealed class SimpleSerializationBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			return Type.GetType(typeName + ", " + assemblyName, findAssembly, null, true);
		}

		private static Assembly findAssembly(AssemblyName name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name.Name) ?? Assembly.Load(name);
		}
	}
}
