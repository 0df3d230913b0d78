/*
 * Defines the types the plugins example searches: ExamplePlugin adds Run to IPlugin, and two
 * concrete subclasses implement it. DraftPlugin, which is abstract, and ForeignPlugin, which
 * implements IPlugin without the base class, are the cases to be passed over.
 */
using System;
using SyviTor.Plugins;

namespace SyviTor.Examples.Plugins
{
    /// <summary>Базовый класс плагинов примера</summary>
    public abstract class ExamplePlugin : IPlugin
    {
        public abstract string GetPluginName();

        public virtual string GetPluginDescription()
        {
            return "Описание от экземпляра " + GetType().Name;
        }

        public string GetPluginVersion()
        {
            // The version comes from the assembly that holds the subclass, so every plugin built
            // into one DLL reports that DLL's version.
            return GetType().Assembly.GetName().Version.ToString();
        }

        public abstract string Run();
    }

    /// <summary>
    /// The attribute text differs from what GetPluginDescription returns for an instance, so the
    /// output shows which of the two a caller reports.
    /// </summary>
    [PluginDescription("Приветствие (из атрибута)")]
    public class HelloPlugin : ExamplePlugin
    {
        public override string GetPluginName() { return "Привет"; }

        public override string Run() { return "Привет, мир!"; }
    }

    public class ClockPlugin : ExamplePlugin
    {
        public override string GetPluginName() { return "Часы"; }

        public override string Run() { return DateTime.Now.ToString("T"); }
    }

    /// <summary>Абстрактный: не плагин</summary>
    public abstract class DraftPlugin : ExamplePlugin
    {
    }

    /// <summary>Вне базового класса: не плагин для ExamplePlugin</summary>
    public class ForeignPlugin : IPlugin
    {
        public string GetPluginName() { return "Чужой"; }
        public string GetPluginDescription() { return ""; }
        public string GetPluginVersion() { return ""; }
    }
}
