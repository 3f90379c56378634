/*
 * Generates a write workload for a server and times it, one profile at a time. When the form
 * loads, and whenever the counts or interval option change, RedoPreview shows how many rows a run
 * would write. Run Test checks the inputs and builds one script per profile: the first script
 * creates the database and later ones open it. Each script is sent through a single Command whose
 * Run is timed, and the grid shows the first results or errors table, stopping at the first
 * failure. While Run executes, the Command calls OnProgress, which drives the progress bar.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using CQLClient;

namespace PerformanceTest {
	/// <summary>
	/// Form that runs a write performance test against a server.
	/// </summary>
	public class frmPerformanceTest : System.Windows.Forms.Form, CommandProgressHandler {
		private System.Windows.Forms.Label lblNumberOfProfiles;
		private System.Windows.Forms.Label lblDaysPerProfile;
		private System.Windows.Forms.Label lblDbName;
		private System.Windows.Forms.TextBox txtNumberOfProfiles;
		private System.Windows.Forms.TextBox txtDBName;
		private System.Windows.Forms.Label lblHost;
		private System.Windows.Forms.TextBox txtHost;
		private System.Windows.Forms.Label lblPort;
		private System.Windows.Forms.GroupBox grpServer;
		private System.Windows.Forms.RadioButton btnIntervalLengthHr;
		private System.Windows.Forms.RadioButton btnIntervalLengthDay;
		private System.Windows.Forms.Button btnRunTest;
		private System.Windows.Forms.GroupBox grpTestParameters;
		private System.Windows.Forms.DataGrid gridResults;
		private System.Windows.Forms.TextBox txtPort;
		private System.Windows.Forms.TextBox txtDaysPerProfile;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label labelPreview;
		private System.Windows.Forms.Label lblRowsPerSecond;
		/// <summary>
		/// Written by both RedoPreview and btnRunTest_Click, so they always hold the last
		/// successfully parsed text-box values.
		/// </summary>
		private int nProfiles = 0;
		private int nDays = 0;
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmPerformanceTest() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Implementation of CommandProgressHandler
		/// <summary>
		/// The designer leaves the bar at its default 0 to 100 range, and a value outside it makes
		/// the Value setter throw. Refresh repaints at once because the run blocks the UI thread.
		/// </summary>
		public void OnProgress(int _progress) {
			progressBar1.Value = _progress;
			progressBar1.Refresh();
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblNumberOfProfiles = new System.Windows.Forms.Label();
			this.txtNumberOfProfiles = new System.Windows.Forms.TextBox();
			this.lblDaysPerProfile = new System.Windows.Forms.Label();
			this.txtDaysPerProfile = new System.Windows.Forms.TextBox();
			this.btnIntervalLengthHr = new System.Windows.Forms.RadioButton();
			this.btnIntervalLengthDay = new System.Windows.Forms.RadioButton();
			this.lblDbName = new System.Windows.Forms.Label();
			this.txtDBName = new System.Windows.Forms.TextBox();
			this.lblHost = new System.Windows.Forms.Label();
			this.txtHost = new System.Windows.Forms.TextBox();
			this.lblPort = new System.Windows.Forms.Label();
			this.txtPort = new System.Windows.Forms.TextBox();
			this.btnRunTest = new System.Windows.Forms.Button();
			this.grpServer = new System.Windows.Forms.GroupBox();
			this.grpTestParameters = new System.Windows.Forms.GroupBox();
			this.lblRowsPerSecond = new System.Windows.Forms.Label();
			this.labelPreview = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.gridResults = new System.Windows.Forms.DataGrid();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.grpServer.SuspendLayout();
			this.grpTestParameters.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridResults)).BeginInit();
			this.SuspendLayout();
			// 
			// lblNumberOfProfiles
			// 
			this.lblNumberOfProfiles.Location = new System.Drawing.Point(8, 21);
			this.lblNumberOfProfiles.Name = "lblNumberOfProfiles";
			this.lblNumberOfProfiles.Size = new System.Drawing.Size(144, 16);
			this.lblNumberOfProfiles.TabIndex = 0;
			this.lblNumberOfProfiles.Text = "Number of Profiles";
			// 
			// txtNumberOfProfiles
			// 
			this.txtNumberOfProfiles.Location = new System.Drawing.Point(152, 19);
			this.txtNumberOfProfiles.Name = "txtNumberOfProfiles";
			this.txtNumberOfProfiles.Size = new System.Drawing.Size(80, 21);
			this.txtNumberOfProfiles.TabIndex = 1;
			this.txtNumberOfProfiles.Text = "125";
			this.txtNumberOfProfiles.TextChanged += new System.EventHandler(this.RedoPreview);
			// 
			// lblDaysPerProfile
			// 
			this.lblDaysPerProfile.Location = new System.Drawing.Point(8, 53);
			this.lblDaysPerProfile.Name = "lblDaysPerProfile";
			this.lblDaysPerProfile.Size = new System.Drawing.Size(120, 16);
			this.lblDaysPerProfile.TabIndex = 2;
			this.lblDaysPerProfile.Text = "Days per Profile";
			// 
			// txtDaysPerProfile
			// 
			this.txtDaysPerProfile.Location = new System.Drawing.Point(152, 51);
			this.txtDaysPerProfile.Name = "txtDaysPerProfile";
			this.txtDaysPerProfile.Size = new System.Drawing.Size(80, 21);
			this.txtDaysPerProfile.TabIndex = 3;
			this.txtDaysPerProfile.Text = "365";
			this.txtDaysPerProfile.TextChanged += new System.EventHandler(this.RedoPreview);
			// 
			// btnIntervalLengthHr
			// 
			this.btnIntervalLengthHr.Checked = true;
			this.btnIntervalLengthHr.Location = new System.Drawing.Point(24, 88);
			this.btnIntervalLengthHr.Name = "btnIntervalLengthHr";
			this.btnIntervalLengthHr.Size = new System.Drawing.Size(80, 16);
			this.btnIntervalLengthHr.TabIndex = 4;
			this.btnIntervalLengthHr.TabStop = true;
			this.btnIntervalLengthHr.Text = "Hour";
			this.btnIntervalLengthHr.CheckedChanged += new System.EventHandler(this.RedoPreview);
			// 
			// btnIntervalLengthDay
			// 
			this.btnIntervalLengthDay.Location = new System.Drawing.Point(24, 112);
			this.btnIntervalLengthDay.Name = "btnIntervalLengthDay";
			this.btnIntervalLengthDay.Size = new System.Drawing.Size(80, 16);
			this.btnIntervalLengthDay.TabIndex = 5;
			this.btnIntervalLengthDay.Text = "Day";
			this.btnIntervalLengthDay.CheckedChanged += new System.EventHandler(this.RedoPreview);
			// 
			// lblDbName
			// 
			this.lblDbName.Location = new System.Drawing.Point(16, 24);
			this.lblDbName.Name = "lblDbName";
			this.lblDbName.Size = new System.Drawing.Size(80, 16);
			this.lblDbName.TabIndex = 0;
			this.lblDbName.Text = "db name";
			// 
			// txtDBName
			// 
			this.txtDBName.Location = new System.Drawing.Point(16, 40);
			this.txtDBName.Name = "txtDBName";
			this.txtDBName.Size = new System.Drawing.Size(128, 21);
			this.txtDBName.TabIndex = 1;
			this.txtDBName.Text = "foo";
			// 
			// lblHost
			// 
			this.lblHost.Location = new System.Drawing.Point(16, 76);
			this.lblHost.Name = "lblHost";
			this.lblHost.Size = new System.Drawing.Size(80, 16);
			this.lblHost.TabIndex = 0;
			this.lblHost.Text = "host name";
			// 
			// txtHost
			// 
			this.txtHost.Location = new System.Drawing.Point(16, 92);
			this.txtHost.Name = "txtHost";
			this.txtHost.Size = new System.Drawing.Size(128, 21);
			this.txtHost.TabIndex = 1;
			this.txtHost.Text = "127.0.0.1";
			// 
			// lblPort
			// 
			this.lblPort.Location = new System.Drawing.Point(152, 76);
			this.lblPort.Name = "lblPort";
			this.lblPort.Size = new System.Drawing.Size(32, 16);
			this.lblPort.TabIndex = 0;
			this.lblPort.Text = "port";
			// 
			// txtPort
			// 
			this.txtPort.Location = new System.Drawing.Point(152, 92);
			this.txtPort.Name = "txtPort";
			this.txtPort.Size = new System.Drawing.Size(72, 21);
			this.txtPort.TabIndex = 1;
			this.txtPort.Text = "11965";
			// 
			// btnRunTest
			// 
			this.btnRunTest.Location = new System.Drawing.Point(352, 240);
			this.btnRunTest.Name = "btnRunTest";
			this.btnRunTest.Size = new System.Drawing.Size(128, 28);
			this.btnRunTest.TabIndex = 0;
			this.btnRunTest.Text = "Run Test";
			this.btnRunTest.Click += new System.EventHandler(this.btnRunTest_Click);
			// 
			// grpServer
			// 
			this.grpServer.Controls.Add(this.lblDbName);
			this.grpServer.Controls.Add(this.txtDBName);
			this.grpServer.Controls.Add(this.lblHost);
			this.grpServer.Controls.Add(this.txtHost);
			this.grpServer.Controls.Add(this.lblPort);
			this.grpServer.Controls.Add(this.txtPort);
			this.grpServer.Location = new System.Drawing.Point(0, 8);
			this.grpServer.Name = "grpServer";
			this.grpServer.Size = new System.Drawing.Size(240, 128);
			this.grpServer.TabIndex = 0;
			this.grpServer.TabStop = false;
			this.grpServer.Text = "Server";
			// 
			// grpTestParameters
			// 
			this.grpTestParameters.Controls.Add(this.lblRowsPerSecond);
			this.grpTestParameters.Controls.Add(this.labelPreview);
			this.grpTestParameters.Controls.Add(this.btnIntervalLengthHr);
			this.grpTestParameters.Controls.Add(this.txtDaysPerProfile);
			this.grpTestParameters.Controls.Add(this.lblDaysPerProfile);
			this.grpTestParameters.Controls.Add(this.txtNumberOfProfiles);
			this.grpTestParameters.Controls.Add(this.lblNumberOfProfiles);
			this.grpTestParameters.Controls.Add(this.btnIntervalLengthDay);
			this.grpTestParameters.Location = new System.Drawing.Point(256, 8);
			this.grpTestParameters.Name = "grpTestParameters";
			this.grpTestParameters.Size = new System.Drawing.Size(240, 184);
			this.grpTestParameters.TabIndex = 1;
			this.grpTestParameters.TabStop = false;
			this.grpTestParameters.Text = "Test Parameters";
			// 
			// lblRowsPerSecond
			// 
			this.lblRowsPerSecond.Location = new System.Drawing.Point(8, 160);
			this.lblRowsPerSecond.Name = "lblRowsPerSecond";
			this.lblRowsPerSecond.Size = new System.Drawing.Size(192, 16);
			this.lblRowsPerSecond.TabIndex = 7;
			this.lblRowsPerSecond.Text = "n rows in x tick per row";
			// 
			// labelPreview
			// 
			this.labelPreview.Location = new System.Drawing.Point(8, 136);
			this.labelPreview.Name = "labelPreview";
			this.labelPreview.Size = new System.Drawing.Size(192, 16);
			this.labelPreview.TabIndex = 6;
			this.labelPreview.Text = "Write out x total rows in y sets of z";
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(0, 136);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(240, 64);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Note";
			// 
			// gridResults
			// 
			this.gridResults.DataMember = "";
			this.gridResults.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.gridResults.Location = new System.Drawing.Point(0, 280);
			this.gridResults.Name = "gridResults";
			this.gridResults.ParentRowsVisible = false;
			this.gridResults.PreferredColumnWidth = 200;
			this.gridResults.ReadOnly = true;
			this.gridResults.Size = new System.Drawing.Size(592, 152);
			this.gridResults.TabIndex = 3;
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(0, 248);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(328, 8);
			this.progressBar1.Step = 1;
			this.progressBar1.TabIndex = 5;
			this.progressBar1.Click += new System.EventHandler(this.progressBar1_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(248, 248);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(16, 16);
			this.label2.TabIndex = 6;
			this.label2.Text = "0%";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(320, 248);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(32, 16);
			this.label3.TabIndex = 7;
			this.label3.Text = "100%";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 200);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(590, 32);
			this.label1.TabIndex = 8;
			this.label1.Text = "This form has been updated to measure write performance only.  The client will wr" +
				"ite specified profiles, each containing a specified number of days.  This will r" +
				"un for a while...";
			// 
			// frmPerformanceTest
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(624, 445);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.gridResults);
			this.Controls.Add(this.grpTestParameters);
			this.Controls.Add(this.grpServer);
			this.Controls.Add(this.btnRunTest);
			this.Controls.Add(this.groupBox1);
			this.Name = "frmPerformanceTest";
			this.Text = "Performance Test Utility";
			this.Load += new System.EventHandler(this.frmPerformanceTest_Load);
			this.grpServer.ResumeLayout(false);
			this.grpTestParameters.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridResults)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() {
			Application.Run(new frmPerformanceTest());
		}

		/// <summary>
		/// Fills the preview label before the user edits anything.
		/// </summary>
		private void frmPerformanceTest_Load(object sender, System.EventArgs e) {
			RedoPreview(sender, e);
		}

		/// <summary>
		/// Builds _length comma-separated values, each Math.Sin(6.23 * phase / 24.0) * _size, with
		/// phase advancing by _period per value. The final phase is written back through _start, so
		/// the next day continues the same wave. Invariant "F2" formatting keeps decimal points
		/// from clashing with the comma separators. With _period 0, every value is 0.00 and the
		/// phase never moves.
		/// </summary>
		string SineWaveString(int _length, double _period, double _size,
							  ref double _start) {
			System.Text.StringBuilder builder = new StringBuilder();
			int i;
			double totalPhase = _start;

			for (i = 0; i < _length; i++) {
				if (i > 0) builder.Append(",");
				double val = Math.Sin(6.23 * totalPhase/24.0) * _size;
				totalPhase += _period;
				builder.Append(val.ToString("F2", CultureInfo.InvariantCulture));
			}
			_start = totalPhase;
			return builder.ToString();
		}

		private void btnRunTest_Click(object sender, System.EventArgs e) {
			bool good;

			int port;
			try {
				// Parsed as a 16-bit unsigned value, so ports 0 to 65535 pass; larger, negative or
				// non-numeric text shows the error and no test runs.
				port = Convert.ToUInt16(txtPort.Text);
			} catch (System.Exception ) {
				MessageBox.Show("Illegal port!");
				return;
			}

			CQLClient.Server server = new CQLClient.Server(txtHost.Text, port,
				"my login", "my password");

			try {
				nProfiles = Convert.ToInt32(txtNumberOfProfiles.Text);
			} catch (System.Exception ) {
				MessageBox.Show("Illegal number of profiles!");
				return;
			}

			try {
				nDays = Convert.ToInt32(txtDaysPerProfile.Text);
			} catch (System.Exception ) {
				MessageBox.Show("Illegal number of days!");
				return;
			}

			// The name is pasted straight into the script text, so only one or more word
			// characters are accepted.
			if (!Regex.IsMatch(txtDBName.Text, @"^\w+$")) {
				MessageBox.Show("Illegal db name!");
				return;
			}

			// Stops a second click from starting another run while this one blocks the UI thread.
			btnRunTest.Enabled = false;

			int i, j, k;

			CQLClient.Command command = new CQLClient.Command(server);
			command.SetProgressHandler(this);

			for (i = 0; i < nProfiles; i++) {
				// k counts the rows written for the current profile, for the timing label.
				k = 0;

				// Dates are reset for each profile, so every profile covers the same span of days.
				DateTime startdate = new DateTime(2003, 1, 1);
				DateTime enddate = new DateTime(2003, 1, 2);
				System.Text.StringBuilder sb = new StringBuilder();

				// With zero or negative profiles the loop body never runs, so nothing is sent.
				if (i == 0) {
					sb.Append("create database " + txtDBName.Text + ";\n");
				} else {
					sb.Append("open database " + txtDBName.Text + ";\n");
				}

				string profileName = "tstProfile" + i.ToString();

				sb.Append("TZ=Eastern;\n");
				sb.Append("create profile " + profileName + ";\n");
				btnRunTest.Text = "Running " + profileName;
				btnRunTest.Update();

				// The first 100 profiles are tagged by index parity; any profile from index 100 on
				// gets "over100".
				if (i < 100) {
					if (i%2 == 1) {
						sb.Append("set " + profileName + ".type = \"odd\";\n");
					} else {
						sb.Append("set " + profileName + ".type = \"even\";\n");
					}
				} else {
					sb.Append("set " + profileName + ".type = \"over100\";\n");
				}

				double phase = 0.0;
				// rate stays in [0, 1) and size cycles from 1 to 100. For example, with 125
				// profiles, i = 50 gives a rate of 0.4 and a size of 51.
				double rate = Convert.ToDouble(i)/nProfiles;
				int size = i%100 + 1;

				for (j = 0; j < nDays; j++) {
					// Hour mode writes 24 sine values per day, and day mode writes one range per
					// day whose value is the day index. If neither option is checked, the dates
					// still advance but nothing is written.
					if (btnIntervalLengthHr.Checked) {
						string vals = "put " + SineWaveString(24, rate, size, ref phase) + " into " + profileName + " at " + 
							startdate.ToString("M/dd/yyyy", CultureInfo.InvariantCulture) + " every 1 hours;\n";
						sb.Append(vals);
						k += 24;
					} else if (btnIntervalLengthDay.Checked) {
						string vals = "set " + profileName + "[ " + 
							startdate.ToString("M/dd/yyyy", CultureInfo.InvariantCulture) + " to " +
							enddate.ToString("M/dd/yyyy", CultureInfo.InvariantCulture) + "] = " + 
							j.ToString() + ";\n";
						sb.Append(vals);
						k++;
					}
					// bump start date
					startdate = startdate.AddDays(1.0);
					enddate = enddate.AddDays(1.0);
				}

				command.AddStatement(sb.ToString());

				// Only Run is timed, using wall-clock time. DoEvents lets the label repaint
				// mid-loop.
				DateTime startTime = DateTime.Now;
				good = command.Run();
				DateTime endTime = DateTime.Now;
				TimeSpan interval = endTime.Subtract(startTime);
				Application.DoEvents();
				lblRowsPerSecond.Text = k.ToString() + " rows in " + interval.TotalMilliseconds.ToString() + " ms";
				Application.DoEvents();
	
				// On failure, the remaining profiles are skipped.
				if (good) {
					gridResults.DataSource = command.Results.Tables[0];
				} else {
					gridResults.DataSource = command.Errors.Tables[0];
					break;
				}
			}
			btnRunTest.Text = "Run Test";
			btnRunTest.Enabled = true;

		}

		private void progressBar1_Click(object sender, System.EventArgs e) {
		
		}

		/// <summary>
		/// Unparsable text leaves the label unchanged.
		/// </summary>
		private void RedoPreview(object sender, System.EventArgs e) {
			int rowsPerDay = 0;
			if (btnIntervalLengthHr.Checked) 
				rowsPerDay = 24;
			else if (btnIntervalLengthDay.Checked)
				rowsPerDay = 1;

			try {
				nProfiles = Convert.ToInt32(txtNumberOfProfiles.Text);
			} catch (System.Exception ) {
				return;
			}

			try {
				nDays = Convert.ToInt32(txtDaysPerProfile.Text);
			} catch (System.Exception ) {
				return;
			}
			// The cast to long keeps the product from overflowing int. Defaults: 125 × 365 × 24 =
			// 1,095,000 rows in 125 sets of 8,760.
			long totalRows = (long)nDays * nProfiles * rowsPerDay;
			int rowsPerSet = rowsPerDay*nDays;

			labelPreview.Text = "Write out " + totalRows.ToString("N0") + 
				" total rows in " + nProfiles.ToString("N0") + " sets of " + 
				rowsPerSet.ToString("N0");
		}
	}
}
