/*
 * Keeps one typed configuration object loaded from Config.xml in the entry assembly's directory.
 * Current loads it lazily once per TConfig; LoadFrom deserializes the file, runs the object's
 * Check and, on any failure, returns a fresh default, writing it to disk only when no file exists
 * yet. SaveTo overwrites the target file with the current object.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace SyviTor.Settings
{
    public class XMLSettingsManager<TConfig> where TConfig : ICheckable,new()
    {

        protected TConfig m_Config;
        public TConfig Config { get { return m_Config; } }

        /// <summary>
        /// Static fields of a generic class are separate per closed type, so each TConfig has its
        /// own instance.
        /// </summary>
        private static XMLSettingsManager<TConfig> m_Singleton;

        public static string DefaultFileName
        {
            get
            {
                return Path.Combine(
                Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "Config.xml");
            }
        }

        protected XMLSettingsManager()
        {
        }

        public static XMLSettingsManager<TConfig> Current
        {
            get
            {
                if (m_Singleton != null)
                    return m_Singleton;

                m_Singleton = LoadFrom(DefaultFileName);

                if (m_Singleton == null)
                {
                    m_Singleton = InitDefault();
                    m_Singleton.SaveTo(DefaultFileName);
                }

                return m_Singleton;
            }
        }

        public static TConfig CurrentConfig
        {
            get
            {
                return Current.Config;
            }
        }

        public static XMLSettingsManager<TConfig> Load()
        {
            return LoadFrom(DefaultFileName);
        }
        public static XMLSettingsManager<TConfig> LoadFrom(string FileName)
        {
            try
            {
                XMLSettingsManager<TConfig> manager;
                using (FileStream fs = new FileStream(FileName, FileMode.Open))
                {
                    XmlSerializer s = new XmlSerializer(typeof(TConfig));
                    manager = new XMLSettingsManager<TConfig>();
                    manager.m_Config = (TConfig)s.Deserialize(fs);
                }
                // Runs after the file is closed; an exception from Check also leads to the default
                // configuration.
                manager.m_Config.Check();
                return manager;
            }
            catch (Exception)
            {
                // Reached on a missing file, malformed XML or a failed Check alike.
                var Manager = InitDefault();
                // Существующий файл не затирается: его можно исправить
                if (!File.Exists(FileName))
                    Manager.SaveTo(FileName);
                return Manager;
            }
        }

        public void Save()
        {
            SaveTo(DefaultFileName);
        }

        public void SaveTo(string FileName)
        {
                // FileMode.Create truncates an existing file or creates a new one.
                using (FileStream fs = new FileStream(FileName, FileMode.Create))
                {
                    XmlSerializer s = new XmlSerializer(typeof(TConfig));
                    s.Serialize(fs, m_Config);
                }
        }

        public static XMLSettingsManager<TConfig> InitDefault()
        {
            // Default values come from TConfig's own parameterless constructor.
            return new XMLSettingsManager<TConfig> { m_Config = new TConfig() };
        }

    }

    public interface ICheckable
    {
        void Check();
    }

}
