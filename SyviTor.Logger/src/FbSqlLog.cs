using System;
using System.Threading;
using System.Text.RegularExpressions;

using FirebirdSql.Data;
using FirebirdSql.Data.FirebirdClient;

namespace SyviTor.Logger
{
	/// <summary>
	/// Пишет логи в БД Firebird в таблицу LOG 
	/// </summary>
	public class FbSqlLog:AbstractLog
	{

		public FbSqlLog()
		{
			// Объект синхронизации
			_mSync = new Mutex();
		}

		public override void Close()
		{
			// A connection passed in through "logconnection" is the caller's and stays open.
			if (!m_Parameters.ContainsKey("logconnection"))
				_mConnection.Close();
		}

		public override void Dispose()
		{
			// Закрываем, если открыт
			try
			{
				Close();
			}
			catch { }
			// Освобождаем мьютекс
			_mSync.Close();
		}



		protected override void _open()
		{
			// Если подключения нет, вызываем исключение
			if (!m_Parameters.ContainsKey("logconnection") && !m_Parameters.ContainsKey("connectionstring"))
				throw new ArgumentException("Не задано подключение", "Parameters[\"connection\"]");

			// Если таблица задана
			if (m_Parameters.ContainsKey("logtable"))
				_mTable = m_Parameters["logtable"].ToString();
			else// если таблицы нет - стандартная LOG
				_mTable = "LOG";

			// Имя таблицы подставляется в запрос, поэтому проверяем его
			if (!Regex.IsMatch(_mTable, "^(\"[^\"]+\"|[A-Za-z][A-Za-z0-9_$]*)$"))
				throw new ArgumentException("Недопустимое имя таблицы", "Parameters[\"logtable\"]");

			// Если в параметрах есть уровень отладки, то регистрируем
			if (m_Parameters.ContainsKey("loglevel"))
				_mLogLevel = (EventImportance)m_Parameters["loglevel"];
			else// Иначе по умолчанию - Warning
				_mLogLevel = EventImportance.Warning;

			// Если есть подключение - регистрируем
			if (m_Parameters.ContainsKey("logconnection"))
				_mConnection = (FbConnection)m_Parameters["logconnection"];
			else // иначе подключаемся по строке
				_mConnection = new FbConnection(m_Parameters["connectionstring"].ToString());

			// Открываем
			try
			{
				// A connection passed in may already be open; a failure to open here is ignored
				// and retried on each event.
				if (_mConnection.State != System.Data.ConnectionState.Open)
					_mConnection.Open();
			}
			catch { }
		}

		protected override void _addEvent(EventImportance importance, Exception ex)
		{
		 	// Синхронизация входа
			try
			{
				// WaitOne sits inside the try, so if it throws, the finally calls ReleaseMutex on
				// a mutex this thread does not own, which throws again.
				_mSync.WaitOne();
				// Переоткрываем подключение, если закрыто
				if (_mConnection.State != System.Data.ConnectionState.Open)
					_mConnection.Open();


				// Запрос добавления
				using (var cmd = _mConnection.CreateCommand())
				{
					cmd.CommandType = System.Data.CommandType.Text;
					// ID is passed as null, so the table must fill it itself, for example with a
					// trigger; TIMESTAMP and MESSAGE are quoted as reserved words.
					cmd.CommandText = String.Format(
						"INSERT INTO {0} (ID, \"TIMESTAMP\", IMPORTANCE, THREAD, \"MESSAGE\", TRACE) values (null, @timestamp, @importance, @thread, @message, @trace)",
						_mTable);

					cmd.Parameters.AddWithValue("@timestamp", DateTime.Now);
					cmd.Parameters.AddWithValue("@importance", importance.ToString());
					// Thread.Name is null for unnamed threads, so THREAD must allow NULL.
					cmd.Parameters.AddWithValue("@thread", Thread.CurrentThread.Name);
					cmd.Parameters.AddWithValue("@message", ex.Message);
					cmd.Parameters.AddWithValue("@trace", ex.StackTrace);

					// Выполняем запрос
					cmd.ExecuteNonQuery();
				}

			}
			catch (Exception) { }
			finally
			{
				// Отпускаем мьютекс
				_mSync.ReleaseMutex();
			}
		}

		/// <summary>
		/// Таблица логгирования
		/// </summary>
		private String _mTable;

		/// <summary>
		/// Подключение к БД
		/// </summary>
		private FbConnection _mConnection;

		/// <summary>
		/// Уровень отладки, который будет регистрироваться
		/// </summary>
		private EventImportance _mLogLevel;

		/// <summary>
		/// Мьютекс - синхронизация
		/// </summary>
		Mutex _mSync;
	}
}
