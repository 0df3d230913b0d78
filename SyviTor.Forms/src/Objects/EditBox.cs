/*
 * Designer data control that accepts Int, Double and String data for binding.
 */
using System;

using SyviTor.Forms.Designer;
using SyviTor.Forms.Designer.VisibleObjects;

namespace SyviTor.Forms.Designer.Objects
{
  [Serializable]
  public class EditBox : DataControl
	{
		public override bool IsDataCompatible(Data toBind)
		{
			// Any type not listed falls out of the switch and is rejected.
			switch (toBind.Type)
			{
				case Data.Types.Int:
				case Data.Types.Double:
				case Data.Types.String:
					return true;
			}
			
			return false;
		}
	} // public class EditBox	: DataControl
}
