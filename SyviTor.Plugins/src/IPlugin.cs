namespace SyviTor.Plugins
{
    /// <summary>
    /// 插件接口，由所有可能用作插件的类实现。
    /// 作为插件类，必须可实例化。
    /// </summary>
    public interface IPlugin
    {
        /// <summary>
        /// 获取插件名。此函数不能执行任何实际工作，只用于插件管理器管理插件。
        /// </summary>
        /// <returns>插件名</returns>
        string GetPluginName();

        /// <summary>
        /// 获取插件描述信息。此函数不能执行任何实际工作，只用于插件管理器管理插件。
        /// </summary>
        /// <returns>插件描述信息</returns>
        string GetPluginDescription();

        /// <summary>
        /// 获取插件版本信息。此函数不能执行任何实际工作，只用于插件管理器管理插件。
        /// </summary>
        /// <returns>插件版本字串</returns>
        string GetPluginVersion();
    }
}
