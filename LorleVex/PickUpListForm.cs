/*
 * Lists every row of VTbPickUpList by name. On Vybrat or Enter, it loads the order lines of the
 * chosen list and opens PickUpListItemForm on them as a modal dialog. The list box is bound in
 * Load, so its SelectedValue is the list's ID, which becomes the @ID parameter of the line query.
 * The lines come from joining the list's items to their orders, order lines and stock cards. This
 * form stays open after the item dialog, ready for another choice.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace LorleVex
{
    /// <summary>
    /// Lists the pick-up lists; the chosen one's order lines go to PickUpListItemForm in the order
    /// of their locations.
    /// </summary>
    public class PickUpListForm : Form
    {
        private System.ComponentModel.IContainer components;
        Label titleLabel;
        Label statusLabel;
        ListBox listsListBox;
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
            this.listsListBox = new System.Windows.Forms.ListBox();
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
            this.titleLabel.Text = "Pick-up list";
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
            // listsListBox
            // 
            this.listsListBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.listsListBox.Location = new System.Drawing.Point(3, 29);
            this.listsListBox.Name = "listsListBox";
            this.listsListBox.Size = new System.Drawing.Size(232, 206);
            this.listsListBox.TabIndex = 0;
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
            // PickUpListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.ClientSize = new System.Drawing.Size(238, 295);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.backBtn);
            this.Controls.Add(this.listsListBox);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.titleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "PickUpListForm";
            this.Text = "PickUpListForm";
            this.Load += new System.EventHandler(this.PickUpListForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Enter_KeyDown);
            this.ResumeLayout(false);

        }

        public PickUpListForm(UserObject login)
        {
            _user = login;
            InitializeComponent();
            // The login must not be null, because its UserName is read here.
            statusLabel.Text = "Přihlášen: " + _user.UserName;
        }

        void PickUpListForm_Load(object sender, EventArgs e)
        {
            listsListBox.DisplayMember = "Nazev";
            listsListBox.ValueMember = "ID";
            listsListBox.DataSource = SqlHelper.Query("SELECT ID, Nazev FROM VTbPickUpList ORDER BY ID");
        }

        void okBtn_Click(object sender, EventArgs e)
        {
            // Nothing is selected when the list is empty or failed to load, so OK then does
            // nothing.
            if (listsListBox.SelectedValue == null)
                return;
            SqlParameter[] sqlParams = new SqlParameter[1];
            sqlParams[0] = new SqlParameter("@ID", listsListBox.SelectedValue);
            // The columns are the ones PickUpListItemForm reads; ID is the order line in OBJpol.
            DataTable data = SqlHelper.Query("SELECT OBJpol.ID, SKz.EAN, OBJpol.SText, OBJpol.Mnozstvi, SKz.VPrUmisteni, VTbPickUpListpol.VPrKontejner AS Kontejner, VTbPickUpListpol.VPrPreskocit, OBJpol.VPrNacteno, VTbPickUpListpol.ID AS PickUpPolID, OBJ.Cislo AS PickUpPolCislo FROM VTbPickUpListpol JOIN OBJ ON OBJ.ID = VTbPickUpListpol.VPrOBJID JOIN OBJpol ON OBJpol.RefAg = OBJ.ID JOIN SKz ON SKz.ID = OBJpol.RefSKz WHERE VTbPickUpListpol.RefAg = @ID ORDER BY SKz.VPrUmisteni", sqlParams);
            // A null result opens no dialog, but an empty table still opens PickUpListItemForm
            // with no lines.
            if (data == null)
                return;
            PickUpListItemForm items = new PickUpListItemForm(data, _user);
            // ShowDialog blocks until the item form closes; the form is then disposed, and the
            // list here is not reloaded.
            items.ShowDialog();
            items.Dispose();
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
