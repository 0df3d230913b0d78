/*
 * Finds ExamplePlugin plugins in a folder's DLLs. For each one it queries PluginsManager again by
 * file and class name, then creates and runs an instance. Finally it asks whether ForeignPlugin
 * counts as an ExamplePlugin plugin.
 */
using System;
using System.IO;
using SyviTor.Examples.Plugins;
using SyviTor.Plugins;

namespace SyviTor.Examples
{
    /// <summary>
    /// plugins [folder]: плагины ExamplePlugin из DLL папки (по умолчанию plugins рядом с программой)
    /// </summary>
    static class PluginsExample
    {
        public static void Run(string[] args)
        {
            // The default folder is resolved against the program's base directory, while an
            // explicit argument is resolved by GetFullPath against the current directory.
            string folder = args.Length > 1 ? Path.GetFullPath(args[1]) : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plugins");
            PluginInfo[] plugins = PluginsManager<ExamplePlugin>.FindPlugins(folder);
            Console.WriteLine("{0} plugin(s) in {1}:", plugins.Length, folder);
            foreach (PluginInfo info in plugins)
            {
                Console.WriteLine("  {0} [{1}] v{2}: {3}", info.Name, info.ClassName, info.Version, info.Description);
                Console.WriteLine("    ContainsPlugin: {0}", PluginsManager<ExamplePlugin>.ContainsPlugin(info.FileName, info.ClassName));
                Console.WriteLine("    GetPluginDescription: {0}", PluginsManager<ExamplePlugin>.GetPluginDescription(info.FileName, info.ClassName));
                Console.WriteLine("    Run: {0}", PluginsManager<ExamplePlugin>.CreatePluginInstance(info.FileName, info.ClassName).Run());
            }
            // Looks by file name for a copy of this example assembly in the plugin folder; the
            // check runs only when that copy exists.
            string file = Path.Combine(folder, Path.GetFileName(typeof(ForeignPlugin).Assembly.Location));
            if (File.Exists(file))
                Console.WriteLine("ContainsPlugin({0}, {1}): {2}", Path.GetFileName(file), typeof(ForeignPlugin).FullName,
                    PluginsManager<ExamplePlugin>.ContainsPlugin(file, typeof(ForeignPlugin).FullName));
        }
    }
}
