/*
 * Lets the user pick a warehouse from Sklady and give a location, typed or taken from a scan, and
 * then opens UmisteniPolozkyForm for that location and warehouse as a modal dialog. The form adds
 * its handler to the shared GenericScanner's BarcodeReaded event in Load and removes it in Closed,
 * so scans reach it only while it is open. The combo box is bound to Sklady in Load, so its
 * SelectedValue is the chosen warehouse ID. OK refuses an empty location, and the form stays open
 * after the item dialog returns.
 */
using System;
using System.Windows.Forms;
using static GenericBarcode.GenericBarcode;

namespace LorleVex
{
    /// <summary>
    /// Chooses the warehouse and the location (typed, or a scan starting with '%') whose items
    /// UmisteniPolozkyForm lists.
    /// </summary>
    public class UmisteniSkladForm : Form
    {
        private System.ComponentModel.IContainer components;
        Label titleLabel;
        Label statusLabel;
        Label label1;
        ComboBox skladComboBox;
        Label label2;
        TextBox umisteniTextBox;
        Button backBtn;
        Button okBtn;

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
            this.label1 = new System.Windows.Forms.Label();
            this.skladComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.umisteniTextBox = new System.Windows.Forms.TextBox();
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
            this.titleLabel.Text = "Umístění";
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
            this.label1.Location = new System.Drawing.Point(10, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 20);
            this.label1.Text = "Sklad";
            // 
            // skladComboBox
            // 
            this.skladComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.skladComboBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.skladComboBox.Location = new System.Drawing.Point(90, 42);
            this.skladComboBox.Name = "skladComboBox";
            this.skladComboBox.Size = new System.Drawing.Size(128, 26);
            this.skladComboBox.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(10, 85);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 20);
            this.label2.Text = "Umístění";
            // 
            // umisteniTextBox
            // 
            this.umisteniTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.umisteniTextBox.Location = new System.Drawing.Point(90, 82);
            this.umisteniTextBox.Name = "umisteniTextBox";
            this.umisteniTextBox.Size = new System.Drawing.Size(128, 26);
            this.umisteniTextBox.TabIndex = 1;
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
            // UmisteniSkladForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.ClientSize = new System.Drawing.Size(238, 295);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.backBtn);
            this.Controls.Add(this.umisteniTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.skladComboBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.titleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "UmisteniSkladForm";
            this.Text = "UmisteniSkladForm";
            this.Load += new System.EventHandler(this.UmisteniSkladForm_Load);
            this.Closed += new System.EventHandler(this.UmisteniSkladForm_Closed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Enter_KeyDown);
            this.ResumeLayout(false);

        }

        public UmisteniSkladForm(UserObject login)
        {
            _user = login;
            InitializeComponent();
            statusLabel.Text = "Přihlášen: " + _user.UserName;
        }

        void UmisteniSkladForm_Load(object sender, EventArgs e)
        {
            GenericScanner.Instance.BarcodeReaded += this.Instance_BarcodeReaded;
            skladComboBox.DisplayMember = "Nazev";
            skladComboBox.ValueMember = "ID";
            skladComboBox.DataSource = SqlHelper.Query("SELECT ID, Nazev FROM Sklady ORDER BY ID");
        }

        /// <summary>
        /// Every way out passes here, so scans stop reaching the closed form.
        /// </summary>
        void UmisteniSkladForm_Closed(object sender, EventArgs e)
        {
            GenericScanner.Instance.BarcodeReaded -= this.Instance_BarcodeReaded;
        }

        /// <summary>
        /// Only location scans count here: "%A12" sets the location to "A12".
        /// </summary>
        void Instance_BarcodeReaded(object sender, BarcodeEventArgs e)
        {
            // Empty scans and scans without a leading '%' leave the text box as it is; a bare "%"
            // sets it to an empty string, which OK then refuses.
            if (!string.IsNullOrEmpty(e.code) && e.code[0] == '%')
                umisteniTextBox.Text = e.code.Substring(1);
        }

        void okBtn_Click(object sender, EventArgs e)
        {
            // Only empty text is refused; text made only of spaces passes and goes on as typed.
            if (string.IsNullOrEmpty(umisteniTextBox.Text))
            {
                MessageBox.Show("Není zadané umístění!", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                umisteniTextBox.Focus();
                return;
            }
            // SelectedValue is the warehouse ID from the binding in Load; with no warehouses it is
            // null, and Convert.ToInt32 turns null into 0.
            UmisteniPolozkyForm polozky = new UmisteniPolozkyForm(_user, umisteniTextBox.Text, Convert.ToInt32(skladComboBox.SelectedValue));
            polozky.ShowDialog();
            polozky.Dispose();
        }

        void backBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        void Enter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                okBtn_Click(sender, e);
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }
    }
}
