/*
 * Asks for a user name and password, looks them up in VTbUzivatele and hands the result back
 * through the public fields back and user, which the caller reads after ShowDialog. A match fills
 * a new UserObject with the row's ID and name, clears back and closes the form, while a miss shows
 * a warning and keeps the form open. Closing by the back button, Escape or any other way leaves
 * user as the constructor set it. Program.Main starts the main menu only when back is false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace LorleVex
{
    /// <summary>
    /// Sign-in against VTbUzivatele. back stays true unless a user was found, so any way out other
    /// than a good sign-in counts as back; at the start that leaves the program.
    /// </summary>
    public class LoginForm : Form
    {
        private System.ComponentModel.IContainer components;
        Label titleLabel;
        Label statusLabel;
        Label label1;
        Label label2;
        TextBox userTextBox;
        TextBox passwordTextBox;
        Button okBtn;
        Button backBtn;

        public bool back;
        public UserObject user;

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
            this.titleLabel = new System.Windows.Forms.Label();
            this.statusLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.userTextBox = new System.Windows.Forms.TextBox();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.okBtn = new System.Windows.Forms.Button();
            this.backBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.titleLabel.BackColor = System.Drawing.Color.Black;
            this.titleLabel.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.titleLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.titleLabel.Location = new System.Drawing.Point(0, 0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(238, 25);
            this.titleLabel.Text = "Přihlášení";
            this.titleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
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
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(13, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 20);
            this.label1.Text = "Jméno";
            // 
            // userTextBox
            // 
            this.userTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.userTextBox.Location = new System.Drawing.Point(93, 42);
            this.userTextBox.Name = "userTextBox";
            this.userTextBox.Size = new System.Drawing.Size(128, 26);
            this.userTextBox.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(13, 85);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 20);
            this.label2.Text = "Heslo";
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.passwordTextBox.Location = new System.Drawing.Point(93, 82);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.PasswordChar = '*';
            this.passwordTextBox.Size = new System.Drawing.Size(128, 26);
            this.passwordTextBox.TabIndex = 1;
            // 
            // okBtn
            // 
            this.okBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.okBtn.Location = new System.Drawing.Point(158, 242);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(77, 32);
            this.okBtn.TabIndex = 2;
            this.okBtn.Text = "OK";
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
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
            // 
            // LoginForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.ClientSize = new System.Drawing.Size(238, 295);
            this.Controls.Add(this.backBtn);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.userTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.titleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "LoginForm";
            this.Text = "LorleVex";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Enter_KeyDown);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// start tells the sign-in at the start, where back leaves the program, from the one in
        /// the menu, where back keeps login as the user.
        /// </summary>
        public LoginForm(UserObject login, bool start)
        {
            InitializeComponent();
            user = login;
            back = true;
            backBtn.Text = start ? "Konec" : "< Zpět";
            statusLabel.Text = login == null ? "" : "Přihlášen: " + login.UserName;
        }

        void okBtn_Click(object sender, EventArgs e)
        {
            SqlParameter[] sqlParams = new SqlParameter[2];
            sqlParams[0] = new SqlParameter("@UserName", userTextBox.Text);
            sqlParams[1] = new SqlParameter("@Heslo", passwordTextBox.Text);
            // The name and password go in as SQL parameters, not as part of the query text, and
            // TOP(1) keeps only the first row if several rows match.
            DataTable table = SqlHelper.Query("SELECT TOP(1) ID, UserName FROM VTbUzivatele WHERE UserName = @UserName AND Heslo = @Heslo", sqlParams);
            // A null result is handled like an empty one, so a failed query shows the same warning
            // as a wrong password.
            if (table == null || table.Rows.Count < 1)
            {
                MessageBox.Show("Chybné jméno nebo heslo!", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Only the password is cleared, so the user name stays for the next try.
                passwordTextBox.Text = string.Empty;
                passwordTextBox.Focus();
                return;
            }
            user = new UserObject();
            user.Id = Convert.ToInt32(table.Rows[0]["ID"]);
            user.UserName = table.Rows[0]["UserName"].ToString();
            back = false;
            this.Close();
        }

        void backBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// KeyPreview is on: Enter signs in, Escape goes back.
        /// </summary>
        void Enter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                okBtn_Click(sender, e);
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }
    }
}
