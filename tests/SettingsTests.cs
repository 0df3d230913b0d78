/*
 * Tests SettingsManager through an in-memory subclass whose keys are a scope and a setting name,
 * and XMLSettingsManager loading and saving a small Config. The Parameter enum supplies each
 * setting's default, allowed scopes, alternate name and storage format; the tests check the scope
 * and key each value lands under, round trips in each format, and the errors wrapped in
 * InternalException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using SyviTor.Errors.Exceptions;
using SyviTor.Settings;
using SyviTor.Settings.Attributes;
using Xunit;

namespace SyviTor.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Each member's attribute holds the default, the scopes it may use, and optionally an
        /// alternate name and a serialization format.
        /// </summary>
        public enum Parameter
        {
            [SettingsParameter("default", AllowUser = true, AllowGlobal = true)]
            User,
            [SettingsParameter(5, AllowWorkplace = true, AllowGlobal = true, AlternateName = "Other.Name")]
            Workplace,
            [SettingsParameter(null, AllowGlobal = true, Format = SerializeFormat.XMLString)]
            GlobalXml,
            [SettingsParameter(null, AllowGlobal = true, Format = SerializeFormat.BinaryBase64String)]
            GlobalBinary,
            [SettingsParameter(null, AllowGlobal = true, Format = SerializeFormat.BinaryData)]
            Binary,
        }

        /// <summary>Хранилище теста: ключ - область и имя</summary>
        class MemorySettings : SettingsManager
        {
            /// <summary>
            /// Keys are "user:Name", "workplace:Name" or "global:Name"; a missing key gives null,
            /// which the manager treats as unset.
            /// </summary>
            public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
            object get(string key) { object value; return Values.TryGetValue(key, out value) ? value : null; }
            protected override object getUserSetting(string fullName) { return get("user:" + fullName); }
            protected override object getWorkplaceSetting(string fullName, string workplace) { return get(workplace + ":" + fullName); }
            protected override object getGlobalSetting(string fullName) { return get("global:" + fullName); }
            protected override void setUserSetting(string fullName, object value) { Values["user:" + fullName] = value; }
            protected override void setWorkplaceSetting(string fullName, string workplace, object value) { Values[workplace + ":" + fullName] = value; }
            protected override void setGlobalSetting(string fullName, object value) { Values["global:" + fullName] = value; }
        }

        [Fact]
        public void UnsetSettingsGiveTheirDefaults()
        {
            var settings = new MemorySettings();
            // The default 5 is converted to the requested type: 5 as int, "5" as string.
            Assert.Equal("default", settings.GetString(Parameter.User));
            Assert.Equal(5, settings.Get<int>(Parameter.Workplace));
            Assert.Equal("5", settings.Get<string>(Parameter.Workplace));
        }

        [Fact]
        public void EachScopeAndFormRoundTripsUnderItsName()
        {
            var settings = new MemorySettings();
            settings.Set(Parameter.User, "Иванов");
            settings.Set(Parameter.Workplace, 7);
            settings.Set(Parameter.GlobalXml, new[] { "a", "b" });
            settings.Set(Parameter.GlobalBinary, new DateTime(2026, 12, 13));

            // User is stored in the user scope even though it also allows global.
            Assert.Equal("Иванов", settings.Values["user:User"]);
            // Workplace is stored under the machine name as workplace and under its alternate
            // name.
            Assert.Equal(7, settings.Values[Environment.MachineName + ":Other.Name"]);
            // XMLString stores XML text; BinaryBase64String stores Base64, and FromBase64String
            // throws if the text is not.
            Assert.Contains("<string>b</string>", (string)settings.Values["global:GlobalXml"]);
            Convert.FromBase64String((string)settings.Values["global:GlobalBinary"]);
            // Four sets give four entries, so each value is written to a single scope.
            Assert.Equal(4, settings.Values.Count);

            Assert.Equal("Иванов", settings.GetString(Parameter.User));
            Assert.Equal(7, settings.Get<int>(Parameter.Workplace));
            Assert.Equal(new[] { "a", "b" }, settings.Get<string[]>(Parameter.GlobalXml));
            Assert.Equal(new DateTime(2026, 12, 13), settings.Get<DateTime>(Parameter.GlobalBinary));
        }

        [Fact]
        public void CurrentIsTheCallersStorage()
        {
            // Expects Current to be an instance of the MemorySettings class declared here.
            SettingsManager.Current.Set(Parameter.User, "Петров");
            Assert.Equal("Петров", ((MemorySettings)SettingsManager.Current).Values["user:User"]);
            Assert.Equal("Петров", SettingsManager.Current.GetString(Parameter.User));
        }

        [Fact]
        public void BinaryDataAnotherTypeAndUnknownNamesAreRefusedAsInternalException()
        {
            var settings = new MemorySettings();
            using (var stream = new MemoryStream())
            {
                // A Version stored in the Base64 slot of a DateTime setting; reading it must fail
                // with a SerializationException wrapped in InternalException.
                new BinaryFormatter().Serialize(stream, new Version(1, 2));
                settings.Values["global:GlobalBinary"] = Convert.ToBase64String(stream.ToArray());
            }
            Assert.IsType<SerializationException>(Assert.Throws<InternalException>(() => settings.Get<DateTime>(Parameter.GlobalBinary)).InnerException);
            // The BinaryData format is refused both on Set and on Get with NotSupportedException;
            // an unknown name also throws InternalException.
            settings.Values["global:Binary"] = new byte[] { 1 };
            Assert.IsType<NotSupportedException>(Assert.Throws<InternalException>(() => settings.Set(Parameter.Binary, new byte[] { 1 })).InnerException);
            Assert.IsType<NotSupportedException>(Assert.Throws<InternalException>(() => settings.Get<byte[]>(Parameter.Binary)).InnerException);
            Assert.Throws<InternalException>(() => settings.GetString("NoSuchSetting"));
        }

        /// <summary>
        /// Check rejects a Port of zero or below, so a stored -1 makes the loaded config fail.
        /// </summary>
        public class Config : ICheckable
        {
            public int Port = 3050;
            public void Check()
            {
                if (Port <= 0)
                    throw new ArgumentException("Port");
            }
        }

        /// <summary>
        /// With null content the file is deleted first and LoadFrom must write the defaults to it;
        /// otherwise the file must be left exactly as written. The file is removed in finally
        /// either way.
        /// </summary>
        static XMLSettingsManager<Config> loadFrom(string content)
        {
            string file = Path.GetTempFileName();
            try
            {
                if (content == null)
                    File.Delete(file);
                else
                    File.WriteAllText(file, content);
                XMLSettingsManager<Config> manager = XMLSettingsManager<Config>.LoadFrom(file);
                if (content == null)
                    Assert.Contains("<Port>3050</Port>", File.ReadAllText(file));
                else
                    Assert.Equal(content, File.ReadAllText(file));
                return manager;
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void MissingBrokenOrFailingConfigGivesTheDefaultsAndOnlyAMissingOneIsWritten()
        {
            // A missing file, malformed XML and a config failing Check all give the default port
            // 3050.
            Assert.Equal(3050, loadFrom(null).Config.Port);
            Assert.Equal(3050, loadFrom("<Config><Port>").Config.Port);
            Assert.Equal(3050, loadFrom("<Config><Port>-1</Port></Config>").Config.Port);
        }

        [Fact]
        public void SavedConfigLoadsBack()
        {
            string file = Path.GetTempFileName();
            // Defaults changed to port 4000, saved and loaded again must give 4000.
            XMLSettingsManager<Config> manager = XMLSettingsManager<Config>.InitDefault();
            manager.Config.Port = 4000;
            manager.SaveTo(file);
            int port = XMLSettingsManager<Config>.LoadFrom(file).Config.Port;
            File.Delete(file);
            Assert.Equal(4000, port);
        }
    }
}
