/*
 * Uses two settings APIs. A SettingsManager subclass keeps user, workplace and global values in
 * one in-memory dictionary, and each Parameter is read before and after being written.
 * XMLSettingsManager loads a Config from an XML file, changes it and saves it back. The stored
 * pairs are printed so the keys built from each name can be seen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SyviTor.Settings;
using SyviTor.Settings.Attributes;

namespace SyviTor.Examples
{
    /// <summary>
    /// settings [folder]: SettingsManager с хранилищем в памяти и XMLSettingsManager в папке
    /// </summary>
    public static class SettingsExample
    {
        /// <summary>
        /// The defaults take different forms (a string, an int, null, and a date written as text),
        /// and the "before" line shows what Get makes of each.
        /// </summary>
        public enum Parameter
        {
            [SettingsParameter("Гость", AllowUser = true)]
            UserName,
            [SettingsParameter(3, AllowWorkplace = true, AlternateName = "Printer.Copies")]
            Copies,
            [SettingsParameter(null, AllowGlobal = true, Format = SerializeFormat.XMLString)]
            Servers,
            [SettingsParameter("2000-01-01", AllowGlobal = true, Format = SerializeFormat.BinaryBase64String)]
            LastRun,
        }

        /// <summary>Хранилище вызывающей программы: значения в памяти</summary>
        class MemorySettings : SettingsManager
        {
            public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

            /// <summary>
            /// A missing key yields null instead of KeyNotFoundException.
            /// </summary>
            object get(string key) { object value; return Values.TryGetValue(key, out value) ? value : null; }

            /// <summary>
            /// User values are keyed by the OS user name and workplace values by the workplace
            /// name, while global values use the bare name, so one fullName can hold three separate
            /// values.
            /// </summary>
            protected override object getUserSetting(string fullName) { return get(Environment.UserName + "/" + fullName); }
            protected override object getWorkplaceSetting(string fullName, string workplace) { return get(workplace + "/" + fullName); }
            protected override object getGlobalSetting(string fullName) { return get(fullName); }
            protected override void setUserSetting(string fullName, object value) { Values[Environment.UserName + "/" + fullName] = value; }
            protected override void setWorkplaceSetting(string fullName, string workplace, object value) { Values[workplace + "/" + fullName] = value; }
            protected override void setGlobalSetting(string fullName, object value) { Values[fullName] = value; }
        }

        public class Config : ICheckable
        {
            public string Server = "localhost";
            public int Port = 3050;

            public void Check()
            {
                if (Port <= 0)
                    throw new ArgumentException("Port");
            }
        }

        public static void Run(string[] args)
        {
            var settings = new MemorySettings();
            Console.WriteLine("before: UserName={0} Copies={1} Servers={2} LastRun={3}", settings.GetString(Parameter.UserName),
                settings.Get<int>(Parameter.Copies), settings.Get<string[]>(Parameter.Servers), settings.Get<DateTime>(Parameter.LastRun));

            settings.Set(Parameter.UserName, "Иванов");
            settings.Set(Parameter.Copies, 2);
            settings.Set(Parameter.Servers, new[] { "db1", "db2" });
            settings.Set(Parameter.LastRun, new DateTime(2026, 12, 13, 10, 0, 0));
            // string.Join is used because Servers reads back as a string array; on the "before"
            // line it is passed directly, where a null prints as empty.
            Console.WriteLine("after:  UserName={0} Copies={1} Servers={2} LastRun={3}", settings.GetString(Parameter.UserName),
                settings.Get<int>(Parameter.Copies), string.Join(",", settings.Get<string[]>(Parameter.Servers)), settings.Get<DateTime>(Parameter.LastRun));
            foreach (KeyValuePair<string, object> value in settings.Values)
                Console.WriteLine("  stored {0} = {1}", value.Key, value.Value);

            string folder = Path.GetFullPath(args.Length > 1 ? args[1] : "settings");
            // The folder is created first so SaveTo can write Config.xml there on the first run;
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "Config.xml");
            var manager = XMLSettingsManager<Config>.LoadFrom(file);
            Console.WriteLine("{0}: Server={1} Port={2}", file, manager.Config.Server, manager.Config.Port);
            // The change is saved to the same file it was loaded from, and the file's XML is then
            // printed to show the new Port.
            manager.Config.Port++;
            manager.SaveTo(file);
            Console.WriteLine("saved Port={0}:", manager.Config.Port);
            Console.WriteLine(File.ReadAllText(file));
        }
    }
}
