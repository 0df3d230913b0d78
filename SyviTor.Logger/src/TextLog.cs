using System;
using System.IO;
using System.Threading;

namespace SyviTor.Logger
{
    /// <summary>
    /// Текстовый (точнее любой файл) логгер
    /// </summary>
	public class TextLog: AbstractLog
	{
		/// <summary>
		/// COnstructor
		/// </summary>
		public TextLog()
		{
			// Объект синхронизации
			m_Sync = new Mutex();
		}

		/// <summary>
		/// Метод добавляет запись в файл
		/// </summary>
		private void _addEventTxt(EventImportance Importance, Exception Error)
		{
			// Открываем поток
			using (FileStream XLog = new FileStream(m_FileName, FileMode.Append, FileAccess.Write, FileShare.Read))
			using (StreamWriter SLog = new StreamWriter(XLog))
			{
				// Формируем строку
				SLog.WriteLine("{0} - {1} - {2}", DateTime.Now, Importance, Error);
				// StackTrace is null for an exception never thrown, as with plain messages from
				// AddEvent; an empty line is written then.
				SLog.WriteLine(Error.StackTrace);
				SLog.WriteLine("---");
			}
		}

		private void _addEventRaw(EventImportance importance, Exception ex)
		{
			// Открываем поток
			using (FileStream XLog = new FileStream(m_FileName, FileMode.Append, FileAccess.Write, FileShare.Read))
			using (StreamWriter SLog = new StreamWriter(XLog))
				// Формируем строку
				SLog.WriteLine(ex.Message);
		}

		/// <summary>
		/// Формат файла
		/// </summary>
		public enum FileFormat
		{
			/// <summary>
			/// Only TXT and RAW write anything; CSV, XML and HTML are accepted but their events are
			/// dropped.
			/// </summary>
			CSV,
			XML,
			HTML,
			TXT,
			BIN,
			RAW
		}


		#region AbstractLog members

		public override void Close()
		{
			
		}

		public override void Dispose()
		{
			// Освобождаем мьютекс
			m_Sync.Close();
		}

		protected override void _open()
		{
			// Если в параметрах есть имя каталога
			if (m_Parameters.ContainsKey("logdirectory"))
				m_LogDirectory = (String)m_Parameters["logdirectory"];
			else
			{
				// Формируем
				m_LogDirectory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
				// The root folder is created first, then the per-application subfolder below it.
				m_LogDirectory = Path.Combine(m_LogDirectory, "SyviTor");
				// Если каталога корневого нет - создаем
				if (!Directory.Exists(m_LogDirectory))
					Directory.CreateDirectory(m_LogDirectory);


				// ApplicationName must already be set; Open assigns it before calling _open, so
				// this order must stay.
				m_LogDirectory = Path.Combine(m_LogDirectory, ApplicationName);
			}


			// Если задан формат записи - устанавливаем
			if(m_Parameters.ContainsKey("fileformat"))
				m_FileFormat = (FileFormat) Enum.Parse(typeof(FileFormat), (String) m_Parameters["fileformat"], true);
			// иначе - текстовый
			else
				m_FileFormat = FileFormat.TXT;

			// Covers both a supplied "logdirectory" and the per-application folder.
			if (!Directory.Exists(m_LogDirectory))
				Directory.CreateDirectory(m_LogDirectory);

			// Дата логгирования
			m_LastDate = DateTime.Now;

			// Создаем имя файла
			m_FileName = String.Format("{0}\\{1}.{2}", m_LogDirectory, DateTime.Now.ToString("yyyy-MM-dd"), m_FileFormat);
		}

		protected override void _addEvent(EventImportance importance, Exception ex)
		{
			// Ждем потока
			m_Sync.WaitOne();
			try
			{
				// Если новый день - изменяем имя файла
				if (m_LastDate.Date != DateTime.Now.Date)
					m_FileName = String.Format("{0}\\{1}.{2}", m_LogDirectory, DateTime.Now.ToString("yyyy-MM-dd"), m_FileFormat);


				// Выходной формат
				switch (m_FileFormat)
				{
					// Текст
					case FileFormat.TXT:
						// Метод записи
						_addEventTxt(importance, ex);
						break;

					case FileFormat.RAW:
						// Метод записи
						_addEventRaw(importance, ex);
						break;

					// Запись в CSV
					case FileFormat.CSV:
						break;

					// Запись в XML
					case FileFormat.XML:
						break;

					// HTML
					case FileFormat.HTML:
						break;
				}
			}
			finally
			{
				// Отпускаем мьютекс
				m_Sync.ReleaseMutex();
			}
		}



		#endregion

		#region Members
		/// <summary>
		/// Каталог, в который ведется запись
		/// </summary>
		protected String m_LogDirectory;

		/// <summary>
		/// Имя файла
		/// </summary>
		protected String m_FileName;
		
		/// <summary>
		/// Формат файла
		/// </summary>
		protected FileFormat m_FileFormat;

		/// <summary>
		/// Дата последней записи
		/// </summary>
		protected DateTime m_LastDate;

		/// <summary>
		/// Мьютекс синхронизации
		/// </summary>
		protected Mutex m_Sync;
		#endregion
	}
}
