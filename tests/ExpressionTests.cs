using System;
using System.Windows.Forms;
using cqlgraph;
using TelviTo.GraphData;
using Xunit;

public class ExpressionTests
{
	const string Data = "create profile p; set p.type = \"even\"; put 1,2,3,4 into p at 1/01/2003 every 12 hours;"
		+ "create profile q; set q.type = \"odd\"; put 10,20 into q at 1/01/2003 every 1 days;"
		+ "create profile r; set r.type = \"odd\"; put 30,50 into r at 1/01/2003 every 1 days;";

	[Fact]
	public void ACustomExpressionBuiltWithTheButtonsJoinsTheDataSourceBoxAndIsDrawn()
	{
		cqlgraphmain main = CqlGraphTests.Start(Data);
		Cql.OnDialog<CustomExpression>(d =>
		{
			((RadioButton)Cql.Get(d, "btnAvg2")).Checked = true;
			((Button)Cql.Get(d, "btnDaily")).PerformClick();
			((ListBox)Cql.Get(d, "profileList")).SelectedItem = "p";
			((Button)Cql.Get(d, "btnTimes")).PerformClick();
			((TextBox)Cql.Get(d, "expressionText")).AppendText("2");
			((Button)Cql.Get(d, "OK")).PerformClick();
		});
		Cql.Call(main, "AddCustomExpressionButton_Click", null, EventArgs.Empty);
		ComboBox combo = (ComboBox)Cql.Get(main, "DataSourceCombo");
		Assert.Equal("avg( 1 days p ) * 2", combo.SelectedItem);
		((Button)Cql.Get(main, "AddLineButton")).PerformClick();
		GraphIntervalList line = ((GraphDataSet)Cql.Get(Cql.Get(main, "lineGraph2"), "dataSet")).GetGraphIntervalListByName("avg( 1 days p ) * 2");
		Assert.Equal(3, line.GraphRange.Min);
		Assert.Equal(7, line.GraphRange.Max);

		CommodityServerDataGenerator generator = (CommodityServerDataGenerator)Cql.Get(main, "dataGenerator");
		Assert.Null(generator.GetData(new GraphDataSet(), "( 1 hours p )"));
		main.Close();
	}

	[Fact]
	public void OperatorsRollupsFiltersAndAttributeGroupsComputeFromTheData()
	{
		string db = Cql.NewName("expr");
		Cql.Run("create database " + db + ";" + Data);
		Assert.Equal("1/1 0-1/1 12=11 1/1 12-1/2 0=12 1/2 0-1/2 12=23 1/2 12-1/3 0=24", Cql.Intervals(db, "q + p"));
		Assert.Equal("1/1 0-1/1 12=-30 1/1 12-1/2 0=-40 1/2 0-1/2 12=-60 1/2 12-1/3 0=-70", Cql.Intervals(db, "-( 1 + p ) * ( 10 / 5 + 8 ) / 1 + q - ( q ) * 2 + 0 * 1"));
		Assert.Equal("1/1 0-1/2 0=3 1/2 0-1/3 0=7", Cql.Intervals(db, "sum( 1 days p )"));
		Assert.Equal("1/1 0-1/1 0=4", Cql.Intervals(db, "max( 12 months p )"));
		Assert.Equal("1/1 12-1/2 0=2", Cql.Intervals(db, "( ( p above 1 ) below 3 )"));
		Assert.Equal("1/1 0-1/2 0=20 1/2 0-1/3 0=35", Cql.Intervals(db, "avg (type = \"odd\")"));
		Assert.Equal("", Cql.Intervals(db, "avg (type = \"none\")"));
	}

	[Theory]
	[InlineData("( 1 hours p )", "expected ) at hours")]
	[InlineData("min( 1 weeks p )", "unknown unit weeks")]
	[InlineData("max (size = \"1\")", "unknown attribute size")]
	[InlineData("max (type = odd)", "expected a quoted value at odd")]
	[InlineData("p + nosuch", "unknown profile nosuch")]
	[InlineData("p +", "expected more at end")]
	[InlineData("p q", "unexpected q")]
	[InlineData("p $ 2", "unexpected $")]
	[InlineData("2 * 3", "not a profile: 2 * 3")]
	[InlineData("sum( 1 days 5 )", "a profile is needed here")]
	public void ExpressionsOutsideTheGrammarAreErrors(string _expression, string _message)
	{
		string db = Cql.NewName("expr");
		Cql.Run("create database " + db + ";" + Data);
		CQLClient.Command c = Cql.Run("open database " + db + "; select profile " + _expression + ";", false);
		Assert.Equal(_message, c.Errors.Tables[0].Rows[0]["message"]);
	}
}
