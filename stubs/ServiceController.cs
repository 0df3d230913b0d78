// Stand-in for System.ServiceProcess.ServiceController, compiled into RenneZo only outside Windows:
// Mono's own throws NotImplementedException on Linux and there is no Windows service manager here.
// It keeps each named service's status in this process, Running until stopped.
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace System.ServiceProcess
{
	public class ServiceController : Component
	{
		static readonly Dictionary<string, ServiceControllerStatus> s_Statuses = new Dictionary<string, ServiceControllerStatus>();

		readonly string m_Name;

		public ServiceController(string name)
		{
			m_Name = name;
		}

		public ServiceControllerStatus Status
		{
			get
			{
				lock (s_Statuses)
				{
					ServiceControllerStatus status;
					return s_Statuses.TryGetValue(m_Name, out status) ? status : ServiceControllerStatus.Running;
				}
			}
		}

		public void Stop()
		{
			lock (s_Statuses)
				s_Statuses[m_Name] = ServiceControllerStatus.Stopped;
		}

		public void Start()
		{
			lock (s_Statuses)
				s_Statuses[m_Name] = ServiceControllerStatus.Running;
		}

		public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
		{
			DateTime end = DateTime.UtcNow + timeout;
			while (Status != desiredStatus)
			{
				if (DateTime.UtcNow >= end)
					throw new System.ServiceProcess.TimeoutException("Service " + m_Name + " did not reach " + desiredStatus);
				Thread.Sleep(100);
			}
		}
	}
}
