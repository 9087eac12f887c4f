/*
 * Shows the signed-in user's name in the status bar and opens each work screen as a modal dialog,
 * handing it the current user and disposing it once it closes. Only the login button can replace
 * the user, and later screens then get the new one. On load, the form shows the assembly version
 * and puts focus on the first button.
 */
using System.Windows.Forms;
using System.Drawing;
using System;

namespace LorleVex
{
    /// <summary>
    /// Main menu. It holds the signed-in user and passes it to every screen it opens.
    /// </summary>
    public class MainMenuForm : Form
    {
        private System.ComponentModel.IContainer components;
        Button infoBtn;
        Button exitBtn;
        Button pickUpBtn;
        Button dokladyBtn;
        Label label1;
        Label statusLabel;
        Button invBtn;
        Button loginBtn;


        /// <summary>
        /// Set by the constructor and replaced only in loginBtn_Click; each screen gets the value
        /// held at the moment its button is clicked.
        /// </summary>
        UserObject _user;
        Button umisteniBtn;
        Label versionLabel;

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
            this.infoBtn = new System.Windows.Forms.Button();
            this.exitBtn = new System.Windows.Forms.Button();
            this.pickUpBtn = new System.Windows.Forms.Button();
            this.dokladyBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.statusLabel = new System.Windows.Forms.Label();
            this.invBtn = new System.Windows.Forms.Button();
            this.loginBtn = new System.Windows.Forms.Button();
            this.umisteniBtn = new System.Windows.Forms.Button();
            this.versionLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // infoBtn
            // 
            this.infoBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.infoBtn.Location = new System.Drawing.Point(3, 37);
            this.infoBtn.Name = "infoBtn";
            this.infoBtn.Size = new System.Drawing.Size(107, 42);
            this.infoBtn.TabIndex = 0;
            this.infoBtn.Text = "Info o zásobě";
            this.infoBtn.Click += new System.EventHandler(this.infoBtn_Click);
            // 
            // exitBtn
            // 
            this.exitBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.exitBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.exitBtn.Location = new System.Drawing.Point(3, 242);
            this.exitBtn.Name = "exitBtn";
            this.exitBtn.Size = new System.Drawing.Size(77, 32);
            this.exitBtn.TabIndex = 5;
            this.exitBtn.Text = "Konec";
            this.exitBtn.Click += new System.EventHandler(this.exitBtn_Click);
            // 
            // pickUpBtn
            // 
            this.pickUpBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.pickUpBtn.Location = new System.Drawing.Point(128, 37);
            this.pickUpBtn.Name = "pickUpBtn";
            this.pickUpBtn.Size = new System.Drawing.Size(107, 42);
            this.pickUpBtn.TabIndex = 1;
            this.pickUpBtn.Text = "Pick-up list";
            this.pickUpBtn.Click += new System.EventHandler(this.pickUpBtn_Click);
            // 
            // dokladyBtn
            // 
            this.dokladyBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.dokladyBtn.Location = new System.Drawing.Point(3, 85);
            this.dokladyBtn.Name = "dokladyBtn";
            this.dokladyBtn.Size = new System.Drawing.Size(107, 43);
            this.dokladyBtn.TabIndex = 2;
            this.dokladyBtn.Text = "Doklady";
            this.dokladyBtn.Click += new System.EventHandler(this.dokladyBtn_Click);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(238, 25);
            this.label1.Text = "Hlavní menu";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // statusLabel
            // 
            this.statusLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.statusLabel.BackColor = System.Drawing.Color.Black;
            this.statusLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.statusLabel.Location = new System.Drawing.Point(0, 277);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(238, 18);
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // invBtn
            // 
            this.invBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.invBtn.Location = new System.Drawing.Point(128, 85);
            this.invBtn.Name = "invBtn";
            this.invBtn.Size = new System.Drawing.Size(107, 43);
            this.invBtn.TabIndex = 3;
            this.invBtn.Text = "Inventura";
            this.invBtn.Click += new System.EventHandler(this.invBtn_Click);
            // 
            // loginBtn
            // 
            this.loginBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.loginBtn.Location = new System.Drawing.Point(158, 242);
            this.loginBtn.Name = "loginBtn";
            this.loginBtn.Size = new System.Drawing.Size(77, 32);
            this.loginBtn.TabIndex = 4;
            this.loginBtn.Text = "Přihlásit";
            this.loginBtn.Click += new System.EventHandler(this.loginBtn_Click);
            // 
            // umisteniBtn
            // 
            this.umisteniBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.umisteniBtn.Location = new System.Drawing.Point(3, 134);
            this.umisteniBtn.Name = "umisteniBtn";
            this.umisteniBtn.Size = new System.Drawing.Size(107, 43);
            this.umisteniBtn.TabIndex = 7;
            this.umisteniBtn.Text = "Umístění";
            this.umisteniBtn.Click += new System.EventHandler(this.umisteniBtn_Click);
            // 
            // versionLabel
            // 
            this.versionLabel.Location = new System.Drawing.Point(92, 254);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(55, 20);
            this.versionLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // MainMenuForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.ClientSize = new System.Drawing.Size(238, 295);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.umisteniBtn);
            this.Controls.Add(this.loginBtn);
            this.Controls.Add(this.invBtn);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dokladyBtn);
            this.Controls.Add(this.pickUpBtn);
            this.Controls.Add(this.exitBtn);
            this.Controls.Add(this.infoBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MainMenuForm";
            this.Text = "LorleVex";
            this.Load += new System.EventHandler(this.MainMenuForm_Load);
            this.ResumeLayout(false);

        }


        /// <summary>
        /// login must not be null, because its UserName is read straight away.
        /// </summary>
        public MainMenuForm(UserObject login)
        {
            _user = login;
            // The controls exist only after this call, so statusLabel can be written only from
            // here on.
            InitializeComponent();
            statusLabel.Text = "Přihlášen: " + _user.UserName;
        }

        void exitBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        void pickUpBtn_Click(object sender, EventArgs e)
        {
            PickUpListForm pu = new PickUpListForm(_user);            
            // Each screen is modal, so the menu waits until it is closed.
            pu.ShowDialog();
            pu.Dispose();
        }

        void dokladyBtn_Click(object sender, EventArgs e)
        {
            DokladSelectForm doklady = new DokladSelectForm(_user);
            doklady.ShowDialog();
            doklady.Dispose();
        }

        void invBtn_Click(object sender, EventArgs e)
        {
            InvSelectForm inv = new InvSelectForm(_user);            
            inv.ShowDialog();
            inv.Dispose();
        }

        void loginBtn_Click(object sender, EventArgs e)
        {
            LoginForm loginForm = new LoginForm(_user, false);
            loginForm.ShowDialog();
            loginForm.Dispose();
            // The user changes only when the login form was not left with back; otherwise the
            // previous user stays.
            if (!loginForm.back)
            {
                _user = loginForm.user;
                statusLabel.Text = "Přihlášen: " + _user.UserName;
            }
        }

        void infoBtn_Click(object sender, EventArgs e)
        {
            InfoForm info = new InfoForm(_user);            
            info.ShowDialog();
            info.Dispose();
        }

        void MainMenuForm_Load(object sender, EventArgs e)
        {
            System.Version ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            versionLabel.Text = "v" + ver.ToString();
            // Focus is set here rather than in the constructor, so the first button is active once
            // the form is shown.
            infoBtn.Focus();
        }

        void umisteniBtn_Click(object sender, EventArgs e)
        {
            // The location screen gets the user at the time of the click, like the other screens.
            UmisteniSkladForm umisteni = new UmisteniSkladForm(_user);
            umisteni.ShowDialog();
            umisteni.Dispose();
        }
    }
}
