/*
 * Runs a scan-and-count loop. loadInfo finds the item by EAN in the chosen warehouse and remembers
 * its ID and warehouse. The user then fills the quantity and location, and insertItem writes the
 * line and clears the form for the next item. The scanner event is wired on Load and unwired on
 * Closed. Enter is handled per text box (load in the EAN box, insert in the quantity and location
 * boxes), while the form itself catches only Escape.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using static GenericBarcode.GenericBarcode;

namespace LorleVex
{
    /// <summary>
    /// Stocktaking: choose the warehouse, then load an item by EAN (typed or scanned), set the
    /// location (typed, or a scan starting with '%') and the counted quantity; "Vložit" writes one
    /// line into VTbInventura at once.
    /// </summary>
    public class InvSelectForm : Form
    {
        private System.ComponentModel.IContainer components;
        Label titleLabel;
        Label statusLabel;
        Label label1;
        ComboBox skladComboBox;
        Label label2;
        TextBox umisteniTextBox;
        Label label3;
        TextBox eanTextBox;
        Button okBtn;
        Label label4;
        TextBox mnozstviTextBox;
        Panel panel2;
        Label nazevLabel;
        Button backBtn;
        Button insertBtn;

        UserObject _user;
        /// <summary>
        /// -1 means no item is loaded; _skladID is the warehouse of the loaded item.
        /// </summary>
        int _actItemID = -1;
        int _skladID;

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
            this.skladComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.eanTextBox = new System.Windows.Forms.TextBox();
            this.okBtn = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.mnozstviTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.umisteniTextBox = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.nazevLabel = new System.Windows.Forms.Label();
            this.backBtn = new System.Windows.Forms.Button();
            this.insertBtn = new System.Windows.Forms.Button();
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
            this.titleLabel.Text = "Inventura";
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
            this.label1.Location = new System.Drawing.Point(10, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 20);
            this.label1.Text = "Sklad";
            // 
            // skladComboBox
            // 
            this.skladComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.skladComboBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.skladComboBox.Location = new System.Drawing.Point(90, 32);
            this.skladComboBox.Name = "skladComboBox";
            this.skladComboBox.Size = new System.Drawing.Size(128, 26);
            this.skladComboBox.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(10, 67);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 20);
            this.label3.Text = "EAN";
            // 
            // eanTextBox
            // 
            this.eanTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.eanTextBox.Location = new System.Drawing.Point(49, 64);
            this.eanTextBox.Name = "eanTextBox";
            this.eanTextBox.Size = new System.Drawing.Size(123, 26);
            this.eanTextBox.TabIndex = 1;
            this.eanTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EnterEAN_KeyDown);
            // 
            // okBtn
            // 
            this.okBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.okBtn.Location = new System.Drawing.Point(178, 64);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(40, 26);
            this.okBtn.TabIndex = 2;
            this.okBtn.Text = "OK";
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(10, 99);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 20);
            this.label4.Text = "Množství";
            // 
            // mnozstviTextBox
            // 
            this.mnozstviTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.mnozstviTextBox.Location = new System.Drawing.Point(90, 96);
            this.mnozstviTextBox.Name = "mnozstviTextBox";
            this.mnozstviTextBox.Size = new System.Drawing.Size(70, 26);
            this.mnozstviTextBox.TabIndex = 3;
            this.mnozstviTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EnterMnozstvi_KeyDown);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(10, 131);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 20);
            this.label2.Text = "Umístění";
            // 
            // umisteniTextBox
            // 
            this.umisteniTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.umisteniTextBox.Location = new System.Drawing.Point(90, 128);
            this.umisteniTextBox.Name = "umisteniTextBox";
            this.umisteniTextBox.Size = new System.Drawing.Size(128, 26);
            this.umisteniTextBox.TabIndex = 4;
            this.umisteniTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EnterMnozstvi_KeyDown);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.nazevLabel);
            this.panel2.Location = new System.Drawing.Point(3, 162);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(232, 74);
            // 
            // nazevLabel
            // 
            this.nazevLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.nazevLabel.Location = new System.Drawing.Point(7, 6);
            this.nazevLabel.Name = "nazevLabel";
            this.nazevLabel.Size = new System.Drawing.Size(218, 62);
            // 
            // backBtn
            // 
            this.backBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.backBtn.Location = new System.Drawing.Point(3, 242);
            this.backBtn.Name = "backBtn";
            this.backBtn.Size = new System.Drawing.Size(77, 32);
            this.backBtn.TabIndex = 6;
            this.backBtn.Text = "< Zpět";
            this.backBtn.Click += new System.EventHandler(this.backBtn_Click);
            // 
            // insertBtn
            // 
            this.insertBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.insertBtn.Location = new System.Drawing.Point(158, 242);
            this.insertBtn.Name = "insertBtn";
            this.insertBtn.Size = new System.Drawing.Size(77, 32);
            this.insertBtn.TabIndex = 5;
            this.insertBtn.Text = "Vložit";
            this.insertBtn.Click += new System.EventHandler(this.insertBtn_Click);
            // 
            // InvSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.ClientSize = new System.Drawing.Size(238, 295);
            this.Controls.Add(this.insertBtn);
            this.Controls.Add(this.backBtn);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.umisteniTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.mnozstviTextBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.eanTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.skladComboBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.titleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "InvSelectForm";
            this.Text = "InvSelectForm";
            this.Load += new System.EventHandler(this.InvSelectForm_Load);
            this.Closed += new System.EventHandler(this.InvSelectForm_Closed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESC_KeyDown);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public InvSelectForm(UserObject login)
        {
            _user = login;
            InitializeComponent();
            statusLabel.Text = "Přihlášen: " + _user.UserName;
        }

        void InvSelectForm_Load(object sender, EventArgs e)
        {
            GenericScanner.Instance.BarcodeReaded += this.Instance_BarcodeReaded;
            skladComboBox.DisplayMember = "Nazev";
            skladComboBox.ValueMember = "ID";
            // The combo shows warehouse names and yields the Sklady ID as SelectedValue, which
            // loadInfo sends as @RefSklad.
            skladComboBox.DataSource = SqlHelper.Query("SELECT ID, Nazev FROM Sklady ORDER BY ID");
            eanTextBox.Focus();
        }

        /// <summary>
        /// Every way out passes here, so scans stop reaching the closed form.
        /// </summary>
        void InvSelectForm_Closed(object sender, EventArgs e)
        {
            GenericScanner.Instance.BarcodeReaded -= this.Instance_BarcodeReaded;
        }

        /// <summary>
        /// "%A12" puts "A12" into the location; any other scan loads the item with that EAN.
        /// </summary>
        void Instance_BarcodeReaded(object sender, BarcodeEventArgs e)
        {
            // The empty check comes first, so a blank scan never indexes code[0]; a blank scan
            // instead falls through and runs a lookup with an empty EAN.
            if (!string.IsNullOrEmpty(e.code) && e.code[0] == '%')
            {
                umisteniTextBox.Text = e.code.Substring(1);
                return;
            }
            eanTextBox.Text = e.code;
            loadInfo();
        }

        void okBtn_Click(object sender, EventArgs e)
        {
            loadInfo();
        }

        private void loadInfo()
        {
            SqlParameter[] sqlParams = new SqlParameter[2];
            sqlParams[0] = new SqlParameter("@EAN", eanTextBox.Text);
            sqlParams[1] = new SqlParameter("@RefSklad", Convert.ToInt32(skladComboBox.SelectedValue));
            // With TOP(1), if one warehouse holds several SKz rows with the same EAN, only the
            // first row the server returns is used.
            DataTable table = SqlHelper.Query("SELECT TOP(1) ID, RefSklad, IDS, Nazev, VPrUmisteni FROM SKz WHERE EAN = @EAN AND RefSklad = @RefSklad", sqlParams);
            // The quantity is cleared before the result is known, so a count typed for the
            // previous item is never written against the new one.
            mnozstviTextBox.Text = string.Empty;
            if (table == null || table.Rows.Count < 1)
            {
                _actItemID = -1;
                nazevLabel.Text = "EAN nenalezen!";
                eanTextBox.Focus();
                return;
            }
            _actItemID = Convert.ToInt32(table.Rows[0]["ID"]);
            // The warehouse comes from the found row, not the combo, so switching the combo after
            // loading does not change where the line is written.
            _skladID = Convert.ToInt32(table.Rows[0]["RefSklad"]);
            nazevLabel.Text = table.Rows[0]["IDS"] + " " + table.Rows[0]["Nazev"];
            // The item's stored location is prefilled; typing or a '%' scan replaces it before the
            // insert.
            umisteniTextBox.Text = table.Rows[0]["VPrUmisteni"].ToString();
            // Focus moves to the quantity box so the count can be typed and confirmed with Enter.
            mnozstviTextBox.Focus();
        }

        void insertBtn_Click(object sender, EventArgs e)
        {
            insertItem();
        }

        /// <summary>
        /// A counted quantity may be 0, since an empty place is counted too.
        /// </summary>
        private void insertItem()
        {
            if (_actItemID == -1)
            {
                MessageBox.Show("Není načtena žádná položka!", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            int mnozstvi;
            // TryParse rejects empty, decimal or non-numeric text, and the sign check rejects
            // negatives. For example, "12" is written as 12 and "0" passes, while "-3" and "1,5"
            // are refused.
            if (!int.TryParse(mnozstviTextBox.Text, out mnozstvi) || mnozstvi < 0)
            {
                MessageBox.Show("Chybně zadané množství!", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                mnozstviTextBox.Focus();
                return;
            }
            SqlParameter[] sqlParams = new SqlParameter[5];
            sqlParams[0] = new SqlParameter("@RefSklad", _skladID);
            sqlParams[1] = new SqlParameter("@RefSKz", _actItemID);
            sqlParams[2] = new SqlParameter("@Umisteni", umisteniTextBox.Text);
            sqlParams[3] = new SqlParameter("@Mnozstvi", mnozstvi);
            sqlParams[4] = new SqlParameter("@creator", _user.Id);
            // A failed insert keeps the line on screen, so it can be written again.
            if (SqlHelper.Query("INSERT INTO VTbInventura (RefSklad, RefSKz, VPrUmisteni, VPrMnozstvi, RefVPrCreator, VPrDatCreate) VALUES (@RefSklad, @RefSKz, @Umisteni, @Mnozstvi, @creator, GETDATE())", sqlParams) == null)
                return;

            // Resetting _actItemID to -1 stops a second Enter from writing the same line twice.
            _actItemID = -1;
            eanTextBox.Text = string.Empty;
            mnozstviTextBox.Text = string.Empty;
            umisteniTextBox.Text = string.Empty;
            nazevLabel.Text = string.Empty;
            eanTextBox.Focus();
        }

        void EnterEAN_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                loadInfo();
        }

        /// <summary>
        /// This handler is shared by the quantity and location boxes, so Enter in either one
        /// inserts the line.
        /// </summary>
        void EnterMnozstvi_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                insertItem();
        }

        void backBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        void ESC_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }
    }
}
