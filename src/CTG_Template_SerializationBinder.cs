using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace CTG_Template_EDC
{
    /// <summary>
    /// Lets a template file hold only the types that templates are made of: the application's own types, enums,
    /// strings, the value types of System, and arrays and generic collections of these. Any other type is refused
    /// before it is created.
    /// </summary>
    internal class CTG_Template_SerializationBinder : SerializationBinder
    {
        /// <summary>
        /// Finds the type by the simple name of its assembly, as the formatter does, and refuses it if no template holds it.
        /// </summary>
        public override Type BindToType(String assemblyName, String typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName, name => Assembly.Load(name.Name), null, true);
            if (!IsTemplateType(type))
            {
                throw new SerializationException("Type not allowed in a template: " + type.FullName);
            }
            return type;
        }

        /// <summary>
        /// Whether a template may hold the type.
        /// </summary>
        private static Boolean IsTemplateType(Type type)
        {
            if (type.HasElementType)
            {
                return IsTemplateType(type.GetElementType());
            }
            if (type.IsGenericType && !Array.TrueForAll(type.GetGenericArguments(), IsTemplateType))
            {
                return false;
            }
            String space = type.Namespace ?? String.Empty;
            return type.IsEnum || type == typeof(String) || (type.IsValueType && space == "System")
                || space == "System.Collections.Generic" || space == "CommonDefinition" || space.StartsWith("CTG_") || space.StartsWith("CMN_");
        }
    }
}
