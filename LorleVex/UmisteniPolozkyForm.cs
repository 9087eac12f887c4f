/*
 * Shows the items recorded at one location (VPrUmisteni) in one warehouse (RefSklad) and clears
 * that location from one item or from all of them. On Load, itemsLoad queries the SKz table into
 * _items, and loadDataToGridView binds that table to the grid and styles its columns. A removal
 * can come from a button, a key or a barcode scan. Each removal first sets VPrUmisteni to null in
 * the database, then changes _items and rebinds the grid. The constructor subscribes to the shared
 * scanner instance, and back() unsubscribes before closing.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace LorleVex
{
    public class UmisteniPolozkyForm : Form
    {
        Label titleLabel;
        Label statusLabel;
        Button backBtn;
        Button removeBtn;
        DataGrid itemsDataGrid;
        Button removeAllBtn;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Location and warehouse keys that filter both the load query and the remove-all update.
        /// </summary>
        int _skladID;
        string _umisteni;
        UserObject _user;

        /// <summary>
        /// In-memory copy of the location's items bound to the grid; removeItem uses the grid's
        /// CurrentRowIndex directly as an index into its Rows.
        /// </summary>
        DataTable _items;

        /// <summary>
        /// components is never assigned in InitializeComponent, so here only the base disposal
        /// runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All three key handlers hang on the form itself; KeyPreview = true below lets the form
        /// see keys before the focused grid or button does.
        /// </summary>
        private void InitializeComponent()
        {
            this.titleLabel = new System.Windows.Forms.Label();
            this.statusLabel = new System.Windows.Forms.Label();
            this.backBtn = new System.Windows.Forms.Button();
            this.removeBtn = new System.Windows.Forms.Button();
            this.itemsDataGrid = new System.Windows.Forms.DataGrid();
            this.removeAllBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Enter_KeyDown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESC_KeyDown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BackSpace_KeyDown);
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
            this.titleLabel.Text = "Umístění - položky";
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
            // backBtn
            // 
            this.backBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.backBtn.Location = new System.Drawing.Point(3, 242);
            this.backBtn.Name = "backBtn";
            this.backBtn.Size = new System.Drawing.Size(77, 32);
            this.backBtn.TabIndex = 12;
            this.backBtn.Text = "< Zpět";
            this.backBtn.Click += new System.EventHandler(this.backBtn_Click);
            // 
            // removeBtn
            // 
            this.removeBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.removeBtn.Location = new System.Drawing.Point(169, 242);
            this.removeBtn.Name = "removeBtn";
            this.removeBtn.Size = new System.Drawing.Size(66, 32);
            this.removeBtn.TabIndex = 13;
            this.removeBtn.Text = "Odebrat";
            this.removeBtn.Click += new System.EventHandler(this.removeBtn_Click);
            // 
            // itemsDataGrid
            // 
            this.itemsDataGrid.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.itemsDataGrid.GridLineColor = System.Drawing.Color.Transparent;
            this.itemsDataGrid.Location = new System.Drawing.Point(3, 29);
            this.itemsDataGrid.Name = "itemsDataGrid";
            this.itemsDataGrid.Size = new System.Drawing.Size(232, 210);
            this.itemsDataGrid.TabIndex = 14;
            // 
            // removeAllBtn
            // 
            this.removeAllBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.removeAllBtn.Location = new System.Drawing.Point(86, 242);
            this.removeAllBtn.Name = "removeAllBtn";
            this.removeAllBtn.Size = new System.Drawing.Size(77, 32);
            this.removeAllBtn.TabIndex = 15;
            this.removeAllBtn.Text = "Od. vše";
            this.removeAllBtn.Click += new System.EventHandler(this.removeAllBtn_Click);
            // 
            // UmisteniPolozkyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.ClientSize = new System.Drawing.Size(238, 295);
            this.Controls.Add(this.removeAllBtn);
            this.Controls.Add(this.itemsDataGrid);
            this.Controls.Add(this.removeBtn);
            this.Controls.Add(this.backBtn);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.titleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "UmisteniPolozkyForm";
            this.Text = "UmisteniPolozkyForm";
            this.Load += new System.EventHandler(this.UmisteniPolozkyForm_Load);
            this.ResumeLayout(false);

        }


        /// <summary>
        /// user must be non-null because UserName is read at once, and InitializeComponent must run
        /// first so statusLabel exists.
        /// </summary>
        public UmisteniPolozkyForm(UserObject user, string umisteni, int skladID)
        {
            _user = user;
            InitializeComponent();
            statusLabel.Text = "Přihlášen: " + _user.UserName;

            _skladID = skladID;
            _umisteni = umisteni;
            _items = new DataTable();
            // From here on, every scan raised by the shared scanner reaches this form until back()
            // detaches the handler.
            GenericBarcode.GenericBarcode.GenericScanner.Instance.BarcodeReaded += new GenericBarcode.GenericBarcode.BarcodeReadedHandler(Instance_BarcodeReaded);
        }

        //načtení položek
        void itemsLoad()
        {
            SqlParameter[] sqlParams = new SqlParameter[2];
            sqlParams[0] = new SqlParameter();
            sqlParams[0].ParameterName = "@Umisteni";
            sqlParams[0].Value = _umisteni;
            sqlParams[1] = new SqlParameter();
            sqlParams[1].ParameterName = "@RefSklad";
            sqlParams[1].Value = _skladID;

            _items = SqlHelper.Query("SELECT SKz.ID, SKz.IDS, SKz.Nazev, SKz.EAN FROM SKz WHERE VPrUmisteni = @Umisteni and RefSklad = @RefSklad", sqlParams);
            // With no rows the grid is never bound here and only removeBtn is disabled;
            // removeAllBtn stays enabled.
            if (_items == null || _items.Rows.Count < 1)
            {
                removeBtn.Enabled = false;
                return;
            }
            //inicializace datagridu
            loadDataToGridView();
        }

        void loadDataToGridView()
        {
            // An emptied list stays bound: a grid unbound after binding throws when it is tapped.
            itemsDataGrid.DataSource = _items;
            if (_items == null || _items.Rows.Count < 1)
            {
                return;
            }
            DataGridTableStyle itemsStyle = new DataGridTableStyle();
            // The style applies only if MappingName equals the bound table's name, so it is taken
            // from _items itself.
            itemsStyle.MappingName = _items.TableName;

            DataGridTextBoxColumn itemID = new DataGridTextBoxColumn();
            itemID.Width = -1;
            itemID.MappingName = "ID";
            itemID.HeaderText = "ID";
            itemsStyle.GridColumnStyles.Add(itemID);
            DataGridTextBoxColumn itemEAN = new DataGridTextBoxColumn();
            // EAN and Název share the width left after 25 pixels: with the designer width 232 each
            // gets (232 - 25) / 2 = 103.
            itemEAN.Width = (itemsDataGrid.Width - 25) / 2;
            itemEAN.MappingName = "EAN";
            itemEAN.HeaderText = "EAN";
            itemsStyle.GridColumnStyles.Add(itemEAN);
            DataGridTextBoxColumn itemInfo = new DataGridTextBoxColumn();
            itemInfo.Width = (itemsDataGrid.Width - 25) / 2;
            itemInfo.MappingName = "Nazev";
            itemInfo.HeaderText = "Název";
            itemsStyle.GridColumnStyles.Add(itemInfo);

            
            // Clearing first keeps exactly one style with this mapping name, because this method
            // runs again after every removal.
            itemsDataGrid.TableStyles.Clear();
            itemsDataGrid.TableStyles.Add(itemsStyle);
        }

        void removeBtn_Click(object sender, EventArgs e)
        {
            removeItem();
        }
        void removeItem()
        {
            // CurrentRowIndex is -1 when no row is selected, so the check also covers an empty
            // grid.
            if (itemsDataGrid.CurrentRowIndex >= 0 && itemsDataGrid.CurrentRowIndex < _items.Rows.Count)
            {
                DialogResult result;
                // The question names the item by its IDS column, while the scan path names it by
                // EAN.
                result = MessageBox.Show("Chcete opravdu odstranit položku s kódem " + _items.Rows[itemsDataGrid.CurrentRowIndex]["IDS"].ToString() + "?", "Dotaz", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    //smazání ze seznamu
                    int id = Convert.ToInt32(_items.Rows[itemsDataGrid.CurrentRowIndex]["ID"]);

                    //výmaz z databáze
                    SqlParameter[] sqlParams = new SqlParameter[1];
                    sqlParams[0] = new SqlParameter();
                    sqlParams[0].ParameterName = "@ID";
                    sqlParams[0].Value = id;
                    // A failed update keeps the row in the list, since the location still holds it.
                    if (SqlHelper.Query("UPDATE SKz SET VPrUmisteni = null WHERE ID = @ID", sqlParams) == null)
                        return;
                    _items.Rows.Remove(_items.Rows[itemsDataGrid.CurrentRowIndex]);
                    loadDataToGridView();
                }
            }
        }

        /// <summary>
        /// The update clears every item at this location and warehouse in the database, including
        /// rows that are not in _items.
        /// </summary>
        void removeAll()
        {
            DialogResult result;
            result = MessageBox.Show("Chcete opravdu odstranit všechny položky?", "Dotaz", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (result == DialogResult.Yes)
            {
                //výmaz z databáze
                SqlParameter[] sqlParams = new SqlParameter[2];
                sqlParams[0] = new SqlParameter();
                sqlParams[0].ParameterName = "@Umisteni";
                sqlParams[0].Value = _umisteni;
                sqlParams[1] = new SqlParameter();
                sqlParams[1].ParameterName = "@Sklad";
                sqlParams[1].Value = _skladID;
                if (SqlHelper.Query("UPDATE SKz SET VPrUmisteni = null WHERE VPrUmisteni = @Umisteni and RefSklad = @Sklad", sqlParams) == null)
                    return;
                // _items is null when the list could not be loaded.
                if (_items != null)
                    _items.Rows.Clear();
                loadDataToGridView();
            }
        }

        void removeAllBtn_Click(object sender, EventArgs e)
        {
            removeAll();
        }

        void backBtn_Click(object sender, EventArgs e)
        {
            back();
        }
        void back()
        {
            // A freshly built delegate still detaches the handler, because delegate equality
            // compares target and method.
            GenericBarcode.GenericBarcode.GenericScanner.Instance.BarcodeReaded -= new GenericBarcode.GenericBarcode.BarcodeReadedHandler(Instance_BarcodeReaded);
            this.Close();
        }

        /// <summary>
        /// Loading waits for Load, after the constructor has stored the location and warehouse
        /// keys.
        /// </summary>
        void UmisteniPolozkyForm_Load(object sender, EventArgs e)
        {
            itemsLoad();
        }

        void Enter_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter asks to remove the selected row, as the Odebrat button does.
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
                removeItem();
        }

        void ESC_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the form through back(), so the scanner handler is detached.
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                back();
        }

        void BackSpace_KeyDown(object sender, KeyEventArgs e)
        {
            // Backspace asks to remove all items, as the Od. vše button does.
            if (e.KeyCode == System.Windows.Forms.Keys.Back)
                removeAll();
        }

        /// <summary>
        /// The scanned code is matched only against the rows already loaded in _items, by exact
        /// string comparison with EAN.
        /// </summary>
        void Instance_BarcodeReaded(object sender, GenericBarcode.GenericBarcode.BarcodeEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.code))
            {
                DataRow row;
                try
                {
                    // First throws when nothing matches, and the catch below turns that into the
                    // not-found warning; a null _items ends there too.
                    row = (from r in _items.Rows.Cast<DataRow>()
                           where r["EAN"].ToString() == e.code
                           select r).First();
                }
                catch (Exception)
                {
                    // A leading '%' is stripped only for display: a scan of "%123" is reported as
                    // "123".
                    MessageBox.Show("Položka s kódem " + (e.code[0] == '%' ? e.code.Substring(1) : e.code) + " nebyla nalezena!", "Upozornění", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }
                if (row != null)
                {
                    DialogResult result;
                    result = MessageBox.Show("Chcete opravdu odstranit položku s kódem " + row["EAN"].ToString() + "?", "Dotaz", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                    {
                        //výmaz z databáze
                        SqlParameter[] sqlParams = new SqlParameter[1];
                        sqlParams[0] = new SqlParameter();
                        sqlParams[0].ParameterName = "@ID";
                        sqlParams[0].Value = row["ID"];
                        // As in removeItem, the row leaves _items only after the database update
                        // returns a result.
                        if (SqlHelper.Query("UPDATE SKz SET VPrUmisteni = null WHERE ID = @ID", sqlParams) == null)
                            return;

                        _items.Rows.Remove(row);
                        loadDataToGridView();
                    }
                }
                else
                    MessageBox.Show("Položka s kódem " + (e.code[0] == '%' ? e.code.Substring(1) : e.code) + " nebyla nalezena!", "Upozornění", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }
    }
}
