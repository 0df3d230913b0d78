/*
 * Timed job that keeps the KonturDreamExchange service up to date. Each run compares the number in
 * version.txt on the update server with the Version value in the registry. When the server number
 * is higher, it downloads update.zip to a temporary file, stops the service, unpacks the archive
 * into the Exchange folder beside the application folder, and starts the service again. The new
 * version is recorded only after all of these steps succeed, so a failed run is retried on a later
 * tick. Exceptions from a run go to handleException.
 */
using System;
using System.IO;
using System.Net;
using System.ServiceProcess;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;

using SyviTor.Logger;
using SyviTor.Controllers;
using SyviTor.Errors;
using SyviTor.Errors.Exceptions;

namespace RenneZo
{
	class UpdateController : TimerController
	{
		const string URL = @"http://updates.example/update/KonturDream/";
		
        const string SERVICE_NAME = "KonturDreamExchange";
        
        /// <summary>
        /// Ten seconds, used both as the HTTP request timeout and as the wait for the service to
        /// stop or start.
        /// </summary>
        const int TIMEOUT = 10000;
		
		public UpdateController():
			base(60000, 3600000)
		{}
		
		protected override void doWork(object state)
		{
			int newVersion = getNewVersionCode();
			int currentVersion = getCurrentVersionCode();
			
			// A number that is equal or lower means no update, so an older version on the server
			// is never installed.
			if (newVersion <= currentVersion)
				return;

            AbstractLog.SingleLog.AddEvent(AbstractLog.EventImportance.Information, string.Format("Начат процесс обновления. Текущая версия: {0}. Новая версия: {1}.", currentVersion, newVersion));
			
			// GetTempFileName creates an empty file on disk. Each failure path below deletes it: a
			// failed download, a failed stop, or the finally block after unpacking.
			string fileName = Path.GetTempFileName();
			try
			{
				GET_file(URL + "update.zip", fileName);
			}
			catch
			{
				File.Delete(fileName);
				throw;
			}

            AbstractLog.SingleLog.AddEvent(AbstractLog.EventImportance.Information, string.Format("Файл обновления загружен: {0}.", fileName));
			
			using (ServiceController sc = new ServiceController(SERVICE_NAME))
			{
	            try
	            {
					// A service that is already stopped is left as it is. If WaitForStatus does
					// not reach Stopped within TIMEOUT, it throws, and that error is wrapped
					// below.
					if (sc.Status != ServiceControllerStatus.Stopped)
	    			{
	    	            sc.Stop();
	    	            sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMilliseconds(TIMEOUT));
	                }
	            }
	            catch (Exception eStop)
	            {
	                File.Delete(fileName);
	                throw new InternalException(SyviTor.Errors.EventImportance.Error, @"Не удалось остановить сервис", eStop);
	            }

	            try
	            {
					string path = Path.Combine(Program.AppPath, @"..\Exchange");
					try
					{
		            	unzip(fileName, path);
					}
					finally
					{
						File.Delete(fileName);
					}

	            	AbstractLog.SingleLog.AddEvent(AbstractLog.EventImportance.Information, string.Format("Выполнена распаковка в каталог {0}.", path));
	            }
	            finally
	            {
	            	try
	            	{
			            // Because this check runs in a finally block, the service is started even
			            // when unpacking failed. It is also started if it was stopped before the
			            // update began.
			            if (sc.Status != ServiceControllerStatus.Running)
	    		        {
			                sc.Start();
			                sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromMilliseconds(TIMEOUT));
	    		        }
	        	    }
	        	    catch (Exception eStart)
	        	    {
	        	        throw new InternalException(SyviTor.Errors.EventImportance.Error, "Не удалось запустить сервис", eStart);
	        	    }
	            }
			}
			
			// Stored as an integer. It is reached only if the stop, unpack and restart all
			// succeeded, so any exception leaves the old number and the update is attempted again
			// on the next run.
			Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\TelnoVik\Lanlavik", "Version", newVersion);
            AbstractLog.SingleLog.AddEvent(AbstractLog.EventImportance.Information, string.Format("Обновление до версии {0} успешно выполнено.", newVersion));
		}

		
		static int getCurrentVersionCode()
		{
			// Both a missing value and a missing key give 0, so any positive server version
			// triggers an update on a fresh machine.
			int version = Convert.ToInt32(Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\TelnoVik\Lanlavik", "Version", 0));
            AbstractLog.SingleLog.AddEvent(AbstractLog.EventImportance.Debug, "Текущая версия: " + version);
            return version;
		}
		
		static int getNewVersionCode()
		{
		    string content = GET(URL + "version.txt");
			// Convert.ToInt32 accepts leading and trailing whitespace, so "42\n" parses as 42. A
			// non-numeric body throws FormatException and aborts the run before anything is
			// downloaded.
			int version = Convert.ToInt32(content);
            AbstractLog.SingleLog.AddEvent(AbstractLog.EventImportance.Debug, "Новая версия: " + version);
            return version;
		}

		static void unzip(string zipFile, string directory)
		{
            // The trailing separator stops a sibling folder that shares the same prefix from
            // passing the check. For example, a path in Exchange2 does not start with the root
            // "...\Exchange\".
            string root = Path.GetFullPath(directory) + Path.DirectorySeparatorChar;
            using (ZipInputStream zip = new ZipInputStream(File.OpenRead(zipFile)))
            {
                ZipEntry entry;
                while ((entry = zip.GetNextEntry()) != null)
	            {
	                // Файлы архива пишутся только внутрь каталога распаковки
	                if (!Path.GetFullPath(Path.Combine(directory, entry.Name)).StartsWith(root, StringComparison.Ordinal))
	                    throw new InvalidDataException("Недопустимый путь в архиве: " + entry.Name);

	                string entryDirectory = Path.Combine(directory, Path.GetDirectoryName(entry.Name));
	                string entryFileName = Path.GetFileName(entry.Name);

	                if (entryDirectory.Length > 0)
	                    Directory.CreateDirectory(entryDirectory);

	                // Directory entries such as "sub/" have an empty file name, so only their
	                // folder is created. Existing files are overwritten by File.Create.
	                if (entryFileName != string.Empty)
	                {
	                    using (FileStream output = File.Create(Path.Combine(entryDirectory, entryFileName)))
	                    {
	                        byte[] buffer = new byte[2048];
	                        int n;
	                        while ((n = zip.Read(buffer, 0, buffer.Length)) > 0)
	                            output.Write(buffer, 0, n);
	                    }
	                }
	            }
	        }
		}

		protected override void handleException(Exception e)
		{
			ErrorHandler.Current.HandleException(new InternalException(SyviTor.Errors.EventImportance.Error, @"Ошибка запуска по расписанию", e), true);
		}
		
		static string GET(string url)
		{
		    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
		    request.Timeout = TIMEOUT;
		    request.Method = "GET";
		    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
		    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
		    {
		        return reader.ReadToEnd();
		    }
		}

		/// <summary>
		/// 16 KiB buffer for streaming the download to disk.
		/// </summary>
		private const int kBytesToRead = 16*1024;

		static void GET_file(string url, string fileName)
		{
		    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
		    request.Timeout = TIMEOUT;
		    request.Method = "GET";
		    HttpWebResponse response = (HttpWebResponse)request.GetResponse();
			
			using (var stream = response.GetResponseStream())
			using (var output = File.OpenWrite(fileName))
			{
				byte[] buffer = new byte[kBytesToRead];
				int n;
				do
				{
					// The loop ends on the first read that returns 0. That final Write of zero
					// bytes changes nothing in the file.
					n = stream.Read(buffer, 0, buffer.Length);
            		output.Write(buffer, 0, n);
				}
				while (n > 0);
			}
		}
	}
}
