/*
 * A dialog that collects a database name, server and port and stores them on a
 * CommodityServerDataGenerator, which the caller reads from dataGenerator after an OK result. The
 * generator is created in Load, so the field is null until the form has been shown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TelviTo.GraphData;

namespace cqlgraph
{
	/// <summary>
	/// Summary description for DatabaseSelect.
	/// </summary>
	public partial class DatabaseSelect : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label DatabaseLabel;
		private System.Windows.Forms.TextBox databasetxt;
		private System.Windows.Forms.Label portlabel;
		private System.Windows.Forms.Label serverlabel;
		private System.Windows.Forms.TextBox porttxt;
		private System.Windows.Forms.TextBox servertxt;
		private System.Windows.Forms.Button ConnectButton;
		private System.Windows.Forms.Button Cancel;
		public CommodityServerDataGenerator dataGenerator;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DatabaseSelect()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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

		private void ConnectButton_Click(object sender, System.EventArgs e)
		{
			// Database and server are assigned before the port is checked, so a bad port still
			// leaves them set on the generator while the dialog stays open.
			dataGenerator.Database=databasetxt.Text;
			dataGenerator.DomainOrIp=servertxt.Text;
			try
			{
				// int.Parse throws for text like "abc" or a number past the Int32 range; any such
				// exception is reported as an invalid port and the user can correct it.
				dataGenerator.Port=int.Parse(porttxt.Text);
			}
			catch(Exception)
			{
				MessageBox.Show(this,"Invalid port number");
				return;
			}
			DialogResult=DialogResult.OK;
			Close();
		}

		private void DatabaseSelect_Load(object sender, System.EventArgs e)
		{
			// A fresh generator is made on every load, so each opening of the dialog starts from
			// an unconfigured one.
			dataGenerator=new CommodityServerDataGenerator();
		}
	}
}
