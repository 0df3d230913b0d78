/*
 * Marks a field as a setting, carrying its default value, which storage scopes may hold it, how it
 * is encoded and an optional stored name that replaces the field's own name.
 */
using System;

namespace SyviTor.Settings.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SettingsParameterAttribute : Attribute
    {

        public object DefaultValue
        {
            get;
            set;
        }

        public bool AllowGlobal
        {
            get;
            set;
        }
        public bool AllowWorkplace
        {
            get;
            set;
        }
        public bool AllowUser
        {
            get;
            set;
        }

        public SerializeFormat Format
        {
            get;
            set;
        }

        public string AlternateName
        {
            get;
            set;
        }

        /// <summary>
        /// Format starts as SimpleString and every scope flag starts false, so a setting with no
        /// scope enabled is never written and always reads as its default.
        /// </summary>
        public SettingsParameterAttribute(object defaultValue)
        {
            DefaultValue = defaultValue;
            Format = SerializeFormat.SimpleString;
        }


    }
}
