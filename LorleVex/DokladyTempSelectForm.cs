/*
 * Lists the rows of DokladyConfig by name. On Vybrat or Enter it opens DokladForm modally for the
 * highlighted row, passing that row's RefDokladType and ID. The list stays open afterwards, so
 * another template can be chosen. The loaded table is kept in _temp because the list index maps
 * straight onto its rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace LorleVex
{
    /// <summary>
    /// "Další doklady": the document templates of DokladyConfig in the base database; the chosen
    /// one opens DokladForm with its type and warehouses.
    /// </summary>
    public class DokladyTempSelectForm : Form
    {
        private System.ComponentModel.IContainer components;
        Label titleLabel;
        Label statusLabel;
        ListBox tempListBox;
        Button backBtn;
        Button okBtn;

        UserObject _user;
        DataTable _temp;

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
            this.tempListBox = new System.Windows.Forms.ListBox();
            this.backBtn = new System.Windows.Forms.Button();
            this.okBtn = new System.Windows.Forms.Button();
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
            this.titleLabel.Text = "Další doklady";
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
            // tempListBox
            // 
            this.tempListBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.tempListBox.Location = new System.Drawing.Point(3, 29);
            this.tempListBox.Name = "tempListBox";
            this.tempListBox.Size = new System.Drawing.Size(232, 206);
            this.tempListBox.TabIndex = 0;
            // 
            // backBtn
            // 
            this.backBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.backBtn.Location = new System.Drawing.Point(3, 242);
            this.backBtn.Name = "backBtn";
            this.backBtn.Size = new System.Drawing.Size(77, 32);
            this.backBtn.TabIndex = 2;
            this.backBtn.Text = "< Zpět";
            this.backBtn.Click += new System.EventHandler(this.backBtn_Click);
            // 
            // okBtn
            // 
            this.okBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.okBtn.Location = new System.Drawing.Point(158, 242);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(77, 32);
            this.okBtn.TabIndex = 1;
            this.okBtn.Text = "Vybrat";
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // DokladyTempSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.ClientSize = new System.Drawing.Size(238, 295);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.backBtn);
            this.Controls.Add(this.tempListBox);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.titleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "DokladyTempSelectForm";
            this.Text = "DokladyTempSelectForm";
            this.Load += new System.EventHandler(this.DokladyTempSelectForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Enter_KeyDown);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The user is stored before the form is built and is shown in the status bar. It is passed
        /// on to every DokladForm opened from here.
        /// </summary>
        public DokladyTempSelectForm(UserObject login)
        {
            _user = login;
            InitializeComponent();
            statusLabel.Text = "Přihlášen: " + _user.UserName;
        }

        void DokladyTempSelectForm_Load(object sender, EventArgs e)
        {
            tempListBox.DisplayMember = "Nazev";
            tempListBox.ValueMember = "ID";
            // ConfigQuery returns null on an error, and the list then stays empty.
            _temp = SqlHelper.ConfigQuery("SELECT ID, Nazev, RefDokladType FROM DokladyConfig ORDER BY ID", new SqlParameter[0]);
            tempListBox.DataSource = _temp;
        }

        void okBtn_Click(object sender, EventArgs e)
        {
            if (tempListBox.SelectedIndex < 0)
                return;
            // The list is bound to _temp in ID order, so list index 2 is row 2 of the table.
            DataRow row = _temp.Rows[tempListBox.SelectedIndex];
            DokladForm dF = new DokladForm(_user, Convert.ToInt32(row["RefDokladType"]), Convert.ToInt32(row["ID"]));
            dF.ShowDialog();
            // ShowDialog does not dispose the form on close, so its resources are freed here once
            // the dialog returns.
            dF.Dispose();
        }

        void backBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// KeyPreview is set, so Enter and Escape reach this handler whichever control has focus.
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
