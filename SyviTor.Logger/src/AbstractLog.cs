using System;
using System.Collections.Generic;
using System.Reflection;

namespace SyviTor.Logger
{
	/// <summary>
	/// Абстрактный класс регистратора операций в программе
	/// </summary>
	public abstract class AbstractLog : IDisposable
	{
		/// <summary>
		/// Регистратор в единственном экземпляре подключается прочими классами и приложением для централизованного веления логов в одном файле
		/// </summary>
		public static AbstractLog SingleLog
		{
			// Shared instance for the whole program; nothing here assigns it, so it stays null
			// until the application sets it, and callers must check before use.
			get; set;
		}

		/// <summary>
		/// Дополнительные параметры, переданные при делегации регистратора
		/// </summary>
		protected Dictionary<String, Object> m_Parameters;

		/// <summary>
		/// Делегация - устанавливает параметры регистратора
		/// </summary>
		/// <param name="Parameters">Параметры регистратора</param>
		public void Open(Dictionary<String, Object> Parameters)
		{
			// Сохраняем параметры
			m_Parameters = Parameters;
			// Устанавливает уровень логгирования
			if (Parameters.ContainsKey("loglevel"))
				LogLevel = (EventImportance)Parameters["loglevel"];
			else
				LogLevel = EventImportance.Warning;

			// Устанавливаем имя приложения
			if (Parameters.ContainsKey("appname"))
				ApplicationName = (String)Parameters["appname"];
			else
				ApplicationName = Assembly.GetCallingAssembly().GetName().Name;
			// Вызываем персональный делегат
			this._open();
		}



		/// <summary>
		/// Метод, закрывающий регистратор
		/// </summary>
		public abstract void Close();

		/// <summary>
		/// Внутренный метод для отрытия регистратора
		/// </summary>
		protected abstract void _open();


		/// <summary>
		/// Уровень важности сообщения
		/// </summary>
		public enum EventImportance { Debug, Information, Warning, Error, Fatal };

		/// <summary>
		/// Минимальный уровень регистрируемых событий
		/// </summary>
		public EventImportance LogLevel { get; set; }

		/// <summary>
		/// Имя приложения
		/// </summary>
		public String ApplicationName { get; set; }

		/// <summary>
		/// Добавляет событие
		/// </summary>
		/// <param name="Importance">Уровень важности</param>
		/// <param name="Message">Сообщение</param>
		public void AddEvent(EventImportance Importance, String Message)
		{
			// Оборачиваем сообщение в исключение
			this.AddEvent(Importance, new ApplicationException(Message));
		}


		/// <summary>
		/// Добавляет событие
		/// </summary>
		/// <param name="Importance">Уровень важности</param>
		/// <param name="Error">Исключение</param>
		public void AddEvent(EventImportance Importance, Exception Error)
		{
			// Если уровень ниже - игнорируем
			if (Importance < LogLevel)
				return;

			// Any exception thrown by a concrete logger is swallowed, so logging can never break
			// the caller; a failed write is silently lost.
			try
			{
				// Ошибки самого регистратора игнорируем
				this._addEvent(Importance, Error);
			}
			catch { }
		}

		/// <summary>
		/// Внутренний метод добавления события
		/// </summary>
		/// <param name="importance">Уровень важности</param>
		/// <param name="ex">Исключение</param>
		protected abstract void _addEvent(EventImportance importance, Exception ex);


		/// <summary>
		/// Освобождает ресурсы
		/// </summary>
		public abstract void Dispose();
	}
}
