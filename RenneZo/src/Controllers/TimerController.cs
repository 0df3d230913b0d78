using System;
using System.Threading;

namespace SyviTor.Controllers
{
	/// <summary>
	/// Выполняет работу по таймеру: первый раз через dueTime, затем каждые period (мс)
	/// </summary>
	public abstract class TimerController
	{
		readonly int m_DueTime;
		readonly int m_Period;
		Timer m_Timer;

		protected TimerController(int dueTime, int period)
		{
			m_DueTime = dueTime;
			m_Period = period;
		}

		public void Start()
		{
			m_Timer = new Timer(_tick, null, m_DueTime, m_Period);
		}

		public void Stop()
		{
			if (m_Timer != null)
				m_Timer.Dispose();
			m_Timer = null;
		}

		void _tick(object state)
		{
			// Ошибка работы передаётся наследнику и не выходит из потока таймера
			try
			{
				doWork(state);
			}
			catch (Exception e)
			{
				handleException(e);
			}
		}

		protected abstract void doWork(object state);

		protected abstract void handleException(Exception e);
	}
}
