/*
 * Sends each event that passes the level filter to a remote HTTP endpoint as an XML packet, on a
 * thread-pool work item. _open, called from Open, fixes the server URL and app key, using defaults
 * when they are not given. It also gathers host details once into m_PCInfo. Every later packet
 * reuses those details, together with the entry assembly version and the exception's fields. All
 * failures are swallowed, so the caller never learns whether delivery happened.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Net.NetworkInformation;

namespace SyviTor.Logger
{
    /// <summary>
    /// Логгер, который все события через интернет пишет в центральный аккаунтинг
    /// </summary>
	public class RemoteLog:AbstractLog
	{
		/// <summary>
		/// URL сервера
		/// </summary>
		protected String m_ServerUrl;

		/// <summary>
		/// Ключ приложения
		/// </summary>
		protected String m_AppKey;

		/// <summary>
		/// Информация о ПК
		/// </summary>
		PCInfo m_PCInfo;
		#region AbstractLog Implementation
		public override void Close()
		{
			
		}

		/// <summary>
		/// The URL is joined to the app key with no separator, so a custom serverurl needs its own
		/// trailing slash.
		/// </summary>
		protected override void _open()
		{
			// ссылку определили
			if (m_Parameters.ContainsKey("serverurl"))
				m_ServerUrl = Convert.ToString(m_Parameters["serverurl"]);
			else
				m_ServerUrl = "http://logserver.example/cabinet/index.php/ping/log/"; // по умолчанию

			if (m_Parameters.ContainsKey("appkey"))
				m_AppKey = Convert.ToString(m_Parameters["appkey"]);
			else
				m_AppKey = "appkey";

			// Собираем о ПК информацию
			m_PCInfo = _collectInfo();
		}

		/// <summary>
		/// Returns as soon as the item is queued, so packets can reach the server in any order
		/// relative to the calls.
		/// </summary>
		protected override void _addEvent(EventImportance importance, Exception ex)
		{
			try
			{
				// Создаем поток для записи данных
				ThreadPool.QueueUserWorkItem(delegate(Object state)
				{
					// The server URL, app key and PC info are read when the item runs, not when it
					// is queued.
					try
					{
						// Получаем ссылку на информацию о ПК
						PCInfo pci = m_PCInfo;
						byte[] data;

						// Потоковый объект для печати
						using (MemoryStream ms = new MemoryStream())
						{
							using (XmlWriter xw = XmlWriter.Create(ms, new XmlWriterSettings() { Indent = true }))
							{
								xw.WriteStartDocument();
								xw.WriteStartElement("LogPacket");

								xw.WriteStartElement("HWInfo");

								xw.WriteElementString("MAC", pci.MAC);
								xw.WriteElementString("IPList", pci.IPList);
								xw.WriteElementString("HostName", pci.HostName);

								xw.WriteEndElement();
								
								xw.WriteStartElement("SWInfo");
								xw.WriteElementString("AssemblyVersion", Assembly.GetEntryAssembly().GetName().Version.ToString());
								xw.WriteEndElement();

								// Событие
								xw.WriteStartElement("Event");

								xw.WriteElementString("Importance", importance.ToString());
								xw.WriteElementString("ExceptionType", ex.GetType().Name);
								xw.WriteElementString("Message", ex.Message);
								xw.WriteElementString("Stack", ex.StackTrace);
								
								// The inner exception is written whole through ToString, with its
								// type, message and trace, unlike the outer one.
								if (ex.InnerException != null)
									xw.WriteElementString("InnerException", ex.InnerException.ToString());

								xw.WriteEndElement();

								xw.WriteEndElement();
								xw.WriteEndDocument();
							}
							
							// Переводим указатели на начало
							ms.Seek(0, SeekOrigin.Begin);

							// Read only after the XmlWriter has been disposed, which flushes all
							// of the XML into ms.
							data = ms.ToArray();
						}

						// Отправка
						WebRequest request = WebRequest.Create(String.Format("{0}{1}/{2}", m_ServerUrl, m_AppKey, ApplicationName));
						request.Method = "POST";
						// A 5000 ms limit per request or response call bounds how long a stalled
						// server holds a pool thread.
						request.Timeout = 5000;
						request.ContentType = "text/xml";

						using (Stream stream = request.GetRequestStream())
						{
							stream.Write(data, 0, data.Length);
						}


						// Открываем поток
						using (Stream stream = request.GetResponse().GetResponseStream())
						{

						}


					}
					catch (Exception) { }
				}); // ThreadPool.QueueUserWorkItem()
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Releases nothing; work items that are already queued still run and send.
		/// </summary>
		public override void Dispose()
		{
			
		}
		#endregion

		#region Private Methods

		private class PCInfo
		{
			public String MAC
			{
				get; set;
			}

			public String IPList
			{
				get; set;
			}

			public String HostName
			{
				get; set;
			}
		}

		/// <summary>
		/// Picks the first interface that is up, is Ethernet and has received IPv4 bytes, and falls
		/// back to the first interface. If any step throws, it returns a PCInfo whose fields are
		/// all unset.
		/// </summary>
		private static PCInfo _collectInfo()
		{
			try
			{
				// Получаем сетевые интерфейсы
				NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();

				// выбираем наиболее подходящий интерфейс
				NetworkInterface nic = null;
				foreach (NetworkInterface ni in nics)
				{
					if (ni.OperationalStatus == OperationalStatus.Up &&
						ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet &&
						ni.GetIPv4Statistics().BytesReceived != 0)
					{
						nic = ni;
						break;
					}
				}
				// An empty interface array makes this throw, which ends in the fallback return.
				if (nic == null) nic = nics[0];

				// Получаем данные о PC
				IPHostEntry entry = Dns.GetHostByName(Dns.GetHostName());
				IPAddress[] addr = entry.AddressList;

				// Вытаскиваем сетевые адреса
				StringBuilder ips = new StringBuilder();
				foreach (IPAddress a in addr)
					ips.AppendFormat("{0};", a.ToString());

				// Возвращаем
				return new PCInfo()
				{
					HostName = Environment.MachineName,
					IPList = ips.ToString(),
					MAC = nic.GetPhysicalAddress().ToString()
				};
			}
			catch (Exception) { }

			return new PCInfo();
		}
		#endregion
	}
}
