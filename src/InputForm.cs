/*
 * A fixed-size dialog with one text box and an OK button, from which the caller reads the typed
 * text through Key after ShowDialog returns. The OK button is the AcceptButton, so pressing Enter
 * or clicking it closes the dialog with DialogResult.OK. Closing it any other way gives a
 * different result, which FormMain treats as a cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Syncfusion.Licensing
{
	/// <summary>
	/// Summary description for InputForm.
	/// </summary>
	public class InputForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Label lbl;
		private System.Windows.Forms.TextBox txtKey;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public InputForm()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
		}

		/// <summary>
		/// Returns the raw text untrimmed; FormMain trims it. It can still be read after ShowDialog
		/// returns, because a modal form is not disposed when it closes.
		/// </summary>
		public string Key
		{
			get { return this.txtKey.Text; }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.btnOk = new System.Windows.Forms.Button();
			this.lbl = new System.Windows.Forms.Label();
			this.txtKey = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOk.Location = new System.Drawing.Point(320, 72);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(88, 32);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "&OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// lbl
			// 
			this.lbl.Location = new System.Drawing.Point(16, 8);
			this.lbl.Name = "lbl";
			this.lbl.Size = new System.Drawing.Size(392, 24);
			this.lbl.TabIndex = 2;
			this.lbl.Text = "Please enter key information";
			// 
			// txtKey
			// 
			this.txtKey.Location = new System.Drawing.Point(16, 40);
			this.txtKey.Name = "txtKey";
			this.txtKey.Size = new System.Drawing.Size(392, 20);
			this.txtKey.TabIndex = 0;
			this.txtKey.Text = "";
			// 
			// InputForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(418, 112);
			this.Controls.Add(this.txtKey);
			this.Controls.Add(this.lbl);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "InputForm";
			this.Text = "InputForm";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Sets the OK result that FormMain checks after ShowDialog, then closes the dialog.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
