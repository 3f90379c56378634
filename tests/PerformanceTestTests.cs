/*
 * Exercises the performance-test form by setting its text boxes and radio buttons by name and
 * reading back its labels, progress bar and result grid. A run writes into a new database through
 * the server on Cql.Port.
 */
using System;
using System.Data;
using System.Windows.Forms;
using PerformanceTest;
using Xunit;

public class PerformanceTestTests
{
	[Fact]
	public void ThePreviewFollowsTheProfilesTheDaysAndTheIntervalLength()
	{
		frmPerformanceTest form = new frmPerformanceTest();
		((TextBox)Cql.Get(form, "txtNumberOfProfiles")).Text = "3";
		((TextBox)Cql.Get(form, "txtDaysPerProfile")).Text = "2";
		Label preview = (Label)Cql.Get(form, "labelPreview");
		// Hourly intervals give 3 profiles × 2 days × 24 = 144 rows in sets of 48; daily intervals
		// give 3 × 2 = 6 rows in sets of 2.
		Assert.Equal("Write out 144 total rows in 3 sets of 48", preview.Text);
		((RadioButton)Cql.Get(form, "btnIntervalLengthDay")).Checked = true;
		Assert.Equal("Write out 6 total rows in 3 sets of 2", preview.Text);
	}

	[Fact]
	public void RunTestWritesEveryProfileThenShowsTheErrorTableOnASecondRun()
	{
		string db = Cql.NewName("perf");
		frmPerformanceTest form = new frmPerformanceTest();
		((TextBox)Cql.Get(form, "txtPort")).Text = Cql.Port.ToString();
		((TextBox)Cql.Get(form, "txtDBName")).Text = db;
		((TextBox)Cql.Get(form, "txtNumberOfProfiles")).Text = "3";
		((TextBox)Cql.Get(form, "txtDaysPerProfile")).Text = "2";
		Cql.InCommaLocale(() => Cql.Call(form, "btnRunTest_Click", null, EventArgs.Empty));

		Assert.Equal(100, ((ProgressBar)Cql.Get(form, "progressBar1")).Value);
		Assert.StartsWith("48 rows in ", ((Label)Cql.Get(form, "lblRowsPerSecond")).Text);
		Assert.Equal("Status0", ((DataTable)((DataGrid)Cql.Get(form, "gridResults")).DataSource).TableName);
		DataTable values = Cql.Select(db, "select profile tstProfile2;");
		Assert.Equal(48, values.Rows.Count);
		// 48 hourly rows from January 1 end with one starting at 23:00 on January 2.
		Assert.Equal(new DateTime(2003, 1, 2, 23, 0, 0), values.Rows[47]["start"]);
		Assert.Equal("odd", Cql.Select(db, "select attribute tstProfile1.type;").Rows[0]["value"]);

		((RadioButton)Cql.Get(form, "btnIntervalLengthDay")).Checked = true;
		// The second run reuses the database name, so the grid shows an error table, and
		// tstProfile2 keeps its 48 rows despite the daily setting.
		Cql.Call(form, "btnRunTest_Click", null, EventArgs.Empty);
		DataTable errors = (DataTable)((DataGrid)Cql.Get(form, "gridResults")).DataSource;
		Assert.Equal("database " + db + " exists", errors.Rows[0]["message"]);
		Assert.Equal(48, Cql.Select(db, "select profile tstProfile2;").Rows.Count);
	}
}
