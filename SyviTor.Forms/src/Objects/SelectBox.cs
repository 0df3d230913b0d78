/*
 * Designer model of a picker element that binds only data of type Ref.
 */
using System;
using System.ComponentModel;

namespace SyviTor.Forms.Designer.Objects
{
    /// <summary>
    /// Выбор из справочника
    /// </summary>
    [Serializable]
    public class SelectBox : DataControl
    {
        /// <summary>
        /// Any other Data.Types value returns false, so DataControl.BindData throws
        /// DataNotCompatibleException.
        /// </summary>
        public override bool IsDataCompatible(Data toBind)
        {
            if (toBind.Type == Data.Types.Ref)
                return true;
            return false;
        }

        public SelectBox()
        {

        }
    }
}
