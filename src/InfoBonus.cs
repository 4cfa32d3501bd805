/*
 * A modal activation wizard. The customer first enters a name and email, and the server is asked
 * to send a registration code. The customer then pastes that code, which is checked and registered
 * against this machine's network adapter MAC address. GetLicKey shows the form and returns licKey:
 * the MAC address on success, empty after Close, or null if the window is closed another way.
 * Three group boxes share one spot, and curPanel records which one is showing so the Next and Prev
 * handlers know what to do.
 */
using System.Resources;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System;
using SecurityLic;
using SysBasic;

namespace BridaRex
{
	public class InfoBonus: Form
	{
		/// <summary>
		/// Read by the Next and Prev handlers to pick their action; only ShowPanel changes it.
		/// </summary>
		private RegPanel curPanel;
		private string licKey;
		private string prodCode;
		private string softName;
		private IContainer components;

		private PictureBox picSide;
		private GroupBox grpRegCode;
		private Button btnNext;
		private Button btnClose;
		private Label lblRegCode1;
		private Label lblRegPrompt;
		private TextBox txtRegCode;
		private Button btnPrev;
		private GroupBox grpInfo;
		private Label lblInfo;
		private GroupBox grpYourDet;
		private Label lblFeedCust;
		private Label lblEmail;
		private Label lblName;
		private TextBox txtEmail;
		private TextBox txtName;
		private ErrorProvider err;
		private Label lblErr;
		
		public InfoBonus(string softID, string softwareName)
		{
			prodCode = softID;
			softName = softwareName;

			this.curPanel = RegPanel.pnlNone;
			
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();		

			this.Text = "Activate " + softwareName;
			
			this.ShowPanel(RegPanel.pnlGetCustInfo);
			
		}
		
		internal string GetLicKey()
		{
			// Blocks until the form closes, so licKey holds whatever the handlers left in it.
			this.ShowDialog();
			return this.licKey;
		}
		
		public void ShowPanel(RegPanel panel)
		{
			// Both buttons are re-enabled first, so each case only has to disable what it hides;
			// pnlNone matches no case but is still recorded.
			this.btnNext.Enabled = true;
			this.btnPrev.Enabled = true;
			
			switch(panel)
			{
				case RegPanel.pnlGetRegCode:
					SetPanel(this.grpRegCode);
					break;
				case RegPanel.pnlGetCustInfo:
					this.SetPanel(this.grpYourDet);
					this.btnPrev.Enabled = false;
					break;
				case RegPanel.pnlInvalid:
					this.SetInvalidInfo();
					this.SetPanel(this.grpInfo);			
					this.btnNext.Enabled = false;
					break;
			}
			this.curPanel = panel;
		}
		
		private void SetInvalidInfo()
		{
			this.lblInfo.Text = "The registration code you typed could not be verified, or is not open.\n\n";
			this.lblInfo.Text += "The registration code has been sent to you via Email, which can sometimes take time. Please wait for the email to arrive.\n\n";
			this.lblInfo.Text += "If you aren't getting the registration code or are having a problem registering and activating your software, please contact Customer Support.\n\n";
			this.lblInfo.Text += "Contact Customer Support:\n\n";
			this.lblInfo.Text += "URL : http://vendor-help.example/support";
		}
		
		/// <summary>
		/// The designer leaves the registration-code and info groups at small sizes and scattered
		/// spots, for example 81x49 at (12,80), so each shown group is resized to 430x217 at
		/// (135,6).
		/// </summary>
		private void SetPanel(GroupBox group)
		{
			this.grpInfo.Visible = false;
			this.grpRegCode.Visible = false;
			this.grpYourDet.Visible = false;
			lblErr.Text = "";
			
			group.Location = new Point(135, 6);
			group.Size = new Size(430, 217);
			group.Visible = true;
		}
		
		private void btnNext_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				this.err.Clear();
				lblErr.Text = "";
				if (this.curPanel == RegPanel.pnlGetRegCode)
				{
					if (this.ValidateRegCode())
					{
						try
						{
							// A false result means the code is unknown or not open, which leads to
							// the invalid panel rather than an error message.
							bool bCheckRegCode = PublicSys.IsSaleOpen(this.txtRegCode.Text);
							if (bCheckRegCode)
							{
								string decryptKey = this.RegisterSoftware();
								if (!string.IsNullOrEmpty(decryptKey))
								{
									this.licKey = decryptKey;
									this.Close();
								}
								else
								{
									this.ShowError(this.btnNext, "Error updating order.");
									return;
								}
							}
							else {
								this.ShowPanel(RegPanel.pnlInvalid);
							}
						}
						catch (Exception)
						{
							// Any failure while checking or registering is shown in the error
							// label, so the WebException handler below only sees the
							// customer-details path.
							this.ShowError(this.btnNext, "Error reaching server!");
						}
					}
					return;
				}
				else if (this.curPanel == RegPanel.pnlGetCustInfo)
				{
					if (this.ValidateCustInfo())
					{
						// The wizard moves on only if the server reports that the code was
						// created.
						if (SendRegCode())
							this.ShowPanel(RegPanel.pnlGetRegCode);				
					}
				}
			}
			catch (System.Net.WebException ex)
			{
				MessageBox.Show(this,ex.Message,"Error occurred",MessageBoxButtons.OK, MessageBoxIcon.Hand,MessageBoxDefaultButton.Button1);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		
		private bool ValidateRegCode()
		{
			if (!string.IsNullOrEmpty(this.txtRegCode.Text))
			{
				return true;
			}
			ShowError(this.txtRegCode, "Please type your Order/Registration code.");
			return false;
		}
		
		private string RegisterSoftware()
		{
			string macAdd = "";
			Security sec = new Security(Globals.GoodCode);
			
			// The MAC address is sent with the order details, and on success it becomes the
			// returned license key.
			macAdd =SysBasic.SysBasic.GetNetworkAdapterDetail().MACAddress;
			bool v = PublicSys.RegisterSoftware(macAdd, this.txtRegCode.Text,this.prodCode,this.txtName.Text,this.txtEmail.Text);
			if (v)
			{
				return macAdd;
			}
			return "";
		}
		
		private bool SendRegCode()
		{
			Security sec = new Security(Globals.GoodCode);
			return PublicSys.CreateBonusCode(this.txtName.Text, this.txtEmail.Text, this.prodCode);
		}

		private bool ValidateCustInfo()
		{
			bool valid = true;
			
			// Both fields are checked so both get error icons; the label and focus end on the last
			// one, the email field when both are empty.
			if (string.IsNullOrEmpty(this.txtName.Text))
			{
				ShowError(this.txtName, "Please type your name.");
				valid = false;
			}
			if (string.IsNullOrEmpty(this.txtEmail.Text))
			{
				ShowError(this.txtEmail, "Please type your email address.");
				valid = false;
			}
			return valid;
		}
		
		private void ShowError(Control control, string error)
		{
			lblErr.Text = error;
			control.Focus();
			lblErr.Visible = true;
			this.err.SetError(control, error);
		}
		
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// Empty rather than null lets callers tell an explicit Close from closing the window
			// another way.
			this.licKey ="";
			Close();
		}
		
		private void btnPrev_Click(object sender, System.EventArgs e)
		{
			// Both the code and invalid panels return to customer details, so a rejected code
			// restarts from requesting a new one.
			if (this.curPanel == RegPanel.pnlGetRegCode)
			{
				ShowPanel(RegPanel.pnlGetCustInfo);
				return;
			}
			if (this.curPanel == RegPanel.pnlInvalid )
			{
				ShowPanel(RegPanel.pnlGetCustInfo);
			}
		}
		#region Windows Form Designer generated code

		/**
		 * Clean up any resources being used.
		 */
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

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfoBonus));
            this.picSide = new System.Windows.Forms.PictureBox();
            this.grpRegCode = new System.Windows.Forms.GroupBox();
            this.lblRegPrompt = new System.Windows.Forms.Label();
            this.txtRegCode = new System.Windows.Forms.TextBox();
            this.lblRegCode1 = new System.Windows.Forms.Label();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnPrev = new System.Windows.Forms.Button();
            this.grpInfo = new System.Windows.Forms.GroupBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.grpYourDet = new System.Windows.Forms.GroupBox();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.lblFeedCust = new System.Windows.Forms.Label();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.lblErr = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picSide)).BeginInit();
            this.grpRegCode.SuspendLayout();
            this.grpInfo.SuspendLayout();
            this.grpYourDet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
            this.SuspendLayout();
            // 
            // picSide
            // 
            this.picSide.Image = ((System.Drawing.Image)(resources.GetObject("picSide.Image")));
            this.picSide.Location = new System.Drawing.Point(2, 4);
            this.picSide.Name = "picSide";
            this.picSide.Size = new System.Drawing.Size(127, 254);
            this.picSide.TabIndex = 0;
            this.picSide.TabStop = false;
            // 
            // grpRegCode
            // 
            this.grpRegCode.Controls.Add(this.lblRegPrompt);
            this.grpRegCode.Controls.Add(this.txtRegCode);
            this.grpRegCode.Controls.Add(this.lblRegCode1);
            this.grpRegCode.Location = new System.Drawing.Point(12, 80);
            this.grpRegCode.Name = "grpRegCode";
            this.grpRegCode.Size = new System.Drawing.Size(81, 49);
            this.grpRegCode.TabIndex = 1;
            this.grpRegCode.TabStop = false;
            this.grpRegCode.Text = "Enter Registration/Order Code";
            // 
            // lblRegPrompt
            // 
            this.lblRegPrompt.AutoSize = true;
            this.lblRegPrompt.Location = new System.Drawing.Point(13, 140);
            this.lblRegPrompt.Name = "lblRegPrompt";
            this.lblRegPrompt.Size = new System.Drawing.Size(156, 13);
            this.lblRegPrompt.TabIndex = 2;
            this.lblRegPrompt.Text = "Paste your license code here : -";
            // 
            // txtRegCode
            // 
            this.txtRegCode.Location = new System.Drawing.Point(16, 156);
            this.txtRegCode.Name = "txtRegCode";
            this.txtRegCode.Size = new System.Drawing.Size(380, 20);
            this.txtRegCode.TabIndex = 1;
            // 
            // lblRegCode1
            // 
            this.lblRegCode1.Location = new System.Drawing.Point(13, 41);
            this.lblRegCode1.Name = "lblRegCode1";
            this.lblRegCode1.Size = new System.Drawing.Size(405, 76);
            this.lblRegCode1.TabIndex = 0;
            this.lblRegCode1.Text = resources.GetString("lblRegCode1.Text");
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(224, 228);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(81, 33);
            this.btnNext.TabIndex = 2;
            this.btnNext.Text = "&Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(484, 226);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(81, 33);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.Location = new System.Drawing.Point(135, 228);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(81, 33);
            this.btnPrev.TabIndex = 4;
            this.btnPrev.Text = "&Prev";
            this.btnPrev.UseVisualStyleBackColor = true;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // grpInfo
            // 
            this.grpInfo.Controls.Add(this.lblInfo);
            this.grpInfo.Location = new System.Drawing.Point(28, 158);
            this.grpInfo.Name = "grpInfo";
            this.grpInfo.Size = new System.Drawing.Size(46, 39);
            this.grpInfo.TabIndex = 5;
            this.grpInfo.TabStop = false;
            this.grpInfo.Text = "Information";
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(16, 25);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(395, 165);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = resources.GetString("lblInfo.Text");
            // 
            // grpYourDet
            // 
            this.grpYourDet.Controls.Add(this.txtEmail);
            this.grpYourDet.Controls.Add(this.txtName);
            this.grpYourDet.Controls.Add(this.lblEmail);
            this.grpYourDet.Controls.Add(this.lblName);
            this.grpYourDet.Controls.Add(this.lblFeedCust);
            this.grpYourDet.Location = new System.Drawing.Point(135, 4);
            this.grpYourDet.Name = "grpYourDet";
            this.grpYourDet.Size = new System.Drawing.Size(430, 221);
            this.grpYourDet.TabIndex = 6;
            this.grpYourDet.TabStop = false;
            this.grpYourDet.Text = "Your Details";
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(59, 136);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(230, 20);
            this.txtEmail.TabIndex = 6;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(59, 110);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(230, 20);
            this.txtName.TabIndex = 5;
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.Location = new System.Drawing.Point(19, 139);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(38, 13);
            this.lblEmail.TabIndex = 2;
            this.lblEmail.Text = "&Email :";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(16, 112);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(41, 13);
            this.lblName.TabIndex = 1;
            this.lblName.Text = "&Name :";
            // 
            // lblFeedCust
            // 
            this.lblFeedCust.Location = new System.Drawing.Point(20, 28);
            this.lblFeedCust.Name = "lblFeedCust";
            this.lblFeedCust.Size = new System.Drawing.Size(405, 61);
            this.lblFeedCust.TabIndex = 0;
            this.lblFeedCust.Text = "Please fill in your Email id, and your name to proceed.\r\n\r\nYour license key requi" +
                "red to activate the software will be sent to the Email ID you specify, so make " +
                "sure you fill in a valid Email address.";
            // 
            // err
            // 
            this.err.ContainerControl = this;
            // 
            // lblErr
            // 
            this.lblErr.ForeColor = System.Drawing.Color.Maroon;
            this.lblErr.Location = new System.Drawing.Point(313, 228);
            this.lblErr.Name = "lblErr";
            this.lblErr.Size = new System.Drawing.Size(165, 33);
            this.lblErr.TabIndex = 10;
            // 
            // InfoBonus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(572, 263);
            this.Controls.Add(this.grpYourDet);
            this.Controls.Add(this.lblErr);
            this.Controls.Add(this.grpInfo);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.grpRegCode);
            this.Controls.Add(this.picSide);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InfoBonus";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Info";
            ((System.ComponentModel.ISupportInitialize)(this.picSide)).EndInit();
            this.grpRegCode.ResumeLayout(false);
            this.grpRegCode.PerformLayout();
            this.grpInfo.ResumeLayout(false);
            this.grpYourDet.ResumeLayout(false);
            this.grpYourDet.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            this.ResumeLayout(false);
        }
			#endregion

		public enum RegPanel
		{
			pnlNone,
			pnlGetRegCode,
			pnlGetCustInfo,
			pnlInvalid
		}
	}
}
