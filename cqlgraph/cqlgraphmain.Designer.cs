namespace cqlgraph
{
	partial class cqlgraphmain
	{
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lineGraph2 = new TelviTo.Graph.LineGraph();
			this.panel3 = new System.Windows.Forms.Panel();
			this.SelectDB = new System.Windows.Forms.Button();
			this.LineLabel = new System.Windows.Forms.Label();
			this.DataSourceCombo = new System.Windows.Forms.ComboBox();
			this.AddLineButton = new System.Windows.Forms.Button();
			this.AddCustomExpressionButton = new System.Windows.Forms.Button();
			this.AddAxisButton = new System.Windows.Forms.Button();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// lineGraph2
			// 
			this.lineGraph2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lineGraph2.Name = "lineGraph2";
			// 
			// panel3
			// 
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.Size = new System.Drawing.Size(792, 40);
			this.panel3.Name = "panel3";
			this.panel3.Controls.Add(this.SelectDB);
			this.panel3.Controls.Add(this.LineLabel);
			this.panel3.Controls.Add(this.DataSourceCombo);
			this.panel3.Controls.Add(this.AddLineButton);
			this.panel3.Controls.Add(this.AddCustomExpressionButton);
			this.panel3.Controls.Add(this.AddAxisButton);
			// 
			// SelectDB
			// 
			this.SelectDB.Location = new System.Drawing.Point(8, 8);
			this.SelectDB.Size = new System.Drawing.Size(80, 24);
			this.SelectDB.Text = "Select DB";
			this.SelectDB.Name = "SelectDB";
			this.SelectDB.Click += new System.EventHandler(this.SelectDB_Click);
			// 
			// LineLabel
			// 
			this.LineLabel.Location = new System.Drawing.Point(100, 12);
			this.LineLabel.Size = new System.Drawing.Size(70, 16);
			this.LineLabel.Text = "Data source";
			this.LineLabel.Name = "LineLabel";
			// 
			// DataSourceCombo
			// 
			this.DataSourceCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.DataSourceCombo.Location = new System.Drawing.Point(172, 9);
			this.DataSourceCombo.Size = new System.Drawing.Size(220, 21);
			this.DataSourceCombo.Name = "DataSourceCombo";
			this.DataSourceCombo.SelectedIndexChanged += new System.EventHandler(this.DataSourceCombo_SelectedIndexChanged);
			// 
			// AddLineButton
			// 
			this.AddLineButton.Location = new System.Drawing.Point(400, 8);
			this.AddLineButton.Size = new System.Drawing.Size(80, 24);
			this.AddLineButton.Text = "Add Line";
			this.AddLineButton.Name = "AddLineButton";
			this.AddLineButton.Click += new System.EventHandler(this.AddLineButton_Click);
			// 
			// AddCustomExpressionButton
			// 
			this.AddCustomExpressionButton.Location = new System.Drawing.Point(488, 8);
			this.AddCustomExpressionButton.Size = new System.Drawing.Size(130, 24);
			this.AddCustomExpressionButton.Text = "Custom Expression...";
			this.AddCustomExpressionButton.Name = "AddCustomExpressionButton";
			this.AddCustomExpressionButton.Click += new System.EventHandler(this.AddCustomExpressionButton_Click);
			// 
			// AddAxisButton
			// 
			this.AddAxisButton.Location = new System.Drawing.Point(626, 8);
			this.AddAxisButton.Size = new System.Drawing.Size(80, 24);
			this.AddAxisButton.Text = "Add Axis";
			this.AddAxisButton.Name = "AddAxisButton";
			this.AddAxisButton.Click += new System.EventHandler(this.AddAxisButton_Click);
			// 
			// cqlgraphmain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 566);
			this.Text = "cqlgraph";
			this.Controls.Add(this.lineGraph2);
			this.Controls.Add(this.panel3);
			this.Name = "cqlgraphmain";
			this.Load += new System.EventHandler(this.cqlgraphmain_Load);
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
