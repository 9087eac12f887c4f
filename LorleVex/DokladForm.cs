/*
 * Builds a stock document from scanned or typed EANs and writes it to the SQL database. On load it
 * reads one source and target warehouse pair from the configuration query, and later lookups and
 * the import read row 0 of that result. An EAN lookup in SKz fills the item fields and sets
 * _actItemID, insertItem checks the quantity and appends a DokladItem to _items, and importDoklad
 * writes a header row and then all lines in one transaction batch. Scanner events feed the same
 * path, and the scanner subscription is removed before each Close call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using static GenericBarcode.GenericBarcode;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace LorleVex
{
    public partial class DokladForm : Form
    {
        /// <summary>
        /// Values of _typDokladu, also stored as the header's document type. PREVODKA looks items
        /// up in the source warehouse and limits the quantity to available stock; PRIJEMKA uses the
        /// target warehouse and has no upper limit.
        /// </summary>
        public const int PREVODKA = 1;
        public const int PRIJEMKA = 2;

        /// <summary>
        /// SKz row ID of the item currently loaded, or -1 when none is loaded; insertItem refuses
        /// to add a line while it is -1.
        /// </summary>
        private int _actItemID;
        /// <summary>
        /// Lines collected so far, in insertion order; the same EAN added twice stays as two
        /// separate lines.
        /// </summary>
        private List<DokladItem> _items;
        private UserObject _user;
        private int _typDokladu;
        /// <summary>
        /// Filled in DokladForm_Load with RefFromSklad and RefToSklad; loadInfo and importDoklad
        /// read row 0, so they depend on Load having found a row.
        /// </summary>
        private DataTable _sklady;
        /// <summary>
        /// A negative value selects the configuration row by document type; zero or more is used as
        /// the ID of a DokladyConfig row.
        /// </summary>
        private int _temp;
        /// <summary>
        /// Available quantity for PREVODKA, checked in insertItem; -1 for PRIJEMKA, where the check
        /// is skipped.
        /// </summary>
        private int _maxMnozstvi;

        /// <summary>
        /// The status bar shows the user name at once, while the warehouses are only read in the
        /// Load handler.
        /// </summary>
        public DokladForm(UserObject login,int typ, int temp)
        {
            this.InitializeComponent();

            _actItemID = -1;
            _user = login;
            this.statusLabel.Text = "Přihlášen: " + _user.UserName;
            _typDokladu = typ;
            _items = new List<DokladItem>();
            _temp = temp;
        }

        private void okBtn_Click(object sender, EventArgs e)
        {
            this.loadInfo();
        }

        /// <summary>
        /// Does nothing when the EAN box is empty. Otherwise it looks the EAN up in the warehouse
        /// chosen by type, then loads ID, code, name, limit and location into the form.
        /// </summary>
        private void loadInfo()
        {
            if (!string.IsNullOrEmpty(this.eanTextBox.Text))
            {
                // For PRIJEMKA the lookup uses the target warehouse, for PREVODKA the source
                // warehouse.
                SqlParameter[] Params = new SqlParameter[2];
                Params[0] = new SqlParameter();
                Params[0].ParameterName = "@EAN";
                Params[0].Value = this.eanTextBox.Text;

                Params[1] = new SqlParameter();
                Params[1].ParameterName = "@RefSklad";
                if (_typDokladu == PRIJEMKA)
                {
                    Params[1].Value = _sklady.Rows[0]["RefToSklad"];
                }
                else if (_typDokladu == PREVODKA)
                {
                    Params[1].Value = _sklady.Rows[0]["RefFromSklad"];
                }

                DataTable table;
                if (_typDokladu == PREVODKA)
                {
                    // Available quantity is StavZ minus ObjedP minus Rezer; for example 10, 2 and
                    // 3 give 5, shown as "/5" and used as the limit.
                    table = SqlHelper.Query("SELECT SKz.IDS, SKz.Nazev, (SKz.StavZ - SKz.ObjedP - SKz.Rezer) as Mnozstvi, SKz.VPrUmisteni as Umisteni from SKz WHERE SKz.EAN = @EAN AND SKz.RefSklad = @RefSklad", Params);
                }
                else //typ dokladu je prijemka
                {
                    table = SqlHelper.Query("SELECT SKz.IDS, SKz.Nazev, SKz.VPrUmisteni as Umisteni from SKz WHERE SKz.EAN = @EAN AND SKz.RefSklad = @RefSklad", Params);
                }

                // An unknown EAN clears the form and reports in the name label, and drops the item
                // loaded before, so nothing can be inserted until a known EAN is looked up.
                if (table == null || table.Rows.Count < 1)
                {
                    this.initForm();
                    this.nazevLabel.Text = "EAN nenalezen!";
                    _actItemID = -1;
                    return;
                }

                // The first select does not return SKz.ID, so an ID column is added and filled by
                // a second query with the same EAN and warehouse. Only the first matching row is
                // used.
                DataColumn column = new DataColumn("ID", typeof(int));
                table.Columns.Add(column);

                // New parameter objects with the same values are built for the second query.
                Params = new SqlParameter[2];
                Params[0] = new SqlParameter();
                Params[0].ParameterName = "@EAN";
                Params[0].Value = this.eanTextBox.Text;

                Params[1] = new SqlParameter();
                Params[1].ParameterName = "@RefSklad";
                if (_typDokladu == PRIJEMKA)
                {
                    Params[1].Value = _sklady.Rows[0]["RefToSklad"];
                }
                else if (_typDokladu == PREVODKA)
                {
                    Params[1].Value = _sklady.Rows[0]["RefFromSklad"];
                }
                table.Rows[0]["ID"] = SqlHelper.Query("SELECT SKz.ID From SKz WHERE SKz.EAN = @EAN AND SKz.RefSklad = @RefSklad", Params).Rows[0][0];

                _actItemID = int.Parse(table.Rows[0]["ID"].ToString());
                this.kodLabel.Text = table.Rows[0]["IDS"].ToString();
                this.nazevLabel.Text = table.Rows[0]["Nazev"].ToString();
                this.mnozstviTextBox.Text = string.Empty;
                // For PRIJEMKA the limit label is blank and _maxMnozstvi becomes -1, so insertItem
                // applies no maximum.
                this.maxMnozLabel.Text = _typDokladu == PREVODKA ? "/" + table.Rows[0]["Mnozstvi"].ToString() : "";
                _maxMnozstvi = _typDokladu == PREVODKA ? Convert.ToInt32(table.Rows[0]["Mnozstvi"]) : -1;
                this.umisteniTextBox.Text = table.Rows[0]["Umisteni"].ToString();

                // Focus moves to the quantity box, where Enter adds the line through
                // EnterMnozstvi_KeyDown.
                this.mnozstviTextBox.Focus();
            }
        }

        /// <summary>
        /// Clears the entry fields, resets the limit to its empty value for the current type, and
        /// returns focus to the EAN box.
        /// </summary>
        private void initForm()
        {
            this.nazevLabel.Text = string.Empty;
            this.mnozstviTextBox.Text = string.Empty;
            this.maxMnozLabel.Text = _typDokladu == PREVODKA ? "/0" : "";
            _maxMnozstvi = _typDokladu == PREVODKA ? 0 : -1;
            this.umisteniTextBox.Text = string.Empty;
            this.eanTextBox.Text = string.Empty;
            this.eanTextBox.Focus();
        }

        private void insertBtn_Click(object sender, EventArgs e)
        {
            this.insertItem();
        }

        /// <summary>
        /// Returns true only when a line was added, which lets importBtn_Click stop the import on
        /// failure. The checks run in order: item loaded, quantity parses, at most the limit for
        /// PREVODKA, above zero. With a limit of 5, "6" and "0" are rejected and "5" is added.
        /// </summary>
        private bool insertItem()
        {
            if (_actItemID == -1)
            {
                MessageBox.Show("Není načtena žádná položka!", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            int mnozstvi;
            try
            {
                // Empty text, non-numeric text and values outside the int range all throw here and
                // land in the catch.
                mnozstvi = int.Parse(this.mnozstviTextBox.Text);
            }
            catch (Exception)
            {
                MessageBox.Show("Chybně zadané množství!", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.mnozstviTextBox.Focus();
                return false;
            }

            if (_typDokladu == PREVODKA && mnozstvi > _maxMnozstvi)
            {
                MessageBox.Show("Bylo překročeno maximální množství!", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.mnozstviTextBox.Focus();
                return false;
            }
            
            if (mnozstvi > 0)
            {
                DokladItem item = new DokladItem();
                item.ID = _actItemID;
                item.Mnozstvi = mnozstvi;
                item.Nazev = this.nazevLabel.Text;
                item.Code = this.kodLabel.Text;
                item.EAN = this.eanTextBox.Text;
                // The line takes the field texts as they are now, so a location typed or scanned
                // after the lookup is what gets stored.
                item.Umisteni = this.umisteniTextBox.Text;
                _items.Add(item);

                // Clearing the fields and resetting _actItemID means the same item cannot be added
                // again without a new lookup.
                this.eanTextBox.Text = string.Empty;
                this.mnozstviTextBox.Text = string.Empty;
                this.kodLabel.Text = string.Empty;
                this.nazevLabel.Text = string.Empty;
                this.umisteniTextBox.Text = string.Empty;
                _actItemID = -1;

                this.eanTextBox.Focus();
            }
            else
            {
                MessageBox.Show("Množství musí být kladné číslo!", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A pending entry is handled first. With an EAN but no quantity, the user may go on
        /// without it. With a quantity it is inserted, and a failed insert stops the import.
        /// </summary>
        private void importBtn_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.eanTextBox.Text))
            {
                if (string.IsNullOrEmpty(this.mnozstviTextBox.Text))
                {
                    DialogResult dr = MessageBox.Show("U poslední položky není zadané množství, doklad bude vytvořen bez této položky! Chcete pokračovat?", "Upozornění", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (dr == DialogResult.No)
                    {
                        return;
                    }
                }
                else
                {
                    if (!insertItem())
                        return;
                }
            }
            this.importDoklad();
        }

        /// <summary>
        /// Naimportuje doklad a ulozi jej do ms sql databaze, pokud jsou polozky vlozeny
        /// </summary>
        private void importDoklad()
        {
            // With no lines collected, only a warning is shown and the form stays open.
            if (_items != null && _items.Count > 0)
            {
                SqlParameter[] Params = new SqlParameter[4];

                Params[0] = new SqlParameter();
                Params[0].ParameterName = "@TypDokladu";
                Params[0].Value = _typDokladu;

                Params[1] = new SqlParameter();
                Params[1].ParameterName = "@VPrRefFromSklad";
                Params[1].Value = _sklady.Rows[0]["RefFromSklad"];

                Params[2] = new SqlParameter();
                Params[2].ParameterName = "@VPrRefToSklad";
                Params[2].Value = _sklady.Rows[0]["RefToSklad"];

                Params[3] = new SqlParameter("@creator", _user.Id);

                // The header stores both warehouses whatever the type, marks the document for
                // export and takes the creation time from the database server. The same batch
                // returns the ID of this header, not of one that another device wrote meanwhile.
                string cmd = "INSERT INTO VTbDoklady (RefVPrCreator,VPrDatCreate, RefVPrTypDokladu, VPrDoExport, VPrRefFromSklad, VPrRefToSklad) " + 
                    "VALUES (@creator,GETDATE(), @TypDokladu, 1, @VPrRefFromSklad, @VPrRefToSklad); SELECT SCOPE_IDENTITY()";

                // The first cell of the result holds the new header ID from SCOPE_IDENTITY.
                DataTable RefDoklad = SqlHelper.Query(cmd, Params);

                if (RefDoklad == null || RefDoklad.Rows.Count < 1)
                {
                    MessageBox.Show("Chyba při vytváření dokladu!", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // All lines go into one batch inside a transaction. Parameters are numbered by
                // line index and share @RefAg, the new header ID. For three items the batch uses
                // @EAN0 to @EAN2, @Mnozstvi0 to @Mnozstvi2, and so on.
                List<SqlParameter> polParams = new List<SqlParameter>();
                polParams.Add(new SqlParameter("@RefAg", RefDoklad.Rows[0][0]));
                int i = 0;
                cmd = "BEGIN TRAN";
                foreach (DokladItem item in _items)
                {
                    cmd += " INSERT INTO VTbDokladypol (RefAg, VPrEAN, VPrMnozstvi, VPrUmisteni, VPrRefSKz, VPrKod, VPrNazev) VALUES (@RefAg, @EAN" + i + ", @Mnozstvi" + i +
                        ", @Umisteni" + i + ", @RefSKz" + i + ", @Kod" + i + ", @Nazev" + i + ")";
                    // Null text is passed as DBNull.Value, because a SqlParameter whose Value is
                    // null is not sent to the server.
                    polParams.Add(new SqlParameter("@EAN" + i, (object)item.EAN ?? DBNull.Value));
                    polParams.Add(new SqlParameter("@Mnozstvi" + i, item.Mnozstvi));
                    polParams.Add(new SqlParameter("@Umisteni" + i, (object)item.Umisteni ?? DBNull.Value));
                    polParams.Add(new SqlParameter("@RefSKz" + i, item.ID));
                    polParams.Add(new SqlParameter("@Kod" + i, (object)item.Code ?? DBNull.Value));
                    polParams.Add(new SqlParameter("@Nazev" + i, (object)item.Nazev ?? DBNull.Value));
                    i++;
                }

                cmd += " COMMIT TRAN";

                // A failed batch has been reported by Query; the form stays open with its lines.
                if (SqlHelper.Query(cmd, polParams.ToArray()) == null)
                    return;

                MessageBox.Show("Doklad byl úspěšně naimportován.", "Info", MessageBoxButtons.OK, MessageBoxIcon.None);

                // After a successful import the ESC handler and the scanner subscription are
                // removed before closing, so the shared scanner no longer calls into this form.
                this.KeyDown -= this.ESC_KeyDown;
                GenericScanner.Instance.BarcodeReaded -= this.Instance_BarcodeReaded;

                this.Close();
            }
            else
            {
                MessageBox.Show("Nebyly vloženy žádné položky!", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void titleLabel_ParentChanged(object sender, EventArgs e)
        {
        }

        private void statusLabel_ParentChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Provede operace při načtení formuláře (nastavení skladů)
        /// </summary>
        private void DokladForm_Load(object sender, EventArgs e)
        {
            // The scanner is a shared instance, so every Close in this form is preceded by
            // unsubscribing this handler.
            GenericScanner.Instance.BarcodeReaded += this.Instance_BarcodeReaded;
            
            string query = string.Empty;
            SqlParameter[] SQLParams = new SqlParameter[1];
            SQLParams[0] = new SqlParameter();
            // The configuration row is chosen by document type or by the explicit ID, and TOP(1)
            // keeps only one row.
            if (_temp < 0)
            {
                SQLParams[0].ParameterName = "@TypDokladu";
                SQLParams[0].Value = _typDokladu;
                query = "SELECT TOP(1) RefFromSklad, RefToSklad FROM DokladyConfig WHERE RefDokladType = @TypDokladu";
            }
            else
            {
                SQLParams[0].ParameterName = "@ID";
                SQLParams[0].Value = _temp;
                query = "SELECT TOP(1) RefFromSklad, RefToSklad FROM DokladyConfig WHERE ID = @ID";
            }


            _sklady = SqlHelper.ConfigQuery(query, SQLParams);

            // With no configuration row the form closes here; the focus call below still runs.
            if (_sklady == null || _sklady.Rows.Count < 1)
            {
                MessageBox.Show("V konfigurační databázi nejsou nastavené sklady!", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                GenericScanner.Instance.BarcodeReaded -= this.Instance_BarcodeReaded;
                this.Close();
            }

            this.eanTextBox.Focus();
        }

        private void backBtn_Click_1(object sender, EventArgs e)
        {
            this.back();
        }

        /// <summary>
        /// A code starting with '%' is a location, and the rest goes into the location box, so
        /// "%A12" gives "A12" with no lookup. With an item loaded, scanning the same EAN again adds
        /// one to the quantity: empty becomes 1 and 3 becomes 4. A different code first inserts the
        /// current line if a quantity is entered, then looks up the new code. With no item loaded,
        /// the code is simply looked up.
        /// </summary>
        private void Instance_BarcodeReaded(object sender, BarcodeEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.code) && e.code[0] == '%')
            {
                string umisteni = e.code.Substring(1);
                this.umisteniTextBox.Text = umisteni;
                return;
            }

            if (_actItemID != -1)
            {
                if (this.eanTextBox.Text == e.code)
                {
                    if (!string.IsNullOrEmpty(this.mnozstviTextBox.Text))
                    {
                        Int32 mnozstvi;
                        try
                        {
                            mnozstvi = int.Parse(this.mnozstviTextBox.Text);
                            this.mnozstviTextBox.Text = (mnozstvi + 1).ToString();
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Chybně zadané množství!", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        this.mnozstviTextBox.Text = "1";
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(this.mnozstviTextBox.Text))
                    {
                        this.insertItem();
                    }

                    this.eanTextBox.Text = e.code;
                    this.loadInfo();
                    return;
                }
            }
            else
            {
                this.eanTextBox.Text = e.code;
                this.loadInfo();
            }
        }

        /// <summary>
        /// Wired to both the EAN box and the OK button, so Enter in either one runs the lookup.
        /// </summary>
        private void EnterEAN_KeyDown(object sender, KeyEventArgs e)
        {
                if (e.KeyCode == Keys.Enter)
                {
                    this.loadInfo();
                }
        }

        /// <summary>
        /// Wired to the quantity and location boxes, so Enter in either one tries to add the line.
        /// </summary>
        private void EnterMnozstvi_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.insertItem();
            }
        }

        /// <summary>
        /// Keypress na klavesu ESC zavre okno
        /// </summary>
        private void ESC_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is true, so the form receives Escape before the focused control and it
            // works from any field.
            if (e.KeyCode == Keys.Escape)
            {
                this.back();
            }
        }

        /// <summary>
        /// Asks for confirmation only when lines have been collected. Answering No keeps the form
        /// open with its lines.
        /// </summary>
        private void back()
        {
            if (_items != null && _items.Count > 0)
            {
                DialogResult dr = MessageBox.Show("Je načteno " + _items.Count + " chcete opravdu zrušit vytváření dokladu?", "Upozornění", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (dr == DialogResult.No)
                {
                    return;
                }
            }
            GenericScanner.Instance.BarcodeReaded -= this.Instance_BarcodeReaded;
            this.Close();
        }

        /// <summary>
        /// Pro vraceni se zpet pomoci klavesy ESC
        /// </summary>
        private void DokladForm_Closed(object sender, EventArgs e)
        {
            // Turns off key preview, so the form no longer receives keys before its controls.
            this.KeyPreview = false;
        }

    }
}
