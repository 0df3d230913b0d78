/*
 * Designer data control whose compatibility check accepts only DateTime data and returns false for
 * every other type.
 */
using System;

using SyviTor.Forms.Designer;
using SyviTor.Forms.Designer.VisibleObjects;

namespace SyviTor.Forms.Designer.Objects
{
  [Serializable]
  public class DateTimeBox : DataControl
	{
		public override bool IsDataCompatible(Data toBind)
		{
			if (toBind.Type == Data.Types.DateTime)
			{
				return true;
			}

			return false;
		}
	} // public class DateTimeBox	: DataControl
}
