/*
 * Builds a custom expression with the buttons of cqlgraph's expression dialog. It checks the text
 * the dialog puts in the data source box and the range the server computes for it, then checks
 * that an expression the server rejects gives no data.
 */
using System;
using System.Windows.Forms;
using cqlgraph;
using TelviTo.GraphData;
using Xunit;

public class ExpressionTests
{
	/// <summary>
	/// p holds four 12-hour intervals from midnight of 1/1/2003 with amounts 1 to 4, so each of its
	/// first two days holds two of them.
	/// </summary>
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
		// avg( 1 days p ) buckets p by day. Day one averages 1 and 2 to 1.5 and day two averages 3
		// and 4 to 3.5. Times 2 gives 3 and 7, the expected minimum and maximum.
		Assert.Equal(3, line.GraphRange.Min);
		Assert.Equal(7, line.GraphRange.Max);

		CommodityServerDataGenerator generator = (CommodityServerDataGenerator)Cql.Get(main, "dataGenerator");
		Assert.Null(generator.GetData(new GraphDataSet(), "( 1 hours p )"));
		main.Close();
	}
}
