/*
 * Finds and loads plugin classes from assembly files and reports their metadata. Relative file
 * names are resolved against the entry assembly's directory, and the class filter lives in
 * GetPluginsClassName. GetPluginObjects creates one instance of each plugin class, GetPluginsInfo
 * turns those instances into PluginInfo records, and FindPlugins runs this over every DLL in a
 * folder. Descriptions come from PluginDescriptionAttribute when the class carries one, otherwise
 * from a fresh instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace SyviTor.Plugins
{
    /// <summary>
    /// 插件的描述信息
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public sealed class PluginDescriptionAttribute : Attribute
    {
        /// <summary>
        /// Text returned by GetPluginDescription(fileName, className) in place of creating an
        /// instance of the class; since Inherited is false, subclasses do not pick it up.
        /// </summary>
        public string Description { get; set; }

        public PluginDescriptionAttribute(string description)
        {
            Description = description;
        }
    }

    /// <summary>
    /// 插件管理器
    /// </summary>
    /// <typeparam name="BaseType">插件的基类</typeparam>
    public class PluginsManager<BaseType> where BaseType : IPlugin
    {
        /// <summary>
        /// 获取程序集中的插件类的类名
        /// </summary>
        /// <param name="objPluginAsm">插件程序集</param>
        /// <returns>插件类名列表</returns>
        public static string[] GetPluginsClassName(Assembly objPluginAsm)
        {
            List<string> arrClassName = new List<string>();
            try
            {
                // GetTypes throws if any type in the assembly cannot be loaded, and the catch
                // below passes that exception on unchanged, so the caller gets no partial list.
                Type[] objTypes = objPluginAsm.GetTypes();
                foreach (Type objType in objTypes)
                {
                    //如果从基类继承，并且具有IPlugin接口，并且不是抽象类
                    if (objType.IsSubclassOf(typeof(BaseType)) && Array.IndexOf(objType.GetInterfaces(), typeof(IPlugin)) != -1 && !objType.IsAbstract)
                    {
                        arrClassName.Add(objType.FullName);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return arrClassName.ToArray();
        }

        /// <summary>
        /// 获取可用的插件对象列表
        /// </summary>
        /// <param name="FileName">程序集文件名</param>
        /// <returns>插件对象的列表</returns>
        public static BaseType[] GetPluginObjects(string FileName)
        {
            // Relative names are resolved against the entry assembly's folder, not the working
            // directory; for example, plugins\a.dll with the program in C:\app becomes
            // C:\app\plugins\a.dll.
            string strFileName = Path.IsPathRooted(FileName) ? FileName : Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), FileName));

            Assembly objAsm = Assembly.LoadFrom(strFileName);

            string[] arrClassName = GetPluginsClassName(objAsm);

            List<BaseType> arrObjects = new List<BaseType>();
            foreach (string strClassName in arrClassName)
            {
                // CreateInstance uses the public parameterless constructor, so a plugin class
                // without one makes this call throw.
                arrObjects.Add((BaseType)objAsm.CreateInstance(strClassName));
            }

            return arrObjects.ToArray();
        }
        
        /// <summary>
        /// 获取可用插件的信息列表
        /// </summary>
        /// <param name="fileName">程序集文件名</param>
        /// <returns>插件信息的列表</returns>
        public static PluginInfo[] GetPluginsInfo(string fileName)
        {
            List<PluginInfo> list = new List<PluginInfo>();
            BaseType[] objects = GetPluginObjects(fileName);
            foreach (BaseType item in objects)
            {
                // Stores fileName exactly as passed in, not the expanded path, so later calls
                // resolve it the same way again.
                list.Add(new PluginInfo(item.GetType().FullName, fileName, item.GetPluginName(), item.GetPluginDescription(), item.GetPluginVersion()));
            }
            return list.ToArray();
        }

        /// <summary>
        /// 搜索可用的插件
        /// </summary>
        /// <param name="FilesPath">存放插件的目录</param>
        /// <returns>所有可用插件的信息</returns>
        public static PluginInfo[] FindPlugins(string FilesPath)
        {
            List<PluginInfo> arrObjects = new List<PluginInfo>();
            // A missing folder gives an empty result rather than an exception.
            if (!Directory.Exists(FilesPath))
                return arrObjects.ToArray();

            // Only *.dll files directly in the folder are scanned; subfolders are not.
            string[] arrFiles = Directory.GetFiles(FilesPath, "*.dll");
            foreach (string strFile in arrFiles)
            {
                try
                {
                    // Any failure in one file, whether a bad assembly or a throwing constructor or
                    // getter, drops just that file and the scan goes on.
                    arrObjects.AddRange(GetPluginsInfo(strFile));
                }
                catch (Exception)
                {
                    continue;
                }
            }

            return arrObjects.ToArray();
        }

        public static BaseType CreatePluginInstance(string fileName, string className)
        {
            if (!Path.IsPathRooted(fileName))
            {
                // The class name is not checked against the plugin filter, so any type in the
                // assembly can be created here.
                fileName = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), fileName);
            }

            Assembly asm = Assembly.LoadFrom(fileName);
            return (BaseType)asm.CreateInstance(className);
        }


        public static bool ContainsPlugin(string fileName, string className)
        {
            string strFileName = _expandPath(fileName);

            Assembly objAsm = Assembly.LoadFrom(strFileName);

            string[] arrClassName = GetPluginsClassName(objAsm);
            // Matches by exact, case-sensitive full type name.
            return Array.Exists(arrClassName, (string x) => { return x == className; });

        }
       

        /// <summary>
        /// 获取插件类的描述信息
        /// </summary>
        /// <param name="fileName">插件类所属的程序集的文件名</param>
        /// <param name="className">插件类的类名</param>
        /// <returns>插件类的描述信息</returns>
        public static string GetPluginDescription(string fileName, string className)
        {
            string strFileName = _expandPath(fileName);
            
            Assembly objAsm = Assembly.LoadFrom(strFileName);

            PluginDescriptionAttribute[] objClassDesc = (PluginDescriptionAttribute[])objAsm.GetType(className).GetCustomAttributes(typeof(PluginDescriptionAttribute), false);

            // Only when the class has no description attribute does this load the class and create
            // an instance to ask for its description.
            if (objClassDesc.Length == 0)
                return CreatePluginInstance(fileName,className).GetPluginDescription();
            else
                return objClassDesc[0].Description;
        }


        private static string _expandPath(string source)
        {
            if (!Path.IsPathRooted(source))
            {
                // Gives the same result as the path rule in GetPluginObjects.
                return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), source));
            }
            else
            {
                return source;
            }
        }
    }

    /// <summary>
    /// Plain data record built by GetPluginsInfo; the protected parameterless constructor lets
    /// derived classes start from an empty record.
    /// </summary>
    [Serializable]
    public class PluginInfo
    {
        protected PluginInfo() { }
        public PluginInfo(string className, string strFileName, string strName, string strDescription, string strVersion)
        {
            ClassName = className;
            FileName = strFileName;
            Name = strName;
            Description = strDescription;
            Version = strVersion;
        }
        public string ClassName { get; set; }
        public string FileName { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Version { get; set; }
    }
}
