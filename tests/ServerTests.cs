using System;
using System.Data;
using Xunit;

public class ServerTests
{
	[Fact]
	public void SetReplacesOnlyThePartOfEarlierIntervalsThatItCovers()
	{
		string db = Cql.NewName("rules");
		Cql.Run("create database " + db + "; TZ=GMT; create profile p; test profile p;"
			+ "put 1,2,3 into p at 1/01/2003 every 1 days;"
			+ "set p[ 1/1/2003 12:0 to 1/2/2003 6:00 ] = 9;"
			+ "set p[ 1/3/2003 to 1/3/2003 + 12 hours] = 5;");
		Assert.Equal("1/1 0-1/1 12=1 1/1 12-1/2 6=9 1/2 6-1/3 0=2 1/3 0-1/3 12=5 1/3 12-1/4 0=3", Cql.Intervals(db, "p"));
	}

	[Fact]
	public void SelectsAreNumberedByKindAndAttributesKeepTheirText()
	{
		string db = Cql.NewName("rules");
		Cql.Run("create database " + db + "; create profile b; create profile a; set a.unit = \"MW;h\"; set a.born = (1/5/2003);");
		DataSet r = Cql.Run("open database " + db + "; select profile a; select attribute a.unit; select attribute b.unit;"
			+ "select profile summaries name where all; select attribute a.born;").Results;
		string names = "";
		foreach (DataTable t in r.Tables)
			names += t.TableName + " ";
		Assert.Equal("Profile0 Attribute0 Attribute1 Profiles0 Attribute2 ", names);
		Assert.Equal("MW;h", r.Tables[1].Rows[0]["value"]);
		Assert.Equal("", r.Tables[2].Rows[0]["value"]);
		Assert.Equal("a,b", string.Join(",", Array.ConvertAll(r.Tables[3].Select(), x => x[0])));
		Assert.StartsWith("01/05/2003", (string)r.Tables[4].Rows[0]["value"]);
	}

	[Theory]
	[InlineData("create database DB; create database DB;", "database DB exists")]
	[InlineData("open database nosuchdb;", "unknown database nosuchdb")]
	[InlineData("create profile p;", "no database is open")]
	[InlineData("create database DB; create profile p; create profile p;", "profile p exists")]
	[InlineData("create database DB; select profile q;", "unknown profile q")]
	[InlineData("create database DB; TZ=Atlantic;", "unknown time zone Atlantic")]
	[InlineData("create database DB; create profile p; set p.x = oops;", "cannot read value oops")]
	[InlineData("create database DB; drop everything;", "cannot read statement")]
	public void AFailingStatementStopsTheBatchAndIsReported(string _script, string _message)
	{
		string db = Cql.NewName("err");
		CQLClient.Command c = Cql.Run(_script.Replace("DB", db) + "create profile after;", false);
		Assert.Equal(_message.Replace("DB", db), c.Errors.Tables[0].Rows[0]["message"]);
		if (_script.StartsWith("create database"))
			Assert.Empty(Cql.Select(db, "select profile summaries name where all;").Select("name = 'after'"));
	}

	[Fact]
	public void AnUnreachableServerFailsWithAnErrorTable()
	{
		CQLClient.Command c = new CQLClient.Command(new CQLClient.Server("127.0.0.1", 1, "u", "p"));
		c.AddStatement("open database x;");
		Assert.False(c.Run());
		Assert.Equal("open database x;", c.Errors.Tables[0].Rows[0]["statement"]);
	}
}
