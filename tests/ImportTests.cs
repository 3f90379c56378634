using System;
using System.Data;
using System.IO;
using System.Reflection;
using Npgsql;
using Xunit;

/// <summary>
/// cqlimport as its Main runs it, reading from the PostgreSQL database that .ci/run makes.
/// </summary>
public class ImportTests
{
	/// <summary>
	/// Dropping the first 20 characters, "Provider=PostgreSQL;", leaves the connect string Npgsql
	/// takes directly.
	/// </summary>
	const string Source = "Provider=PostgreSQL;Host=localhost;Database=cqltest;Username=cql;Password=cql";

	static void Sql(string _sql, params object[] _values)
	{
		using (NpgsqlConnection c = new NpgsqlConnection(Source.Substring(20)))
		{
			c.Open();
			NpgsqlCommand cmd = new NpgsqlCommand(_sql, c);
			for (int i = 0; i < _values.Length; i++)
				cmd.Parameters.AddWithValue("p" + i, _values[i]);
			cmd.ExecuteNonQuery();
		}
	}

	static string Import(string _db, params string[] _args)
	{
		StringWriter output = new StringWriter();
		TextWriter old = Console.Out;
		Console.SetOut(output);
		try
		{
			// DEST becomes cqlimport's destination form for the test server and database, and
			// SOURCE becomes the full connect string with its Provider key.
			string[] args = Array.ConvertAll(_args, a => a.Replace("DEST", "server:127.0.0.1;port:" + Cql.Port + ";database:" + _db).Replace("SOURCE", Source));
			Cql.InCommaLocale(() => Assembly.Load("cqlimport").GetType("cqlimport.ImportApplication")
				.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { args }));
		}
		finally
		{
			// Restored in finally so that a Main that throws does not leave later tests writing
			// into this writer.
			Console.SetOut(old);
		}
		return output.ToString();
	}

	static string NewDatabase()
	{
		string db = Cql.NewName("imp");
		Cql.Run("create database " + db + ";");
		return db;
	}

	[Fact]
	public void HourlyAndDailyRowsLandAsFixedIntervals()
	{
		Sql("drop table if exists fixed; create table fixed (name text, start timestamp, value float8, price numeric)");
		Sql("insert into fixed values ('a', @p0, 1.5, 7), ('a', @p1, 2.5, 8), ('b', @p0, 4, 9)", new DateTime(2003, 1, 5, 13, 0, 0), new DateTime(2003, 1, 5, 14, 0, 0));
		string db = NewDatabase();
		string output = Import(db, "-hourly", "-dest", "DEST", "-source", "SOURCE", "-query", "select name, start, value from fixed order by 2");
		Assert.Contains("100%", output);
		// Hourly rows at 13:00 and 14:00 become one-hour intervals, 13-14=1.5 and 14-15=2.5. b is
		// left out because the query asks for name a's rows only through ordering, and a is the
		// profile read.
		Assert.Equal("1/5 13-1/5 14=1.5 1/5 14-1/5 15=2.5", Cql.Intervals(db, "a"));
		Import(db, "-daily", "-dest", "DEST", "-source", "SOURCE", "-query", "select name, start, price from fixed where name = 'b'");
		// A daily row starting 1/5 13:00 is expected to run a full day from its own hour to 1/6
		// 13:00, taking the numeric price 9.
		Assert.Equal("1/5 13-1/6 13=9", Cql.Intervals(db, "b"));
	}

	[Fact]
	public void VariableRowsLandAsTheirOwnIntervalsAndAStoredProcedureWorksLikeTheSelect()
	{
		// cascade is needed because the function made below returns the table's row type, and a
		// function left from an earlier run would block a plain drop.
		Sql("drop table if exists variable cascade; create table variable (name text, start timestamp, stop timestamp, value numeric)");
		Sql("insert into variable values ('v', @p0, @p1, 3.25)", new DateTime(2003, 1, 5, 13, 0, 0), new DateTime(2003, 1, 6, 2, 30, 0));
		Sql("create or replace function variable_rows() returns setof variable as 'select * from variable' language sql");
		string db = NewDatabase();
		// The query here is the function's name rather than a select, and it is expected to import
		// the same rows.
		Import(db, "-dest", "DEST", "-source", "SOURCE", "-query", "variable_rows", "-variable");
		DataTable t = Cql.Select(db, "select profile v;");
		Assert.Equal(new DateTime(2003, 1, 6, 2, 30, 0), t.Rows[0]["stop"]);
		// A variable row keeps its own stop of 2:30 on the next day and its amount of 3.25.
		Assert.Equal(3.25, t.Rows[0]["amount"]);
	}

	[Fact]
	public void AttributesAreNamedAfterTheirColumnsAndNullsAreSkipped()
	{
		Sql("drop table if exists attrs; create table attrs (profile text, unit text, born timestamp, size float8, price numeric, note text, rank int, ok boolean)");
		Sql("insert into attrs values ('x', 'M\"W', @p0, 0.1, 2.50, null, 3, true)", new DateTime(2003, 1, 5));
		string db = NewDatabase();
		Import(db, "-attributes", "-dest", "DEST", "-source", "SOURCE", "-query", "select * from attrs");
		DataSet r = Cql.Run("open database " + db + "; select attribute x.unit; select attribute x.born; select attribute x.size;"
			+ "select attribute x.price; select attribute x.note; select attribute x.rank; select attribute x.ok;").Results;
		Assert.Equal("MW|01/05/2003 00:00:00|0.1|2.5||3|True", string.Join("|", Array.ConvertAll(new[] { 0, 1, 2, 3, 4, 5, 6 }, i => r.Tables[i].Rows[0][0])));
	}

	[Theory]
	[InlineData("-hourly -dest DEST -source SOURCE")]
	[InlineData("-hourly -daily -dest DEST -source SOURCE -query q")]
	[InlineData("-dest DEST -source SOURCE -query q")]
	[InlineData("-variable -dest server:x;port:abc -source SOURCE -query q")]
	[InlineData("-variable -source SOURCE -query q -dest")]
	public void BadArgumentsPrintTheUsage(string _args)
	{
		// The cases are: no query, two interval kinds, no kind, a port that is not a number, and
		// -dest with no value. Each is expected to print the usage before any database is touched.
		Assert.StartsWith("cqlimport -attributes|-variable|-hourly|-daily", Import("unused", _args.Split(' ')));
	}

	[Fact]
	public void AStatementTheServerRejectsIsPrintedFromTheErrorTable()
	{
		Sql("drop table if exists fixed; create table fixed (name text, start timestamp, value float8)");
		string output = Import("nosuchdb", "-hourly", "-dest", "DEST", "-source", "SOURCE", "-query", "select * from fixed");
		Assert.Contains("open database nosuchdb\tunknown database nosuchdb", output);
	}
}
