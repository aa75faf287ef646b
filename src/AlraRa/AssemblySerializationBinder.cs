using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace AlraRa
{
    /// <summary>
    /// Resolves a serialized type among the given assemblies (those loaded in the application domain),
    /// so that types of an assembly loaded from a file deserialize.
    /// </summary>
    internal class AssemblySerializationBinder : SerializationBinder
    {
        private Assembly[] assemblies;

        public AssemblySerializationBinder(Assembly[] assemblies)
        {
            this.assemblies = assemblies;
        }

        public override Type BindToType(String assemblyName, String typeName)
        {
            String name = new AssemblyName(assemblyName).Name;

            foreach (Assembly assembly in assemblies) {
                if (assembly.GetName().Name == name) {
                    Type type = assembly.GetType(typeName);
                    if (type != null) {
                        return (type);
                    }
                }
            }
            return (null);
        }
    }
}
