/*
 * Lists the unlock keys held by a LicenseManager, shows diagnostic text for the selected key,
 * copies every key to the clipboard, and adds or removes keys. Adding and removing both go through
 * the LicenseManager, then read MinimalInstall from an InstallInfo.xml two folders up, run
 * InstallInfoGenerator.exe with that value lowercased plus " reinstall", and reload the list
 * through RefreshKeys. RefreshKeys fills the values array, and the copy button reads that array.
 * The copy, view, add and remove handlers catch their own exceptions, show a message box and
 * append a dated entry to LicenseManager.log.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml ;
using System.Threading;
using System.IO;
using System.Diagnostics;


namespace Syncfusion.Licensing
{
	/// <summary>
	/// Summary description for FormMain.
	/// </summary>
	public class FormMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Placeholder put in the list when no keys are found; the view handler compares against it
		/// so no diagnostics are requested for it.
		/// </summary>
		static string NoKeysFound = "No product unlock keys were located";
		/// <summary>
		/// The single LicenseManager used for reading, diagnosing, adding and removing keys.
		/// </summary>
		private LicenseManager licenseManager = new LicenseManager();
		private System.Windows.Forms.Button btnCopyKeys;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
      
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.TextBox txtDetails;
		/// <summary>
		/// Keys from the last RefreshKeys call; when it is null the copy button does nothing.
		/// </summary>
		private string[] values;
		private System.Windows.Forms.ListBox listVwKeys;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		/// <summary>
		/// Ticks every 5000 ms and resets the status label to "Ready", so a status message stays
		/// visible for at most about five seconds.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
		/// <summary>
		/// Captured from the form title in the constructor and used as the caption by the static
		/// message helpers; it is empty until the first FormMain is built.
		/// </summary>
		static string AppTitle = string.Empty;
        /// <summary>
        /// Set when the constructor fails, so the Load handler can close the window.
        /// </summary>
        private bool toClose = false;

		public FormMain()
		{
			//
			// Required for Windows Form Designer support
			//
            this.InitializeComponent();

			try
			{
                // Set before RefreshKeys so that an error box raised by a failed load already has
                // the window title as its caption.
                AppTitle = this.Text;
				this.RefreshKeys();
                // Runs only if the key list loaded without throwing.
                Logger.FileDelete();
			}
			catch (Exception ex)
			{
                DisplayException(ex);
                // Closing is deferred to FormMain_Load, which checks this flag.
                this.toClose = true;
                // An existing log gets two blank lines before the new entry; a new file starts
                // with it. Each entry is the time, the exception message and a row of 65
                // asterisks.
                if (System.IO.File.Exists("LicenseManager.log"))
                {
                    System.IO.File.AppendAllText("LicenseManager.log", "\r\n\r\n" + "Date Time : " + System.DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*',65));
                }
                else
                {
                    System.IO.File.WriteAllText("LicenseManager.log", "Date Time : " + System.DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));

                }
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are disposed only on an explicit Dispose, not during finalization.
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.btnCopyKeys = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.txtDetails = new System.Windows.Forms.TextBox();
            this.listVwKeys = new System.Windows.Forms.ListBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCopyKeys
            // 
            this.btnCopyKeys.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCopyKeys.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCopyKeys.Location = new System.Drawing.Point(270, 16);
            this.btnCopyKeys.Name = "btnCopyKeys";
            this.btnCopyKeys.Size = new System.Drawing.Size(128, 32);
            this.btnCopyKeys.TabIndex = 1;
            this.btnCopyKeys.Text = "&Copy Keys";
            this.btnCopyKeys.Click += new System.EventHandler(this.btnCopyKeys_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdd.Location = new System.Drawing.Point(270, 64);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(128, 32);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = "&Add Key";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRemove.Location = new System.Drawing.Point(270, 112);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(128, 32);
            this.btnRemove.TabIndex = 3;
            this.btnRemove.Text = "&Remove Key";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // txtDetails
            // 
            this.txtDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDetails.BackColor = System.Drawing.SystemColors.Info;
            this.txtDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDetails.Location = new System.Drawing.Point(16, 168);
            this.txtDetails.Multiline = true;
            this.txtDetails.Name = "txtDetails";
            this.txtDetails.ReadOnly = true;
            this.txtDetails.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDetails.Size = new System.Drawing.Size(384, 176);
            this.txtDetails.TabIndex = 4;
            this.txtDetails.TextChanged += new System.EventHandler(this.txtDetails_TextChanged);
            // 
            // listVwKeys
            // 
            this.listVwKeys.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listVwKeys.Location = new System.Drawing.Point(16, 16);
            this.listVwKeys.Name = "listVwKeys";
            this.listVwKeys.Size = new System.Drawing.Size(240, 121);
            this.listVwKeys.TabIndex = 5;
            this.listVwKeys.SelectedIndexChanged += new System.EventHandler(this.listVwKeys_SelectedIndexChanged);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar1,
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 336);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(416, 22);
            this.statusStrip1.TabIndex = 6;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(83, 13);
            this.toolStripProgressBar1.Visible = false;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // timer1
            // 
            this.timer1.Interval = 5000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FormMain
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(416, 358);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.listVwKeys);
            this.Controls.Add(this.txtDetails);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnCopyKeys);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormMain";
            this.Text = "Syncfusion License Manager";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Registered before Run so unhandled exceptions on the UI thread show the generic stop
			// message.
			Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
			Application.Run(new FormMain());
		}

		private void btnCopyKeys_Click(object sender, System.EventArgs e)
		{
			try
			{
				// With no key array, nothing is copied and the status label is left alone.
				if (this.values == null)
					return;
				string sCopyKey = string.Empty;
				// Each key is followed by CRLF, so keys A and B give "A\r\nB\r\n".
				foreach (string skey in this.values)
				{
					sCopyKey += skey;
					sCopyKey += "\r\n";					
				}
				// Clipboard access needs an STA thread, which the STAThread attribute on Main
				// provides.
				Clipboard.SetDataObject( sCopyKey );

				toolStripStatusLabel1.Text = "Keys Copied.";

			}
			catch (Exception ex)
			{
				DisplayException(ex);

				Logger.LogWriter(Logger.LogMessageFormat("Copying Product key", "Copy Key"));
				
				if (System.IO.File.Exists("LicenseManager.log"))
				{
                    System.IO.File.AppendAllText("LicenseManager.log", "\r\n\r\n" + "Date Time : " + System.DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
				}
				else
				{
                    System.IO.File.WriteAllText("LicenseManager.log", "Date Time : " + System.DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
				}
			}
		}

		private void listVwKeys_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // Saved so the catch block can put the working directory back after a failure.
            string sCurrentPath = Environment.CurrentDirectory;

			try
			{
				// Nothing is selected, for example after RefreshKeys clears the list.
				if (this.listVwKeys.SelectedItems.Count < 1)
					return;
				//sKey - Selected license key from the list
				string sKey = this.listVwKeys.SelectedItems[0].ToString();
				
				// Skipping the placeholder leaves the details box with its previous text.
				if (sKey == null || sKey == NoKeysFound || sKey == "")
                {
					return;
                }

				string info = "Unlock Key - " + sKey;

				// The diagnostic text is appended directly after "Unlock Key - " and the key, with
				// no separator.
				this.txtDetails.Text = info + this.licenseManager.GetKeyDiagnosticInformation(sKey);
			}
			catch (Exception ex)
			{		

				DisplayException(ex);
				Environment.CurrentDirectory = sCurrentPath;

				Logger.LogWriter(Logger.LogMessageFormat("View key Information", ex.StackTrace, "View Product Key information"));				

				if (System.IO.File.Exists("LicenseManager.log"))
				{
                    System.IO.File.AppendAllText("LicenseManager.log", "\r\n\r\n" + "Date Time : " + System.DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
				}
				else
				{
                    System.IO.File.WriteAllText("LicenseManager.log", "Date Time : " + System.DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
				}
			}
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
            string sCurrentPath = Environment.CurrentDirectory;

			try
			{

				// The dialog takes this window's icon and title; any result other than OK, such as
				// closing it, cancels the add.
				InputForm f = new InputForm();
				f.Icon = this.Icon;
				f.Text = this.Text;
				if (f.ShowDialog() != DialogResult.OK)
					return;

				// Blank or whitespace-only input returns without a message.
				string sKey = f.Key.Trim();
				if (sKey.Length == 0)
				{
					return;  
				}
				// Only text beginning with "@" and ending with "=" goes on; anything else gets the
				// warning box below.
				if (sKey.StartsWith("@") && sKey.EndsWith("="))
				{
					this.toolStripProgressBar1.Visible=true;
					this.toolStripProgressBar1.Maximum = 100;
					this.toolStripProgressBar1.Style = ProgressBarStyle.Continuous;
					toolStripStatusLabel1.Text = "Registering keys...";
					// With Maximum 100 and Step 25, the four PerformStep calls move the bar to 25,
					// 50, 75 and 100 before it is hidden.
					toolStripProgressBar1.Step = 25;					
					toolStripProgressBar1.PerformStep();
					// Reset to Default on success or in the outer catch.
					this.Cursor = Cursors.AppStarting;
					// The key is passed to AddKey before the install info is read, so it has
					// already been added if a later step throws.
					this.licenseManager.AddKey(sKey);
					// Resolved against the working directory, which is still the original one at
					// this point.
					string installInfoPath=@"../../Utilities/InstallInfoGenerator/InstallInfo.xml";
					XmlDocument doc = new XmlDocument();
					doc.Load(installInfoPath);
					// SelectSingleNode returns null for a missing element, so a missing node
					// throws here and reaches the outer catch.
					string minimalInstall=doc.SelectSingleNode("InstallInfo/EssentialStudios/MinimalInstall").InnerText;
					// Read before the generator runs so the nested block can write this value back
					// afterwards.
					string currentFramework=doc.SelectSingleNode("InstallInfo/CurrentTargetFrameworkVersion").InnerText;
					toolStripProgressBar1.PerformStep();
					Process objprocess = new Process();
					objprocess.StartInfo.FileName=@"../../Utilities/InstallInfoGenerator/InstallInfoGenerator.exe"; //Generation path
					// A MinimalInstall text of True gives the arguments "true reinstall".
					objprocess.StartInfo.Arguments=minimalInstall.ToLower() + " reinstall";
					objprocess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
					objprocess.StartInfo.UseShellExecute = false;
					objprocess.StartInfo.CreateNoWindow = true;
                    // From here on, relative paths, including installInfoPath in the nested block
                    // below, resolve from the generator's folder until the directory is restored.
                    Environment.CurrentDirectory = Path.GetDirectoryName(objprocess.StartInfo.FileName); //For resolving file contention

					toolStripProgressBar1.PerformStep();
					objprocess.Start();
					// Blocks the UI thread until the generator exits.
					objprocess.WaitForExit();
					objprocess.Dispose();

					// A failure while rewriting the framework value is logged but not shown, and
					// the add still finishes.
					try
					{
						XmlDocument doc1 = new XmlDocument();
						doc1.Load(installInfoPath);
						XmlNodeList tempnodeList = doc1.GetElementsByTagName("CurrentTargetFrameworkVersion");
						// Writes the value read before the run into the first
						// CurrentTargetFrameworkVersion element anywhere in the document.
						tempnodeList[0].InnerText = currentFramework;
						// Pauses the UI thread for two seconds before saving.
						Thread.Sleep(2000);
						doc1.Save(installInfoPath);
					}
					catch (Exception ex)
					{
                        Environment.CurrentDirectory = sCurrentPath;
						Logger.LogWriter(Logger.LogMessageFormat("Add new Obtavel Essentialstudio product Key", ex.StackTrace, "Add new Product Key"));
				
						if (System.IO.File.Exists("LicenseManager.log"))
						{
                            System.IO.File.AppendAllText("LicenseManager.log", "\r\n\r\n" + "Date Time : " + System.DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
						}
						else
						{
                            System.IO.File.WriteAllText("LicenseManager.log", "Date Time : " + System.DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
						}
					}
                    // Restored here too, so both the success path and the nested catch leave the
                    // original directory in place.
                    Environment.CurrentDirectory = sCurrentPath;
					Logger.LogWriter(Logger.LogMessageFormat("Add new Obtavel Essentialstudio product Key", "New Product key Added"));
						
					this.toolStripProgressBar1.PerformStep();
					this.Cursor = Cursors.Default;
					this.toolStripStatusLabel1.Text = "Done.";
					this.toolStripProgressBar1.Visible=false;
					// RefreshKeys selects the first key, which raises SelectedIndexChanged and
					// refreshes the details.
					this.RefreshKeys();
				}
				else
				{
					MessageBox.Show("Please enter the valid Syncfusion unlock key", "Syncfusion License Manager");
				}
			}
			catch (Exception ex)
			{
				DisplayException(ex);
                Environment.CurrentDirectory = sCurrentPath;
				Logger.LogWriter(Logger.LogMessageFormat("Add new Obtavel Essentialstudio product Key", ex.StackTrace, "Add new Product Key"));
				// Resets the cursor and status bar, because the success path may have stopped
				// before its own reset.
				this.Cursor = Cursors.Default;
				this.toolStripStatusLabel1.Text = "";
				this.toolStripProgressBar1.Visible=false;

				if (System.IO.File.Exists("LicenseManager.log"))
				{
                    System.IO.File.AppendAllText("LicenseManager.log", "\r\n\r\n" + "Date Time : " + System.DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
				}
				else
				{
                    System.IO.File.WriteAllText("LicenseManager.log", "Date Time : " + System.DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
				}
			}
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
            string sCurrentPath = Environment.CurrentDirectory;

			try
			{
				// Remove is disabled while only the placeholder is listed, so this needs one real
				// key selected.
				if (this.listVwKeys.SelectedItems.Count != 1)
					return;

				string sKey = this.listVwKeys.SelectedItems[0].ToString();
                				
				// Follows the same generator run as adding a key, but shows no progress and does
				// not restore the framework value.
				this.licenseManager.RemoveKey(sKey);

				Logger.LogWriter(Logger.LogMessageFormat("Remove Obtavel Essentialstudio product Key from Registry", "Remove existing Product Key"));
						
				string installInfoPath=@"../../Utilities/InstallInfoGenerator/InstallInfo.xml";
				XmlDocument doc = new XmlDocument();
				doc.Load(installInfoPath);
				string minimalInstall=doc.SelectSingleNode("InstallInfo/EssentialStudios/MinimalInstall").InnerText;
				string currentFramework=doc.SelectSingleNode("InstallInfo/CurrentTargetFrameworkVersion").InnerText;

				Process objprocess = new Process();
				objprocess.StartInfo.FileName=@"../../Utilities/InstallInfoGenerator/InstallInfoGenerator.exe"; //Generation path
				objprocess.StartInfo.Arguments=minimalInstall.ToLower() + " reinstall";
				objprocess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
				objprocess.StartInfo.UseShellExecute = false;
				objprocess.StartInfo.CreateNoWindow = true;
                Environment.CurrentDirectory = Path.GetDirectoryName(objprocess.StartInfo.FileName); //For resolving file contention

                objprocess.Start();
				objprocess.WaitForExit();
				objprocess.Dispose();
                // Restored before RefreshKeys so later relative paths resolve from the original
                // folder.
                Environment.CurrentDirectory = sCurrentPath;

				this.RefreshKeys();
				toolStripStatusLabel1.Text = "Key Removed.";
			}
			catch (Exception ex)
			{
				DisplayException(ex);
                Environment.CurrentDirectory = sCurrentPath;
				Logger.LogWriter(Logger.LogMessageFormat("Remove Obtavel Essentialstudio product Key from Registry", ex.StackTrace, "Remove existing Product Key"));
				
				if (System.IO.File.Exists("LicenseManager.log"))
				{
                    System.IO.File.AppendAllText("LicenseManager.log", "\r\n\r\n" + "Date Time : " + System.DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
				}
				else
				{
                    System.IO.File.WriteAllText("LicenseManager.log", "Date Time : " + System.DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
				}
			}
		}

		/// <summary>
		/// Rebuilds the list from GetAllKeys; a null result and an empty array both leave only the
		/// placeholder with copy and remove disabled.
		/// </summary>
		private void RefreshKeys()
		{
			this.listVwKeys.Items.Clear();

			this.values = this.licenseManager.GetAllKeys();

			if (this.values != null)
				foreach (string s in this.values)
					this.listVwKeys.Items.Add(s);

			if (this.listVwKeys.Items.Count == 0)
			{

				this.listVwKeys.Items.Add(NoKeysFound);
				this.btnCopyKeys.Enabled = false;
				this.btnRemove.Enabled = false;
				return;
			}

			this.btnCopyKeys.Enabled = true;
			this.btnRemove.Enabled = true;
			// Setting the index raises SelectedIndexChanged, which shows the first key's details.
			this.listVwKeys.SelectedIndex = 0;
		}

		/// <summary>
		/// Uses the Information icon by default.
		/// </summary>
		internal static void DisplayMessage(string message)
		{
			DisplayMessage(message, MessageBoxIcon.Information);
		}

		internal static void DisplayMessage(string message, MessageBoxIcon icon)
		{
			// Has no owner window and uses AppTitle as the caption.
			MessageBox.Show(null, message, AppTitle, MessageBoxButtons.OK, icon);
		}

		internal static void DisplayException(Exception ex)
		{
			string msg = string.Empty;

			// Only ApplicationException messages reach the user; any other exception shows fixed
			// text, and callers write its message to the log.
			if (ex is ApplicationException)
				msg = string.Format("Error: {0}", ex.Message);
			else
				msg = "An unknown error occured when performing the requested operation";

			MessageBox.Show(null, msg, AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
		}

		/// <summary>
		/// The exception in e is not shown; the user sees only a fixed message.
		/// </summary>
		static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			DisplayMessage("An error occured when performing the requested operation", MessageBoxIcon.Stop);
		}

		private void FormMain_Load(object sender, System.EventArgs e)
		{
            // Closes at once when the constructor failed.
            if (this.toClose == true)
            {
                this.Close();
            }
			this.toolStripStatusLabel1.Text = "Ready";
			this.timer1.Start();
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			this.toolStripStatusLabel1.Text = "Ready";
		}

		private void txtDetails_TextChanged(object sender, System.EventArgs e)
		{
		}
	}
}
