using System;
using System.ComponentModel;
using SyviTor.Forms.Exceptions;

namespace SyviTor.Forms.Designer.Objects
{
    /// <summary>
    /// Базовый объект визаульных элементов, связываемых с данными
    /// </summary>
    [Serializable]
    public abstract class DataControl : Control
    {
        Data _data;

        /// <summary>
        /// Данные для виузальных связывания
        /// </summary>
        [Browsable(false)]
        public Data Data
        {
            // Null until data has been bound.
            get
            {
                return _data;
            }
            set
            {
                // Assigning goes through BindData, so incompatible data throws and the old binding
                // is kept.
                BindData(value);
            }
        }

        /// <summary>
        /// Связывание данных с объектоами
        /// </summary>
        /// <param name="toBind"></param>
        public virtual void BindData(Data toBind)
        {
            // Null is passed on to IsDataCompatible, so overrides decide what happens with it.
            if (IsDataCompatible(toBind))
            {
                _data = toBind;
            }
            else
                throw new DataNotCompatibleException("Несовместимый тип данных для связывания с данным элементом управления.");
        }

        /// <summary>
        /// Проверка типа данных на совместимость для данного элемента.
        /// </summary>
        /// <param name="toBind">Данные для проверки</param>
        /// <returns>Совместимость с объектом</returns>
        public virtual bool IsDataCompatible(Data toBind)
        {
            // By default any data is accepted, null included.
            return true;
        }

        protected DataControl()
        {

        }
    }
}
