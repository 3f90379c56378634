/*
 * The main window and entry point, which plots lines on a LineGraph from a
 * CommodityServerDataGenerator. Until a database is chosen through DatabaseSelect, the data source
 * list and the add buttons stay disabled. A successful selection swaps in the dialog's generator,
 * fills the list with profile names and enables those controls. Custom expressions from the
 * CustomExpression dialog join the same list, and Add Line passes the selected entry's text to the
 * graph as a series.
 */
using System;
using System.Windows.Forms;

namespace cqlgraph
{
	/// <summary>
	/// Summary description for cqlgraphmain.
	/// </summary>
	public partial class cqlgraphmain : System.Windows.Forms.Form
	{
		private TelviTo.Graph.LineGraph lineGraph2;
		private TelviTo.GraphData.CommodityServerDataGenerator dataGenerator;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Button AddCustomExpressionButton;
		private System.Windows.Forms.Label LineLabel;
		private System.Windows.Forms.Button AddAxisButton;
		private System.Windows.Forms.Button AddLineButton;
		private System.Windows.Forms.ComboBox DataSourceCombo;
		private System.Windows.Forms.Button SelectDB;
		public string[] ProfileNames;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public cqlgraphmain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// This is the initial generator; SelectDB_Click replaces it with the one configured in
			// DatabaseSelect.
			dataGenerator = new TelviTo.GraphData.CommodityServerDataGenerator();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new cqlgraphmain());
		}

		private void cqlgraphmain_Load(object sender, System.EventArgs e)
		{
			lineGraph2.LineDataGenerator = dataGenerator;
			lineGraph2.AddXAxis();
			SelectDB.Focus();
			// Nothing can be plotted before a database is selected, so the controls that need
			// profile names start disabled.
			DataSourceCombo.Enabled = false;
			AddLineButton.Enabled = false;
			AddCustomExpressionButton.Enabled = false;
		}

		private void AddAxisButton_Click(object sender, System.EventArgs e)
		{
			lineGraph2.AddXAxis();
		}

		/// <summary>
		/// Add a line for the selected data source to the graph.
		/// </summary>
		private void AddLineButton_Click(object sender, System.EventArgs e)
		{
			// The previous cursor is saved so the wait cursor can cover the AddSeries call and
			// then be put back.
			Cursor c = Cursor;
			Cursor=Cursors.WaitCursor;
			lineGraph2.AddSeries(DataSourceCombo.SelectedItem.ToString());
			Cursor=c;
		}

		private void DataSourceCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(DataSourceCombo.SelectedIndex>-1)
				AddLineButton.Enabled=true;
			else
				AddLineButton.Enabled=false;
		}

		private void AddCustomExpressionButton_Click(object sender, System.EventArgs e)
		{
			// The dialog checks expressions against the current generator, so it uses the one set
			// by the last database selection.
			CustomExpression cs=new CustomExpression(dataGenerator);
			cs.ProfileNames=ProfileNames;
			if(cs.ShowDialog(this)==DialogResult.OK)
			{
				int i;
				// The expression joins the profile names in the list and is selected, which
				// enables Add Line to plot it like any profile.
				i=DataSourceCombo.Items.Add(cs.Expression);
				DataSourceCombo.SelectedIndex=i;
			}
		}

		private void SelectDB_Click(object sender, System.EventArgs e)
		{
			DatabaseSelect ds=new DatabaseSelect();
			if(ds.ShowDialog(this)==DialogResult.OK)
			{
				dataGenerator=ds.dataGenerator;
				// The graph is pointed at the new generator as well, since it holds its own
				// reference to the old one.
				lineGraph2.LineDataGenerator = dataGenerator;
				// A null name list is treated as a failed connection.
				ProfileNames=dataGenerator.GetDataNames();
				DataSourceCombo.Items.Clear();
				if(ProfileNames!=null)
				{
					DataSourceCombo.Items.AddRange(ProfileNames);
					DataSourceCombo.Enabled = true;
					// Selecting the first item raises SelectedIndexChanged, which enables
					// AddLineButton.
					DataSourceCombo.SelectedIndex=0;
					AddCustomExpressionButton.Enabled=true;
				}
				else
				{
					DataSourceCombo.Enabled=false;
					AddLineButton.Enabled=false;
					AddCustomExpressionButton.Enabled=false;
					MessageBox.Show(this,"Could not connect to database.");
				}
			}
		}
	}
}
