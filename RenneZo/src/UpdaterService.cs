using System.ServiceProcess;

namespace RenneZo
{
	/// <summary>
	/// Служба обновления: запускает UpdateController при старте и останавливает при остановке
	/// </summary>
	class UpdaterService : ServiceBase
	{
		UpdateController m_Controller;

		public UpdaterService()
		{
			ServiceName = "RenneZo";
		}

		protected override void OnStart(string[] args)
		{
			m_Controller = new UpdateController();
			m_Controller.Start();
		}

		protected override void OnStop()
		{
			m_Controller.Stop();
		}
	}
}
