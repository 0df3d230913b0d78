/*
 * Reads and writes application settings identified by attributed fields, taking each one's stored
 * name, scope and encoding from its SettingsParameterAttribute. Get and Set find the attribute by
 * reflection, pick one scope in the order user, workplace (keyed by machine name), global, and
 * pass storage to the abstract accessors a subclass implements. Values go through
 * Convert.ChangeType, XML serialization or base64-encoded BinaryFormatter data; binary reads
 * accept only types reachable from the requested type. A lazily created singleton is the first
 * concrete subclass found among loaded assemblies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyviTor.Settings.Attributes;
using SyviTor.Errors.Exceptions;
using System.Reflection;
using SyviTor.Errors;
using System.Xml.Serialization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace SyviTor.Settings
{
    /// <summary>
    /// A subclass needs a public parameterless constructor, because Current builds it with
    /// Activator.CreateInstance(Type).
    /// </summary>
    public abstract class SettingsManager
    {

        /// <summary>
        /// A getter returning null makes Get fall back to the attribute's default value.
        /// </summary>
        protected abstract object getUserSetting(string fullName);
        protected abstract object getWorkplaceSetting(string fullName, string workplace);
        protected abstract object getGlobalSetting(string fullName);

        protected abstract void setUserSetting(string fullName, object value);
        protected abstract void setWorkplaceSetting(string fullName, string workplace, object value);
        protected abstract void setGlobalSetting(string fullName, object value);

        /// <summary>
        /// Shared by all subclasses: whichever concrete subclass Current finds first becomes the
        /// single instance.
        /// </summary>
        protected static SettingsManager m_Singleton;

        public static SettingsManager Current
        {
            get
            {
                // First throws InvalidOperationException when no concrete subclass is loaded.
                if (m_Singleton == null)
                {
                    // Хранилище - подкласс вызывающей программы: первый неабстрактный наследник среди загруженных сборок
                    m_Singleton = (SettingsManager)Activator.CreateInstance(AppDomain.CurrentDomain.GetAssemblies()
                        .SelectMany(a => a.GetTypes()).First(t => t.IsSubclassOf(typeof(SettingsManager)) && !t.IsAbstract));
                }
                return m_Singleton;
            }
        }

        /// <summary>
        /// Created by the first binary read or write and reused afterwards.
        /// </summary>
        protected BinaryFormatter m_BinarySerializer;

        protected SettingsManager()
        {
        }

        public string GetString(object name)
        {
            return Get<string>(name);
        }

        /// <summary>
        /// Any failure, including a name with no attribute or a value that cannot be converted, is
        /// rethrown as InternalException with the original exception inside.
        /// </summary>
        public T Get<T>(object name)
        {
            try
            {
                SettingsParameterAttribute Attribute = _getAttribute(name);
                // With no AlternateName an enum value such as Timeout is stored under "Timeout".
                string ValueName = Attribute.AlternateName == null ? name.ToString() : Attribute.AlternateName;
                object DefaultValue = Attribute.DefaultValue;
                SerializeFormat Format = Attribute.Format;

                object RawValue = null;

                // Only the first enabled scope is consulted: with AllowUser and AllowGlobal both
                // set, a missing user value yields the default and the global value is never read.
                if (Attribute.AllowUser)
                {
                    RawValue = getUserSetting(ValueName);
                }
                else if (Attribute.AllowWorkplace)
                {
                    // The workplace key is this machine's name, so each computer reads its own
                    // value.
                    RawValue = getWorkplaceSetting(ValueName, Environment.MachineName);
                }
                else if (Attribute.AllowGlobal)
                {
                    RawValue = getGlobalSetting(ValueName);
                }

                // A default that is not already a T is converted, e.g. default 30 read as string
                // returns "30".
                if (RawValue == null)
                    if (DefaultValue is T)
                        return (T)DefaultValue;
                    else
                        return (T)Convert.ChangeType(DefaultValue, typeof(T));

                // XML and base64 formats cast the raw value to string, so storage must return them
                // as strings.
                switch (Format)
                {
                    case SerializeFormat.XMLString:
                        return _xmlDeserialize<T>((string)RawValue);
                    case SerializeFormat.BinaryData:
                        // BinaryData is rejected on both reading and writing.
                        throw new NotSupportedException();
                    case SerializeFormat.BinaryBase64String:
                        return _binDeserialize<T>((string)RawValue);
                    case SerializeFormat.SimpleString:
                    default:
                        // E.g. a stored "5" read as int returns 5.
                        return (T)Convert.ChangeType(RawValue, typeof(T));
                }
            }
            catch (Exception ex)
            {
                throw new InternalException(EventImportance.Error, "Не удалось прочитать значение параметра конфигурации", ex);
            }
        }

        /// <summary>
        /// Encodes the value by Format, then writes it to the first enabled scope only, in the same
        /// order Get reads; if no scope is enabled nothing is stored. Failures are wrapped in
        /// InternalException.
        /// </summary>
        public void Set(object name, object value)
        {
            try
            {
                SettingsParameterAttribute Attribute = _getAttribute(name);
                string ValueName = Attribute.AlternateName == null ? name.ToString() : Attribute.AlternateName;
                SerializeFormat Format = Attribute.Format;

                // SimpleString passes the value unchanged, leaving its representation to the
                // storage subclass.
                object RawValue = value;

                switch (Format)
                {
                    case SerializeFormat.XMLString:
                        RawValue = _xmlSerialize(value);
                        break;
                    case SerializeFormat.BinaryData:
                        throw new NotSupportedException();
                    case SerializeFormat.BinaryBase64String:
                        RawValue = _binSerialize(value);
                        break;
                    case SerializeFormat.SimpleString:
                        break;
                }

                if (Attribute.AllowUser)
                {
                    setUserSetting(ValueName, RawValue);
                }
                else if (Attribute.AllowWorkplace)
                {
                    setWorkplaceSetting(ValueName, Environment.MachineName, RawValue);
                }
                else if (Attribute.AllowGlobal)
                {
                    setGlobalSetting(ValueName, RawValue);
                }

            }
            catch (Exception ex)
            {
                throw new InternalException(EventImportance.Error, "Не удалось записать значение параметра конфигурации", ex);
            }
        }

        /// <summary>
        /// The name must be a value whose ToString names a member of its own type, as an enum value
        /// does; a missing member or attribute makes the [0] index throw, which the callers wrap.
        /// </summary>
        private static SettingsParameterAttribute _getAttribute(object name)
        {
            MemberInfo field = name.GetType().GetMember(name.ToString())[0];
            return (SettingsParameterAttribute)field.GetCustomAttributes(typeof(SettingsParameterAttribute), false)[0];

        }

        private static string _xmlSerialize(object source)
        {
            using (StringWriter stringwriter = new StringWriter())
            {
                // The serializer uses the value's runtime type, so a null value fails here and Set
                // reports it.
                XmlSerializer serializer = new XmlSerializer(source.GetType());
                serializer.Serialize(stringwriter, source);
                return stringwriter.ToString();
            }

        }
        private static T _xmlDeserialize<T>(string source)
        {
            using (StringReader stringreader = new StringReader(source))
            {
                // Reads the XML as T, so the stored root element must match the type being
                // requested.
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                return (T)serializer.Deserialize(stringreader);
            }

        }

        private string _binSerialize(object source)
        {
            if (m_BinarySerializer == null)
            {
                m_BinarySerializer = new BinaryFormatter();
            }
            using (MemoryStream memorystream = new MemoryStream())
            {
                m_BinarySerializer.Serialize(memorystream, source);
                // Base64 lets binary data travel through string-based storage.
                return Convert.ToBase64String(memorystream.ToArray());
            }
        }
        private T _binDeserialize<T>(string source)
        {
            if (m_BinarySerializer == null)
            {
                m_BinarySerializer = new BinaryFormatter();
            }
            // Читаются только типы, из которых состоит T
            m_BinarySerializer.Binder = new TypeBinder(typeof(T));
            // The binder is replaced on every read, so each call is limited to its own T's types.
            using (MemoryStream memorystream = new MemoryStream(Convert.FromBase64String(source)))
            {
                return (T)m_BinarySerializer.Deserialize(memorystream);
            }
        }

        /// <summary>
        /// Пропускает при чтении только ожидаемый тип и типы его полей
        /// </summary>
        private class TypeBinder : SerializationBinder
        {
            /// <summary>
            /// Types accepted during deserialization, filled once by the constructor.
            /// </summary>
            private readonly HashSet<Type> m_Allowed = new HashSet<Type>();

            public TypeBinder(Type type)
            {
                _allow(type);
            }

            /// <summary>
            /// Adds a type and, recursively, its array element type, generic arguments and the
            /// types of its public and non-public instance fields; e.g. int[] adds int[] and then
            /// int.
            /// </summary>
            private void _allow(Type type)
            {
                // GetElementType returns null for non-arrays, and an already added type stops the
                // walk, so self-referencing types do not recurse forever.
                if (type == null || !m_Allowed.Add(type))
                    return;
                _allow(type.GetElementType());
                foreach (Type argument in type.GetGenericArguments())
                    _allow(argument);
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    _allow(field.FieldType);
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                // A type that cannot be resolved or is not in the allowed set throws
                // SerializationException, which Get wraps as a read failure.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !m_Allowed.Contains(type))
                    throw new SerializationException("Недопустимый тип в значении параметра: " + typeName);
                return type;
            }
        }


    }
}
