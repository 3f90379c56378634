using System;
using System.Windows.Forms;
using cqlgraph;
using TelviTo.GraphData;
using Xunit;

public class CqlGraphTests
{
	/// <summary>
	/// Starts cqlgraph's main form and selects a new database through DatabaseSelect.
	/// </summary>
	public static cqlgraphmain Start(string _script)
	{
		// The name is unique per process and counter because databases live in the one server for
		// the whole run, and create fails on a name that already exists.
		string db = Cql.NewName("cg");
		Cql.Run("create database " + db + ";" + _script);
		cqlgraphmain main = new cqlgraphmain();
		main.Show();
		// Registered before SelectDB_Click so that the handler can act once the dialog that call
		// is expected to show is visible. It fills in the loopback address, the test port and the
		// new database, then clicks Connect from inside the dialog's modal loop.
		Cql.OnDialog<DatabaseSelect>(d =>
		{
			((TextBox)Cql.Get(d, "servertxt")).Text = "127.0.0.1";
			((TextBox)Cql.Get(d, "porttxt")).Text = Cql.Port.ToString();
			((TextBox)Cql.Get(d, "databasetxt")).Text = db;
			((Button)Cql.Get(d, "ConnectButton")).PerformClick();
		});
		Cql.Call(main, "SelectDB_Click", null, EventArgs.Empty);
		return main;
	}

	[Fact]
	public void SelectingADatabaseFillsTheDataSourceBox()
	{
		cqlgraphmain main = Start("create profile p; create profile q;");
		ComboBox combo = (ComboBox)Cql.Get(main, "DataSourceCombo");
		// The server lists profile names sorted by ordinal comparison, so p is expected before q.
		Assert.Equal(new object[] { "p", "q" }, new object[] { combo.Items[0], combo.Items[1] });
		Assert.Equal(0, combo.SelectedIndex);
		Assert.True(((Button)Cql.Get(main, "AddLineButton")).Enabled);
		main.Close();
	}

	[Fact]
	public void AddLineLoadsTheChosenProfileAndAddAxisAddsABand()
	{
		// q gets unit MW and two one-hour intervals from midnight with amounts 1 and 2. Its line
		// is therefore expected to be named q(MW) and to peak at 2. Index 1 picks q because names
		// come back sorted.
		cqlgraphmain main = Start("create profile p; create profile q; set q.unit = \"MW\"; put 1,2 into q at 1/01/2003 every 1 hours;");
		((ComboBox)Cql.Get(main, "DataSourceCombo")).SelectedIndex = 1;
		((Button)Cql.Get(main, "AddLineButton")).PerformClick();
		((Button)Cql.Get(main, "AddAxisButton")).PerformClick();
		object graph = Cql.Get(main, "lineGraph2");
		GraphIntervalList q = ((GraphDataSet)Cql.Get(graph, "dataSet")).GetGraphIntervalListByName("q");
		Assert.Equal("q(MW)", q.ToString());
		Assert.Equal(2, q.GraphRange.Max);
		// One AddAxis click is expected to leave two axes in all.
		Assert.Equal(2, ((System.Collections.ICollection)Cql.Get(graph, "axes")).Count);
		main.Close();
	}
}
