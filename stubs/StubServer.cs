// Stand-in servers for this machine, on 127.0.0.1, plain HTTP/1.x:
//   update <folder> <port>  the update server: GET answers with the file of <folder> named by the
//                           URL path's last part (proxy-form request lines too, as sent through http_proxy);
//   log <folder> <port>     the remote log server: each POST body is kept as <folder>/<arrival number>_<path>.xml.
// Usage: mono SyviTor.Stubs.exe update|log <folder> <port>
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SyviTor.Stubs
{
	public class StubServer
	{
		readonly TcpListener m_Listener;
		readonly string m_Folder;
		readonly bool m_KeepPosts;
		int m_Count;

		public StubServer(string mode, string folder, int port)
		{
			m_KeepPosts = mode == "log";
			m_Folder = folder;
			Directory.CreateDirectory(folder);
			m_Listener = new TcpListener(IPAddress.Loopback, port);
		}

		public int Port { get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; } }

		public void Start()
		{
			m_Listener.Start();
			new Thread(_accept) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			m_Listener.Stop();
		}

		static void Main(string[] args)
		{
			StubServer server = new StubServer(args[0], args[1], int.Parse(args[2]));
			server.Start();
			Console.WriteLine("{0} server on 127.0.0.1:{1}, folder {2}", args[0], server.Port, Path.GetFullPath(args[1]));
			Thread.Sleep(Timeout.Infinite);
		}

		void _accept()
		{
			while (true)
			{
				TcpClient client;
				try { client = m_Listener.AcceptTcpClient(); }
				catch (Exception) { return; }
				ThreadPool.QueueUserWorkItem(delegate { _handle(client); });
			}
		}

		void _handle(TcpClient client)
		{
			using (client)
			using (NetworkStream stream = client.GetStream())
			{
				string[] request = _readLine(stream).Split(' ');
				int length = 0;
				bool expectContinue = false;
				for (string header = _readLine(stream); header.Length > 0; header = _readLine(stream))
				{
					if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
						length = int.Parse(header.Substring(15).Trim());
					if (header.StartsWith("Expect:", StringComparison.OrdinalIgnoreCase))
						expectContinue = true;
				}
				string path = request[1].StartsWith("http://") ? new Uri(request[1]).AbsolutePath : request[1].Split('?')[0];
				Console.WriteLine("{0} {1}", request[0], path);

				if (m_KeepPosts && request[0] == "POST")
				{
					if (expectContinue)
						_write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
					byte[] body = new byte[length];
					for (int read = 0; read < length; )
					{
						int n = stream.Read(body, read, length - read);
						if (n == 0) break;
						read += n;
					}
					string name = string.Format("{0:D4}{1}.xml", Interlocked.Increment(ref m_Count), path.Replace('/', '_'));
					File.WriteAllBytes(Path.Combine(m_Folder, name), body);
					_respond(stream, "200 OK", new byte[0]);
					return;
				}

				string file = Path.Combine(m_Folder, Path.GetFileName(path));
				if (!m_KeepPosts && request[0] == "GET" && File.Exists(file))
					_respond(stream, "200 OK", File.ReadAllBytes(file));
				else
					_respond(stream, "404 Not Found", new byte[0]);
			}
		}

		static string _readLine(Stream stream)
		{
			StringBuilder line = new StringBuilder();
			for (int b = stream.ReadByte(); b != -1 && b != '\n'; b = stream.ReadByte())
				if (b != '\r')
					line.Append((char)b);
			return line.ToString();
		}

		static void _respond(Stream stream, string status, byte[] body)
		{
			_write(stream, string.Format("HTTP/1.1 {0}\r\nContent-Length: {1}\r\nConnection: close\r\n\r\n", status, body.Length));
			stream.Write(body, 0, body.Length);
		}

		static void _write(Stream stream, string text)
		{
			byte[] bytes = Encoding.ASCII.GetBytes(text);
			stream.Write(bytes, 0, bytes.Length);
		}
	}
}
