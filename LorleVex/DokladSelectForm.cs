/*
 * Presents a borderless menu from which the logged-in user picks a kind of document. The
 * constructor keeps the user and shows its name in the status bar. Each of the three main buttons
 * opens another form modally with that user and disposes it afterwards. The back button and Escape
 * both close the menu.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LorleVex
{
	public class DokladSelectForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Set once in the constructor and passed unchanged to every form opened from this menu.
        /// </summary>
        private UserObject _user;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.prijemBtn = new System.Windows.Forms.Button();
            this.prevodBtn = new System.Windows.Forms.Button();
            this.backBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.statusLabel = new System.Windows.Forms.Label();
            this.uniBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // prijemBtn
            // 
            this.prijemBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.prijemBtn.Location = new System.Drawing.Point(48, 36);
            this.prijemBtn.Name = "prijemBtn";
            this.prijemBtn.Size = new System.Drawing.Size(148, 43);
            this.prijemBtn.TabIndex = 0;
            this.prijemBtn.Text = "Příjem na hlavní";
            this.prijemBtn.Click += new System.EventHandler(this.prijemBtn_Click);
            this.prijemBtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESC_KeyDown);
            // 
            // prevodBtn
            // 
            this.prevodBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.prevodBtn.Location = new System.Drawing.Point(48, 85);
            this.prevodBtn.Name = "prevodBtn";
            this.prevodBtn.Size = new System.Drawing.Size(148, 43);
            this.prevodBtn.TabIndex = 1;
            this.prevodBtn.Text = "Převod na pick-up";
            this.prevodBtn.Click += new System.EventHandler(this.prevodBtn_Click);
            this.prevodBtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESC_KeyDown);
            // 
            // backBtn
            // 
            this.backBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.backBtn.Location = new System.Drawing.Point(3, 242);
            this.backBtn.Name = "backBtn";
            this.backBtn.Size = new System.Drawing.Size(77, 32);
            this.backBtn.TabIndex = 3;
            this.backBtn.Text = "< Zpět";
            this.backBtn.Click += new System.EventHandler(this.backBtn_Click);
            this.backBtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESC_KeyDown);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(238, 25);
            this.label1.Text = "Doklady";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // statusLabel
            // 
            this.statusLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.statusLabel.BackColor = System.Drawing.Color.Black;
            this.statusLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.statusLabel.Location = new System.Drawing.Point(0, 277);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(238, 18);
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // uniBtn
            // 
            this.uniBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.uniBtn.Location = new System.Drawing.Point(48, 134);
            this.uniBtn.Name = "uniBtn";
            this.uniBtn.Size = new System.Drawing.Size(148, 43);
            this.uniBtn.TabIndex = 2;
            this.uniBtn.Text = "Další doklady";
            this.uniBtn.Click += new System.EventHandler(this.uniBtn_Click);
            this.uniBtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESC_KeyDown);
            // 
            // DokladSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.ClientSize = new System.Drawing.Size(238, 295);
            this.Controls.Add(this.uniBtn);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.backBtn);
            this.Controls.Add(this.prevodBtn);
            this.Controls.Add(this.prijemBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DokladSelectForm";
            this.Text = "DokladSelectForm";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESC_KeyDown);
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.Button prijemBtn;
        private System.Windows.Forms.Button prevodBtn;
        private System.Windows.Forms.Button backBtn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Button uniBtn;        
        public DokladSelectForm(UserObject login)
		{
			//
			// Required for Windows Form Designer support
			//
            _user = login;
			InitializeComponent();
            // Must follow InitializeComponent, which creates the label; a null login throws here.
            statusLabel.Text = "Přihlášen: " + _user.UserName;
		}        

        /// <summary>
        /// Tlačítko "Zpět"
        /// </summary>
        private void backBtn_Click(object sender, System.EventArgs e)
        {            
            this.Close();
        }
        private void prijemBtn_Click(object sender, EventArgs e)
        {
            DokladForm dF = new DokladForm(_user, DokladForm.PRIJEMKA, -1);
            // ShowDialog blocks until the document screen closes, so this menu stays open beneath
            // it.
            dF.ShowDialog();
            // Needed because a form shown with ShowDialog is not disposed when it closes.
            dF.Dispose();
        }
        private void prevodBtn_Click(object sender, EventArgs e)
        {
            // Follows the same flow as the receipt button; only the document-type constant
            // differs, and -1 is passed in both.
            DokladForm dF = new DokladForm(_user, DokladForm.PREVODKA, -1);
            dF.ShowDialog();
            dF.Dispose();
        }
        /// <summary>
        /// Hooked to the buttons as well as the form, since KeyPreview is not set and keys reach
        /// the focused button, not the form. Escape closes, like the back button.
        /// </summary>
        private void ESC_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch(e.KeyCode)
            {                
                case System.Windows.Forms.Keys.Escape:
                    this.Close();
                    break;
            }
        }

        private void uniBtn_Click(object sender, EventArgs e)
        {
            // Opens a separate selection form, which receives the user but no type constant.
            DokladyTempSelectForm dtF = new DokladyTempSelectForm(_user);
            dtF.ShowDialog();
            dtF.Dispose();
        }
	}
}
