using System;
using System.Text;
using System.IO;
using System.Threading;
using System.Reflection;

namespace SyviTor.Logger
{
	/// <summary>
	/// Логгер в HTML-файл
	/// </summary>
	public class Logger:AbstractLog
	{
		/// <summary>
		/// Выводит логи в поток
		/// </summary>
		public Logger()
			: this(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "logs"), EventImportance.Warning)
		{ }

		/// <summary>
		/// Выводит логи в поток
		/// </summary>
		/// <param name="LogPath">Путь</param>
		/// <param name="Level">Уровень логирования</param>
		public Logger(String LogPath, EventImportance Level)
			: this(LogPath, Level, Encoding.Default)
		{ }

		/// <summary>
		/// Выводит логи в поток
		/// </summary>
		/// <param name="LogPath">Путь</param>
		/// <param name="Level">Уровень логирования</param>
		/// <param name="Codepage">Как писать: ANSI или UTF</param>
		public Logger(String LogPath, EventImportance Level, Encoding Codepage)
		{
			// Сохраняем пути
			logPath = LogPath;

			// Сохраняем уровень отладки
			LogLevel = Level;

			// Если каталога логов нет
			if (!Directory.Exists(LogPath))
				// Создаем каталог логов
				Directory.CreateDirectory(LogPath);

			// Файл лога: короткая дата культуры, косая черта в имени файла заменяется
			string file = String.Format("{0}\\{1}.html", LogPath, DateTime.Now.Date.ToString("d").Replace('/', '-'));
			// Открываем
			_mainStream = new FileStream(file, FileMode.Append, FileAccess.Write, FileShare.Read);

			// Открываем поток
			log = new StreamWriter(_mainStream, Codepage);
			// AutoFlush makes each WriteLine reach the file immediately, so entries survive a
			// crash; the explicit Flush in _addEvent then has nothing left to write.
			log.AutoFlush = true;

			// Объект синхронизации
			_sync = new Mutex();
		}

		/// <summary>
		/// Set by the constructor and overwritten by _open from "logpath", but the file is already
		/// opened in the constructor, so a later "logpath" does not move the output.
		/// </summary>
		private String logPath;
		/// <summary>
		/// Set only by _open; the writer is created in the constructor with its own Codepage, so
		/// this value does not change the encoding of the open file.
		/// </summary>
		private Encoding logCodepage;
		private StreamWriter log;
		private Mutex _sync;
		private FileStream _mainStream;

		/// <summary>
		/// Закрывает логгер
		/// </summary>
		public override void Close()
		{
			// Закрываем
			log.Close();
			// Closing the writer already closes the underlying stream; closing it again here is
			// harmless.
			_mainStream.Close();
		}

		/// <summary>
		/// Освобождает ресурсы логгера
		/// </summary>
		public override void Dispose()
		{
			// Закрываем, если открыт
			try
			{
				// Close throws if called twice or on a half-built logger; the catch lets Dispose
				// be called any number of times.
				Close();
			}
			catch { }
			// Освобождаем мьютекс
			_sync.Close();
		}




		/// <summary>
		/// Устанавливаем
		/// </summary>
		protected override void _open()
		{
			// Если в параметрах есть кодировка и путь - используем
			if (m_Parameters.ContainsKey("logpath"))
				logPath = m_Parameters["logpath"].ToString();

			// Если в параметрах задана кодировка
			if (m_Parameters.ContainsKey("logcodepage"))
				logCodepage = Encoding.GetEncoding(Convert.ToInt32(m_Parameters["logcodepage"]));
		}

		/// <summary>
		/// Пишем в логи
		/// </summary>
		/// <param name="importance">Уровень</param>
		/// <param name="ex">Запись</param>
		protected override void _addEvent(EventImportance importance, Exception ex)
		{
			// Формируем запись
			string message = String.Format("<p><b>{0}</b> ; <b><i>{1}</i></b> ; <DL><DT>[{4}] {2}</DT><DD>{3}</DD></DL></p><hr>",
				DateTime.Now.ToString(), importance.ToString(), ex.Message, ex.StackTrace, Thread.CurrentThread.Name);

			// An unnamed local Mutex serialises writers inside this process only; another
			// process appending the same daily file is not excluded.
			_sync.WaitOne();
			try
			{
				// Пишем
				log.WriteLine(message);
				log.Flush();
			}
			catch { }
			finally
			{
				// Отпускаем мьютекс и при ошибке записи
				_sync.ReleaseMutex();
			}
		}
	}
}
