/*
 * Discards every event: each AbstractLog hook is overridden with an empty body, so Open and
 * AddEvent run but nothing is written.
 */
using System;

namespace SyviTor.Logger
{
    /// <summary>
    /// Логгер, ничего не пишет
    /// </summary>
	public class DummyLog: AbstractLog
	{
		#region AbstractLog implementation
		public override void Close()
		{
			
		}

		public override void Dispose()
		{
			
		}

		protected override void _open()
		{
		}

		protected override void _addEvent(EventImportance importance, Exception ex)
		{
		}
		#endregion
		
	}
}
