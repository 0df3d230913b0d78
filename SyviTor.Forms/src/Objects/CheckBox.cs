/*
 * Designer data control that accepts a binding only when the data's type is Bool, rejecting all
 * others.
 */
using System;

using SyviTor.Forms.Designer;
using SyviTor.Forms.Designer.VisibleObjects;

namespace SyviTor.Forms.Designer.Objects
{
  [Serializable]
  public class CheckBox : DataControl
	{
		public override bool IsDataCompatible(Data toBind)
		{
			if (toBind.Type == Data.Types.Bool)
			{
				return true;
			}

			return false;
		}
	} // public class CheckBox : DataControl
}
