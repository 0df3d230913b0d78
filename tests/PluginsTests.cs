/*
 * Tests PluginsManager on a temporary folder holding a copy of the examples assembly, a copy of
 * the logger assembly and a text file named broken.dll. Each lookup takes a file path and a class
 * name, and the examples assembly supplies plugins of several sorts: two listed ones, HelloPlugin
 * with a description attribute and ClockPlugin without, and DraftPlugin and ForeignPlugin, which
 * are not accepted.
 */
using System;
using System.IO;
using System.Linq;
using SyviTor.Examples.Plugins;
using SyviTor.Logger;
using SyviTor.Plugins;
using Xunit;

namespace SyviTor.Tests
{
    public class PluginsTests : IDisposable
    {
        readonly string m_Dir = Path.Combine(Path.GetTempPath(), "plugins-" + Guid.NewGuid().ToString("N"));
        readonly string m_File;

        public PluginsTests()
        {
            // DLL с плагинами, DLL без плагинов и испорченный файл
            Directory.CreateDirectory(m_Dir);
            // Every plugin found must report this path as its FileName.
            m_File = Path.Combine(m_Dir, "SyviTor.Examples.Plugins.dll");
            File.Copy(typeof(ExamplePlugin).Assembly.Location, m_File);
            // An assembly that loads but holds no ExamplePlugin subclass.
            File.Copy(typeof(AbstractLog).Assembly.Location, Path.Combine(m_Dir, "SyviTor.Logger.dll"));
            File.WriteAllText(Path.Combine(m_Dir, "broken.dll"), "not an assembly");
        }

        public void Dispose()
        {
            Directory.Delete(m_Dir, true);
        }

        [Fact]
        public void FindsOnlyConcreteSubclassesOfTheBaseAndSkipsFilesThatDoNotLoad()
        {
            // Sorting by Name keeps the expected order independent of how types are enumerated.
            PluginInfo[] found = PluginsManager<ExamplePlugin>.FindPlugins(m_Dir).OrderBy(p => p.Name).ToArray();

            Assert.Equal(new[] { typeof(HelloPlugin).FullName, typeof(ClockPlugin).FullName }, found.Select(p => p.ClassName));
            Assert.Equal(new[] { "Привет", "Часы" }, found.Select(p => p.Name));
            Assert.All(found, p => Assert.Equal(m_File, p.FileName));
            Assert.All(found, p => Assert.Equal("1.2.0.0", p.Version));
            // A folder that does not exist gives an empty result instead of an exception.
            Assert.Empty(PluginsManager<ExamplePlugin>.FindPlugins(Path.Combine(m_Dir, "missing")));
        }

        [Fact]
        public void DescriptionComesFromTheAttributeFirstElseFromAnInstance()
        {
            // HelloPlugin's text comes from its attribute; ClockPlugin has none, so an instance is
            // created and asked.
            Assert.Equal("Приветствие (из атрибута)", PluginsManager<ExamplePlugin>.GetPluginDescription(m_File, typeof(HelloPlugin).FullName));
            Assert.Equal("Описание от экземпляра ClockPlugin", PluginsManager<ExamplePlugin>.GetPluginDescription(m_File, typeof(ClockPlugin).FullName));
        }

        [Fact]
        public void ContainsPluginAndCreatePluginInstance()
        {
            Assert.True(PluginsManager<ExamplePlugin>.ContainsPlugin(m_File, typeof(HelloPlugin).FullName));
            // DraftPlugin and ForeignPlugin are in the file but must not count as plugins of
            // ExamplePlugin.
            Assert.False(PluginsManager<ExamplePlugin>.ContainsPlugin(m_File, typeof(DraftPlugin).FullName));
            Assert.False(PluginsManager<ExamplePlugin>.ContainsPlugin(m_File, typeof(ForeignPlugin).FullName));
            Assert.Equal("Привет, мир!", PluginsManager<ExamplePlugin>.CreatePluginInstance(m_File, typeof(HelloPlugin).FullName).Run());
        }
    }
}
