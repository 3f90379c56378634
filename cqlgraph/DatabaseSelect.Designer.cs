namespace cqlgraph
{
	partial class DatabaseSelect
	{
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.serverlabel = new System.Windows.Forms.Label();
			this.servertxt = new System.Windows.Forms.TextBox();
			this.portlabel = new System.Windows.Forms.Label();
			this.porttxt = new System.Windows.Forms.TextBox();
			this.DatabaseLabel = new System.Windows.Forms.Label();
			this.databasetxt = new System.Windows.Forms.TextBox();
			this.ConnectButton = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(8, 8);
			this.pictureBox1.Size = new System.Drawing.Size(64, 120);
			this.pictureBox1.Name = "pictureBox1";
			// 
			// panel2
			// 
			this.panel2.Location = new System.Drawing.Point(80, 8);
			this.panel2.Size = new System.Drawing.Size(240, 96);
			this.panel2.Name = "panel2";
			this.panel2.Controls.Add(this.serverlabel);
			this.panel2.Controls.Add(this.servertxt);
			this.panel2.Controls.Add(this.portlabel);
			this.panel2.Controls.Add(this.porttxt);
			this.panel2.Controls.Add(this.DatabaseLabel);
			this.panel2.Controls.Add(this.databasetxt);
			// 
			// serverlabel
			// 
			this.serverlabel.Location = new System.Drawing.Point(0, 4);
			this.serverlabel.Size = new System.Drawing.Size(64, 16);
			this.serverlabel.Text = "Server";
			this.serverlabel.Name = "serverlabel";
			// 
			// servertxt
			// 
			this.servertxt.Location = new System.Drawing.Point(72, 0);
			this.servertxt.Size = new System.Drawing.Size(160, 20);
			this.servertxt.Text = "localhost";
			this.servertxt.Name = "servertxt";
			// 
			// portlabel
			// 
			this.portlabel.Location = new System.Drawing.Point(0, 36);
			this.portlabel.Size = new System.Drawing.Size(64, 16);
			this.portlabel.Text = "Port";
			this.portlabel.Name = "portlabel";
			// 
			// porttxt
			// 
			this.porttxt.Location = new System.Drawing.Point(72, 32);
			this.porttxt.Size = new System.Drawing.Size(160, 20);
			this.porttxt.Text = "2000";
			this.porttxt.Name = "porttxt";
			// 
			// DatabaseLabel
			// 
			this.DatabaseLabel.Location = new System.Drawing.Point(0, 68);
			this.DatabaseLabel.Size = new System.Drawing.Size(64, 16);
			this.DatabaseLabel.Text = "Database";
			this.DatabaseLabel.Name = "DatabaseLabel";
			// 
			// databasetxt
			// 
			this.databasetxt.Location = new System.Drawing.Point(72, 64);
			this.databasetxt.Size = new System.Drawing.Size(160, 20);
			this.databasetxt.Text = "tutorial";
			this.databasetxt.Name = "databasetxt";
			// 
			// ConnectButton
			// 
			this.ConnectButton.Location = new System.Drawing.Point(152, 112);
			this.ConnectButton.Size = new System.Drawing.Size(80, 24);
			this.ConnectButton.Text = "Connect";
			this.ConnectButton.Name = "ConnectButton";
			this.ConnectButton.Click += new System.EventHandler(this.ConnectButton_Click);
			// 
			// Cancel
			// 
			this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel.Location = new System.Drawing.Point(240, 112);
			this.Cancel.Size = new System.Drawing.Size(80, 24);
			this.Cancel.Text = "Cancel";
			this.Cancel.Name = "Cancel";
			// 
			// DatabaseSelect
			// 
			this.AcceptButton = this.ConnectButton;
			this.CancelButton = this.Cancel;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(328, 144);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Text = "Select Database";
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.ConnectButton);
			this.Controls.Add(this.Cancel);
			this.Name = "DatabaseSelect";
			this.Load += new System.EventHandler(this.DatabaseSelect_Load);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
