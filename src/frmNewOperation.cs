/*
 * Small fixed-size dialog for picking how many rows and columns of maps an operation has, each
 * 1..20 and starting at 1. The counts stay readable through the public numRows and numCols
 * controls after the dialog closes. Accept or Enter reports OK; Cancel or Escape reports Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CampaignGenerator
{
	/// <summary>
	/// Dialog for choosing the rows and columns of maps of an operation.
	/// </summary>
	public class frmNewOperation : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblRows;
		private System.Windows.Forms.Label lblColumns;
		private System.Windows.Forms.Button btnAccept;
		private System.Windows.Forms.Button btnCancel;
		public System.Windows.Forms.NumericUpDown numRows;
		public System.Windows.Forms.NumericUpDown numCols;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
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
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNewOperation));
			this.numRows = new System.Windows.Forms.NumericUpDown();
			this.numCols = new System.Windows.Forms.NumericUpDown();
			this.lblRows = new System.Windows.Forms.Label();
			this.lblColumns = new System.Windows.Forms.Label();
			this.btnAccept = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numRows)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numCols)).BeginInit();
			this.SuspendLayout();
			// 
			// numRows
			// 
			this.numRows.Location = new System.Drawing.Point(130, 9);
			this.numRows.Maximum = new decimal(new int[] {
															 20,
															 0,
															 0,
															 0});
			this.numRows.Minimum = new decimal(new int[] {
															 1,
															 0,
															 0,
															 0});
			this.numRows.Name = "numRows";
			this.numRows.Size = new System.Drawing.Size(41, 20);
			this.numRows.TabIndex = 0;
			this.numRows.Value = new decimal(new int[] {
														   1,
														   0,
														   0,
														   0});
			// 
			// numCols
			// 
			this.numCols.Location = new System.Drawing.Point(130, 35);
			this.numCols.Maximum = new decimal(new int[] {
															 20,
															 0,
															 0,
															 0});
			this.numCols.Minimum = new decimal(new int[] {
															 1,
															 0,
															 0,
															 0});
			this.numCols.Name = "numCols";
			this.numCols.Size = new System.Drawing.Size(41, 20);
			this.numCols.TabIndex = 1;
			this.numCols.Value = new decimal(new int[] {
														   1,
														   0,
														   0,
														   0});
			// 
			// lblRows
			// 
			this.lblRows.Location = new System.Drawing.Point(12, 9);
			this.lblRows.Name = "lblRows";
			this.lblRows.Size = new System.Drawing.Size(100, 23);
			this.lblRows.TabIndex = 54;
			this.lblRows.Text = "Rows of Maps";
			// 
			// lblColumns
			// 
			this.lblColumns.Location = new System.Drawing.Point(12, 35);
			this.lblColumns.Name = "lblColumns";
			this.lblColumns.Size = new System.Drawing.Size(100, 23);
			this.lblColumns.TabIndex = 55;
			this.lblColumns.Text = "Columns of Maps";
			// 
			// btnAccept
			// 
			this.btnAccept.Location = new System.Drawing.Point(97, 61);
			this.btnAccept.Name = "btnAccept";
			this.btnAccept.Size = new System.Drawing.Size(75, 23);
			this.btnAccept.TabIndex = 3;
			this.btnAccept.Text = "Accept";
			this.btnAccept.UseVisualStyleBackColor = true;
			this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(15, 61);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// frmNewOperation
			// 
			this.AcceptButton = this.btnAccept;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(184, 94);
			this.ControlBox = false;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnAccept);
			this.Controls.Add(this.lblColumns);
			this.Controls.Add(this.lblRows);
			this.Controls.Add(this.numCols);
			this.Controls.Add(this.numRows);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximumSize = new System.Drawing.Size(200, 130);
			this.MinimumSize = new System.Drawing.Size(200, 130);
			this.Name = "frmNewOperation";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Operation";
			((System.ComponentModel.ISupportInitialize)(this.numRows)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numCols)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		public frmNewOperation()
		{
			InitializeComponent();
		}
		private void btnAccept_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult before Close fixes what the dialog reports, which tells the
			// caller whether to read the counts.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
}
