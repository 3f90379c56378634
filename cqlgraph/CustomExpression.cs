/*
 * A dialog that lets the user build a text expression over data profiles. The user clicks buttons
 * that insert operators, aggregate functions, rollup templates and threshold templates into a text
 * box, and picks profile names from a list. Every button goes through InsertOrAppend. Templates
 * carry the placeholder word profilename, which a later pick from the list replaces. The caller
 * must set ProfileNames before the form loads, and reads Expression after ShowDialog returns OK.
 * That result happens only when the data generator passed to the constructor returns non-null data
 * for the text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TelviTo.GraphData;

namespace cqlgraph
{
	/// <summary>
	/// Summary description for CustomExpression.
	/// </summary>
	public partial class CustomExpression : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox profileList;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.TextBox expressionText;
		private System.Windows.Forms.Label Profiles;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button Cancel;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btnPlus;
		private System.Windows.Forms.Button btnTimes;
		private System.Windows.Forms.Button btnMin;
		private System.Windows.Forms.Button btnDivide;
		private System.Windows.Forms.Button btnMinus;
		private System.Windows.Forms.Button btnMax;
		private System.Windows.Forms.Button btnRight;
		private System.Windows.Forms.Button btnLeft;
		private System.Windows.Forms.Button btnAvg;
		/// <summary>
		/// These are the names shown in profileList, which Load adds with AddRange, so the caller
		/// must set them before showing the form.
		/// </summary>
		public string[] ProfileNames;
		/// <summary>
		/// Copied from the text box on each OK click, even one that then fails the check, so it is
		/// meaningful only after an OK dialog result.
		/// </summary>
		public string Expression="";

		/// <summary>
		/// Used only to test the expression in OK_Click.
		/// </summary>
		IDataGenerator LineDataGenerator;
		/// <summary>
		/// A scratch dataset handed to GetData for that test; its contents are not read here.
		/// </summary>
		GraphDataSet gds;
		private System.Windows.Forms.Button btnHourly;
		private System.Windows.Forms.Button btnDaily;
		private System.Windows.Forms.Button btnMonthly;
		private System.Windows.Forms.Button btnYearly;
		private System.Windows.Forms.Button btnLowValues;
		private System.Windows.Forms.Button btnHighValues;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.RadioButton btnMin2;
		private System.Windows.Forms.RadioButton btnMax2;
		private System.Windows.Forms.RadioButton btnSum2;
		/// <summary>
		/// Holds the rollup function chosen by the four radio buttons and stays null until one is
		/// checked. C# concatenates null as an empty string, so a rollup button then inserts only
		/// the bracketed template, e.g. "( 1 days profilename )".
		/// </summary>
		private string currentRollup;
		private System.Windows.Forms.RadioButton btnAvg2;


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CustomExpression(IDataGenerator _ldg)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			gds=new GraphDataSet();
			LineDataGenerator=_ldg;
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
		/// Replaces the current selection when there is one; otherwise adds the text at the end of
		/// the box, not at the caret, so with no selection the expression grows left to right.
		/// </summary>
		private void InsertOrAppend(string _text)
		{
			if(expressionText.SelectionLength>0)
				expressionText.SelectedText=_text;
			else
				expressionText.AppendText(_text);
		}

		private void btnPlus_Click(object sender, System.EventArgs e)
		{
			InsertOrAppend(" + ");
		}

		private void btnMinus_Click(object sender, System.EventArgs e)
		{
			InsertOrAppend(" - ");
		}

		private void btnTimes_Click(object sender, System.EventArgs e)
		{
			InsertOrAppend(" * ");
		}

		private void btnDivide_Click(object sender, System.EventArgs e)
		{
			InsertOrAppend(" / ");
		
		}

		private void btnMin_Click(object sender, System.EventArgs e)
		{
			InsertOrAppend(" min (attributename = \"attributevalue\") ");
		}

		private void btnMax_Click(object sender, System.EventArgs e)
		{
			InsertOrAppend(" max (attributename = \"attributevalue\") ");
		}

		private void btnAvg_Click(object sender, System.EventArgs e)
		{
			InsertOrAppend(" avg (attributename = \"attributevalue\") ");
		}

		private void btnLeft_Click(object sender, System.EventArgs e)
		{
			InsertOrAppend(" ( ");
		}

		private void btnRight_Click(object sender, System.EventArgs e)
		{
			InsertOrAppend(" ) ");
		}

		private void profileList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Substitutes the chosen name into templates: with "max( 1 days profilename )" in the
			// box and "Gas" picked, the text becomes "max( 1 days Gas )". Replace swaps every
			// occurrence. This branch is taken only when IndexOf finds the placeholder past
			// position 0; otherwise the name itself is inserted.
			if(profileList.SelectedIndex>-1)
				if(expressionText.Text.IndexOf("profilename")>0)
				{
					expressionText.Text=expressionText.Text.Replace("profilename",profileList.SelectedItem.ToString());
				}
				else
					InsertOrAppend(profileList.SelectedItem.ToString());
				
		}

		private void CustomExpression_Load(object sender, System.EventArgs e)
		{
			profileList.Items.AddRange(ProfileNames);
		}

		private void OK_Click(object sender, System.EventArgs e)
		{
			// The expression is accepted only if the generator can evaluate it; a null result from
			// GetData keeps the dialog open with an error message.
			Expression=expressionText.Text;
			if(LineDataGenerator.GetData(gds,Expression)!=null)
			{
				DialogResult=DialogResult.OK;
				Close();

			}
			else
				MessageBox.Show("Expression Error!");
		}

		private void btnMin2_CheckedChanged(object sender, System.EventArgs e)
		{
			// CheckedChanged fires for the button being unchecked as well as the one being
			// checked, so only the checked one writes the rollup.
			if(btnMin2.Checked)
				currentRollup="min";
		}

		private void btnMax2_CheckedChanged(object sender, System.EventArgs e)
		{
			if(btnMax2.Checked)
				currentRollup="max";
		
		}

		private void btnSum2_CheckedChanged(object sender, System.EventArgs e)
		{
			if(btnSum2.Checked)
				currentRollup="sum";
		
		}

		private void btnAvg2_CheckedChanged(object sender, System.EventArgs e)
		{
			if(btnAvg2.Checked)
				currentRollup="avg";		
		}

		private void btnHourly_Click(object sender, System.EventArgs e)
		{
			InsertOrAppend(currentRollup + "( 1 hours profilename )" );
		}

		private void btnDaily_Click(object sender, System.EventArgs e)
		{
			InsertOrAppend(currentRollup +"( 1 days profilename )" );
		}

		private void btnMonthly_Click(object sender, System.EventArgs e)
		{
			InsertOrAppend(currentRollup + "( 1 months profilename )"  );
		}

		/// <summary>
		/// A year is written as twelve months, e.g. with max chosen this inserts "max( 12 months
		/// profilename )".
		/// </summary>
		private void btnYearly_Click(object sender, System.EventArgs e)
		{
			InsertOrAppend(currentRollup + "( 12 months profilename )" );	
		}

		private void btnLowValues_Click(object sender, System.EventArgs e)
		{
			// Threshold templates use a fixed bound of 100, which stays as typed unless edited,
			// plus the profilename placeholder that a pick from the list replaces.
			InsertOrAppend("( profilename below 100 )"); 	
		}

		private void btnHighValues_Click(object sender, System.EventArgs e)
		{
			InsertOrAppend("( profilename above 100 )"); 		
		}
	}
}
