namespace cqlgraph
{
	partial class CustomExpression
	{
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.Profiles = new System.Windows.Forms.Label();
			this.profileList = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnPlus = new System.Windows.Forms.Button();
			this.btnMinus = new System.Windows.Forms.Button();
			this.btnTimes = new System.Windows.Forms.Button();
			this.btnDivide = new System.Windows.Forms.Button();
			this.btnLeft = new System.Windows.Forms.Button();
			this.btnRight = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.btnMin = new System.Windows.Forms.Button();
			this.btnMax = new System.Windows.Forms.Button();
			this.btnAvg = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnMin2 = new System.Windows.Forms.RadioButton();
			this.btnMax2 = new System.Windows.Forms.RadioButton();
			this.btnSum2 = new System.Windows.Forms.RadioButton();
			this.btnAvg2 = new System.Windows.Forms.RadioButton();
			this.label4 = new System.Windows.Forms.Label();
			this.btnHourly = new System.Windows.Forms.Button();
			this.btnDaily = new System.Windows.Forms.Button();
			this.btnMonthly = new System.Windows.Forms.Button();
			this.btnYearly = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.btnLowValues = new System.Windows.Forms.Button();
			this.btnHighValues = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.expressionText = new System.Windows.Forms.TextBox();
			this.OK = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(8, 8);
			this.pictureBox1.Size = new System.Drawing.Size(64, 64);
			this.pictureBox1.Name = "pictureBox1";
			// 
			// Profiles
			// 
			this.Profiles.Location = new System.Drawing.Point(80, 8);
			this.Profiles.Size = new System.Drawing.Size(120, 16);
			this.Profiles.Text = "Profiles";
			this.Profiles.Name = "Profiles";
			// 
			// profileList
			// 
			this.profileList.Location = new System.Drawing.Point(80, 24);
			this.profileList.Size = new System.Drawing.Size(160, 160);
			this.profileList.Name = "profileList";
			this.profileList.SelectedIndexChanged += new System.EventHandler(this.profileList_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(256, 8);
			this.label1.Size = new System.Drawing.Size(96, 16);
			this.label1.Text = "Operators";
			this.label1.Name = "label1";
			// 
			// btnPlus
			// 
			this.btnPlus.Location = new System.Drawing.Point(256, 24);
			this.btnPlus.Size = new System.Drawing.Size(40, 24);
			this.btnPlus.Text = "+";
			this.btnPlus.Name = "btnPlus";
			this.btnPlus.Click += new System.EventHandler(this.btnPlus_Click);
			// 
			// btnMinus
			// 
			this.btnMinus.Location = new System.Drawing.Point(300, 24);
			this.btnMinus.Size = new System.Drawing.Size(40, 24);
			this.btnMinus.Text = "-";
			this.btnMinus.Name = "btnMinus";
			this.btnMinus.Click += new System.EventHandler(this.btnMinus_Click);
			// 
			// btnTimes
			// 
			this.btnTimes.Location = new System.Drawing.Point(344, 24);
			this.btnTimes.Size = new System.Drawing.Size(40, 24);
			this.btnTimes.Text = "*";
			this.btnTimes.Name = "btnTimes";
			this.btnTimes.Click += new System.EventHandler(this.btnTimes_Click);
			// 
			// btnDivide
			// 
			this.btnDivide.Location = new System.Drawing.Point(388, 24);
			this.btnDivide.Size = new System.Drawing.Size(40, 24);
			this.btnDivide.Text = "/";
			this.btnDivide.Name = "btnDivide";
			this.btnDivide.Click += new System.EventHandler(this.btnDivide_Click);
			// 
			// btnLeft
			// 
			this.btnLeft.Location = new System.Drawing.Point(432, 24);
			this.btnLeft.Size = new System.Drawing.Size(40, 24);
			this.btnLeft.Text = "(";
			this.btnLeft.Name = "btnLeft";
			this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
			// 
			// btnRight
			// 
			this.btnRight.Location = new System.Drawing.Point(476, 24);
			this.btnRight.Size = new System.Drawing.Size(40, 24);
			this.btnRight.Text = ")";
			this.btnRight.Name = "btnRight";
			this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(256, 56);
			this.label3.Size = new System.Drawing.Size(160, 16);
			this.label3.Text = "Over profiles by attribute";
			this.label3.Name = "label3";
			// 
			// btnMin
			// 
			this.btnMin.Location = new System.Drawing.Point(256, 72);
			this.btnMin.Size = new System.Drawing.Size(56, 24);
			this.btnMin.Text = "Min";
			this.btnMin.Name = "btnMin";
			this.btnMin.Click += new System.EventHandler(this.btnMin_Click);
			// 
			// btnMax
			// 
			this.btnMax.Location = new System.Drawing.Point(316, 72);
			this.btnMax.Size = new System.Drawing.Size(56, 24);
			this.btnMax.Text = "Max";
			this.btnMax.Name = "btnMax";
			this.btnMax.Click += new System.EventHandler(this.btnMax_Click);
			// 
			// btnAvg
			// 
			this.btnAvg.Location = new System.Drawing.Point(376, 72);
			this.btnAvg.Size = new System.Drawing.Size(56, 24);
			this.btnAvg.Text = "Avg";
			this.btnAvg.Name = "btnAvg";
			this.btnAvg.Click += new System.EventHandler(this.btnAvg_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(256, 104);
			this.groupBox1.Size = new System.Drawing.Size(80, 112);
			this.groupBox1.Text = "Rollup";
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Controls.Add(this.btnMin2);
			this.groupBox1.Controls.Add(this.btnMax2);
			this.groupBox1.Controls.Add(this.btnSum2);
			this.groupBox1.Controls.Add(this.btnAvg2);
			// 
			// btnMin2
			// 
			this.btnMin2.Location = new System.Drawing.Point(8, 16);
			this.btnMin2.Size = new System.Drawing.Size(64, 20);
			this.btnMin2.Text = "Min";
			this.btnMin2.Name = "btnMin2";
			this.btnMin2.CheckedChanged += new System.EventHandler(this.btnMin2_CheckedChanged);
			// 
			// btnMax2
			// 
			this.btnMax2.Location = new System.Drawing.Point(8, 38);
			this.btnMax2.Size = new System.Drawing.Size(64, 20);
			this.btnMax2.Text = "Max";
			this.btnMax2.Name = "btnMax2";
			this.btnMax2.CheckedChanged += new System.EventHandler(this.btnMax2_CheckedChanged);
			// 
			// btnSum2
			// 
			this.btnSum2.Location = new System.Drawing.Point(8, 60);
			this.btnSum2.Size = new System.Drawing.Size(64, 20);
			this.btnSum2.Text = "Sum";
			this.btnSum2.Name = "btnSum2";
			this.btnSum2.CheckedChanged += new System.EventHandler(this.btnSum2_CheckedChanged);
			// 
			// btnAvg2
			// 
			this.btnAvg2.Location = new System.Drawing.Point(8, 82);
			this.btnAvg2.Size = new System.Drawing.Size(64, 20);
			this.btnAvg2.Text = "Avg";
			this.btnAvg2.Name = "btnAvg2";
			this.btnAvg2.CheckedChanged += new System.EventHandler(this.btnAvg2_CheckedChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(344, 104);
			this.label4.Size = new System.Drawing.Size(96, 16);
			this.label4.Text = "Roll up by";
			this.label4.Name = "label4";
			// 
			// btnHourly
			// 
			this.btnHourly.Location = new System.Drawing.Point(344, 120);
			this.btnHourly.Size = new System.Drawing.Size(72, 24);
			this.btnHourly.Text = "Hourly";
			this.btnHourly.Name = "btnHourly";
			this.btnHourly.Click += new System.EventHandler(this.btnHourly_Click);
			// 
			// btnDaily
			// 
			this.btnDaily.Location = new System.Drawing.Point(420, 120);
			this.btnDaily.Size = new System.Drawing.Size(72, 24);
			this.btnDaily.Text = "Daily";
			this.btnDaily.Name = "btnDaily";
			this.btnDaily.Click += new System.EventHandler(this.btnDaily_Click);
			// 
			// btnMonthly
			// 
			this.btnMonthly.Location = new System.Drawing.Point(344, 148);
			this.btnMonthly.Size = new System.Drawing.Size(72, 24);
			this.btnMonthly.Text = "Monthly";
			this.btnMonthly.Name = "btnMonthly";
			this.btnMonthly.Click += new System.EventHandler(this.btnMonthly_Click);
			// 
			// btnYearly
			// 
			this.btnYearly.Location = new System.Drawing.Point(420, 148);
			this.btnYearly.Size = new System.Drawing.Size(72, 24);
			this.btnYearly.Text = "Yearly";
			this.btnYearly.Name = "btnYearly";
			this.btnYearly.Click += new System.EventHandler(this.btnYearly_Click);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(344, 180);
			this.label5.Size = new System.Drawing.Size(96, 16);
			this.label5.Text = "Values";
			this.label5.Name = "label5";
			// 
			// btnLowValues
			// 
			this.btnLowValues.Location = new System.Drawing.Point(344, 196);
			this.btnLowValues.Size = new System.Drawing.Size(72, 24);
			this.btnLowValues.Text = "Low";
			this.btnLowValues.Name = "btnLowValues";
			this.btnLowValues.Click += new System.EventHandler(this.btnLowValues_Click);
			// 
			// btnHighValues
			// 
			this.btnHighValues.Location = new System.Drawing.Point(420, 196);
			this.btnHighValues.Size = new System.Drawing.Size(72, 24);
			this.btnHighValues.Text = "High";
			this.btnHighValues.Name = "btnHighValues";
			this.btnHighValues.Click += new System.EventHandler(this.btnHighValues_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 228);
			this.label2.Size = new System.Drawing.Size(96, 16);
			this.label2.Text = "Expression";
			this.label2.Name = "label2";
			// 
			// expressionText
			// 
			this.expressionText.Location = new System.Drawing.Point(8, 244);
			this.expressionText.Size = new System.Drawing.Size(508, 20);
			this.expressionText.Name = "expressionText";
			// 
			// OK
			// 
			this.OK.Location = new System.Drawing.Point(348, 276);
			this.OK.Size = new System.Drawing.Size(80, 24);
			this.OK.Text = "OK";
			this.OK.Name = "OK";
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// Cancel
			// 
			this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel.Location = new System.Drawing.Point(436, 276);
			this.Cancel.Size = new System.Drawing.Size(80, 24);
			this.Cancel.Text = "Cancel";
			this.Cancel.Name = "Cancel";
			// 
			// CustomExpression
			// 
			this.CancelButton = this.Cancel;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(528, 312);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Text = "Custom Expression";
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.Profiles);
			this.Controls.Add(this.profileList);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnPlus);
			this.Controls.Add(this.btnMinus);
			this.Controls.Add(this.btnTimes);
			this.Controls.Add(this.btnDivide);
			this.Controls.Add(this.btnLeft);
			this.Controls.Add(this.btnRight);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.btnMin);
			this.Controls.Add(this.btnMax);
			this.Controls.Add(this.btnAvg);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.btnHourly);
			this.Controls.Add(this.btnDaily);
			this.Controls.Add(this.btnMonthly);
			this.Controls.Add(this.btnYearly);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.btnLowValues);
			this.Controls.Add(this.btnHighValues);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.expressionText);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.Cancel);
			this.Name = "CustomExpression";
			this.Load += new System.EventHandler(this.CustomExpression_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
