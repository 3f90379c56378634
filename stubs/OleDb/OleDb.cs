// A stand-in for System.Data.OleDb, which Mono does not implement: only the members that
// cqlimport calls. It hands on to Npgsql, so the source is a PostgreSQL database; the OLE DB
// connect string less its Provider key is Npgsql's connect string.
using System;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace System.Data.OleDb
{
	public class OleDbConnection
	{
		NpgsqlConnection connection;

		public OleDbConnection(string _connectionString)
		{
			DbConnectionStringBuilder b = new DbConnectionStringBuilder();
			b.ConnectionString = _connectionString;
			b.Remove("Provider");
			connection = new NpgsqlConnection(b.ConnectionString);
		}

		public void Open() { connection.Open(); }

		public void Close() { connection.Close(); }

		public OleDbCommand CreateCommand() { return new OleDbCommand(connection.CreateCommand()); }
	}

	public class OleDbCommand
	{
		NpgsqlCommand command;

		internal OleDbCommand(NpgsqlCommand _command) { command = _command; }

		public string CommandText
		{
			get { return command.CommandText; }
			set { command.CommandText = value; }
		}

		public CommandType CommandType
		{
			get { return command.CommandType; }
			set { command.CommandType = value; }
		}

		public OleDbDataReader ExecuteReader() { return new OleDbDataReader(command.ExecuteReader()); }
	}

	public class OleDbDataReader
	{
		DbDataReader reader;

		internal OleDbDataReader(DbDataReader _reader) { reader = _reader; }

		public int FieldCount { get { return reader.FieldCount; } }
		public bool Read() { return reader.Read(); }
		public Type GetFieldType(int i) { return reader.GetFieldType(i); }
		public bool IsDBNull(int i) { return reader.IsDBNull(i); }
		public string GetString(int i) { return reader.GetString(i); }
		public DateTime GetDateTime(int i) { return reader.GetDateTime(i); }
		public double GetDouble(int i) { return reader.GetDouble(i); }
		public decimal GetDecimal(int i) { return reader.GetDecimal(i); }
		public object GetValue(int i) { return reader.GetValue(i); }
		public string GetName(int i) { return reader.GetName(i); }
	}
}
