// A stand-in for the client library of the time-series database server, which cannot be had:
// only the members that the programs call. It sends each batch of statements to the server
// stand-in (stubs/CqlServer) over TCP and reads back progress and the result tables.
using System;
using System.Data;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace CQLClient
{
	public interface CommandProgressHandler
	{
		void OnProgress(int _progress);
	}

	public class Server
	{
		public readonly string Host;
		public readonly int Port;

		public Server(string host, int port, string user, string password)
		{
			Host = host;
			Port = port;
		}
	}

	public class Command
	{
		Server server;
		StringBuilder script = new StringBuilder();
		CommandProgressHandler handler;

		public DataSet Results = new DataSet();
		public DataSet Errors = new DataSet();

		public Command(Server _server)
		{
			server = _server;
		}

		public void AddStatement(string _statement)
		{
			script.Append(_statement).Append('\n');
		}

		public void SetProgressHandler(CommandProgressHandler _handler)
		{
			handler = _handler;
		}

		/// <summary>
		/// Sends the statements added since the last Run and clears them. Returns false, with the
		/// failing statement and its message in Errors, when the server rejects one or cannot be
		/// reached.
		/// </summary>
		public bool Run()
		{
			string text = script.ToString();
			script.Length = 0;
			Results = new DataSet();
			Errors = new DataSet();
			try
			{
				using (TcpClient client = new TcpClient(server.Host, server.Port))
				using (NetworkStream stream = client.GetStream())
				{
					BinaryWriter w = new BinaryWriter(stream, Encoding.UTF8);
					BinaryReader r = new BinaryReader(stream, Encoding.UTF8);
					w.Write(text);
					w.Flush();
					while (r.ReadChar() == 'P')
					{
						int progress = r.ReadInt32();
						if (handler != null)
							handler.OnProgress(progress);
					}
					bool ok = r.ReadBoolean();
					Results.ReadXml(new StringReader(r.ReadString()), XmlReadMode.ReadSchema);
					Errors.ReadXml(new StringReader(r.ReadString()), XmlReadMode.ReadSchema);
					return ok;
				}
			}
			catch (Exception e)
			{
				if (e is IOException || e is SocketException)
				{
					DataTable t = Errors.Tables.Add("Errors");
					t.Columns.Add("statement");
					t.Columns.Add("message");
					t.Rows.Add(text.Trim(), e.Message);
					return false;
				}
				throw;
			}
		}
	}
}
