/*
 * Looks up an EAN in SKz across all warehouses and prints a two-line entry for each warehouse in
 * the white panel. A lookup runs on OK, on Enter anywhere in the form, or on a scan. The shared
 * GenericScanner event is subscribed on Load and unsubscribed on Closed. A scan writes into the
 * text box before the lookup, so every path reads the same field.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using static GenericBarcode.GenericBarcode;

namespace LorleVex
{
    /// <summary>
    /// Stock info for a typed or scanned EAN: every warehouse row of SKz with that EAN.
    /// </summary>
    public class InfoForm : Form
    {
        private System.ComponentModel.IContainer components;
        Label titleLabel;
        Label statusLabel;
        Label label3;
        TextBox eanTextBox;
        Button okBtn;
        Panel panel2;
        Label infoLabel;
        Button backBtn;

        UserObject _user;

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
            this.label3 = new System.Windows.Forms.Label();
            this.eanTextBox = new System.Windows.Forms.TextBox();
            this.okBtn = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.infoLabel = new System.Windows.Forms.Label();
            this.backBtn = new System.Windows.Forms.Button();
            this.panel2.SuspendLayout();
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
            this.titleLabel.Text = "Info o zásobě";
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
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(13, 38);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 20);
            this.label3.Text = "EAN";
            // 
            // eanTextBox
            // 
            this.eanTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.eanTextBox.Location = new System.Drawing.Point(52, 35);
            this.eanTextBox.Name = "eanTextBox";
            this.eanTextBox.Size = new System.Drawing.Size(123, 26);
            this.eanTextBox.TabIndex = 0;
            // 
            // okBtn
            // 
            this.okBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.okBtn.Location = new System.Drawing.Point(181, 35);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(40, 26);
            this.okBtn.TabIndex = 1;
            this.okBtn.Text = "OK";
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.infoLabel);
            this.panel2.Location = new System.Drawing.Point(3, 69);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(232, 167);
            // 
            // infoLabel
            // 
            this.infoLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.infoLabel.Location = new System.Drawing.Point(7, 8);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(218, 151);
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
            // InfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.ClientSize = new System.Drawing.Size(238, 295);
            this.Controls.Add(this.backBtn);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.eanTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.titleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "InfoForm";
            this.Text = "InfoForm";
            this.Load += new System.EventHandler(this.InfoForm_Load);
            this.Closed += new System.EventHandler(this.InfoForm_Closed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Enter_KeyDown);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public InfoForm(UserObject login)
        {
            _user = login;
            InitializeComponent();
            statusLabel.Text = "Přihlášen: " + _user.UserName;
        }

        void InfoForm_Load(object sender, EventArgs e)
        {
            GenericScanner.Instance.BarcodeReaded += this.Instance_BarcodeReaded;
            eanTextBox.Focus();
        }

        /// <summary>
        /// Every way out passes here, so scans stop reaching the closed form.
        /// </summary>
        void InfoForm_Closed(object sender, EventArgs e)
        {
            GenericScanner.Instance.BarcodeReaded -= this.Instance_BarcodeReaded;
        }

        void Instance_BarcodeReaded(object sender, BarcodeEventArgs e)
        {
            eanTextBox.Text = e.code;
            loadInfo();
        }

        void okBtn_Click(object sender, EventArgs e)
        {
            loadInfo();
        }

        /// <summary>
        /// Each call builds the panel text from scratch, so a previous result never mixes with a
        /// new one.
        /// </summary>
        private void loadInfo()
        {
            SqlParameter[] sqlParams = new SqlParameter[1];
            sqlParams[0] = new SqlParameter("@EAN", eanTextBox.Text);
            // Available stock is counted as in DokladForm: on hand minus ordered minus reserved.
            DataTable table = SqlHelper.Query("SELECT Sklady.Nazev AS Sklad, SKz.IDS, SKz.Nazev, SKz.StavZ, (SKz.StavZ - SKz.ObjedP - SKz.Rezer) AS Mnozstvi, SKz.VPrUmisteni FROM SKz JOIN Sklady ON Sklady.ID = SKz.RefSklad WHERE SKz.EAN = @EAN ORDER BY SKz.RefSklad", sqlParams);
            // A null table and an empty result both show the not-found message and leave nothing
            // else in the panel.
            if (table == null || table.Rows.Count < 1)
            {
                infoLabel.Text = "EAN nenalezen!";
                return;
            }
            string text = string.Empty;
            foreach (DataRow row in table.Rows)
            {
                // For a row in warehouse S1 with StavZ 10, ObjedP 2 and Rezer 3, this adds "S1:
                // IDS Nazev", then "Stav 10, volné 5, umístění …" on a second line.
                text += row["Sklad"] + ": " + row["IDS"] + " " + row["Nazev"] + "\nStav " + row["StavZ"] + ", volné " + row["Mnozstvi"] + ", umístění " + row["VPrUmisteni"] + "\n";
            }
            infoLabel.Text = text;
        }

        void backBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// KeyPreview is set, so Enter triggers the lookup and Escape closes the form even while
        /// the EAN box has focus.
        /// </summary>
        void Enter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                loadInfo();
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }
    }
}
