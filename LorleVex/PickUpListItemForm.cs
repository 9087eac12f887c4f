using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace LorleVex
{
    public partial class PickUpListItemForm : Form
    {
        DataTable _data;
        int _actRow;
        UserObject _user;
        bool _question;

        public PickUpListItemForm(DataTable input, UserObject login)
        {
            InitializeComponent();
            _data = input;
            _actRow = -1;
            _user = login;
            this.statusLabel.Text = "Přihlášen: " + _user.UserName;
        }

        private void LoadData()
        {
            // Advances before reading, so the first call lands on row 0. Rows already skipped or
            // already loaded are passed over by recursing, one call per passed row.
            _actRow++;
            if (_actRow < _data.Rows.Count)
            {
                if (!Convert.ToBoolean(_data.Rows[_actRow]["VPrPreskocit"]) && !Convert.ToBoolean(_data.Rows[_actRow]["VPrNacteno"]))
                {
                    umisteniLabel.Text = _data.Rows[_actRow]["VPrUmisteni"].ToString();
                    nazevLabel.Text = _data.Rows[_actRow]["SText"].ToString();
                    mnozstviLabel.Text = _data.Rows[_actRow]["Mnozstvi"].ToString();
                    kontejnerLabel.Text = _data.Rows[_actRow]["Kontejner"].ToString();
                }
                else LoadData();
            }
            else
            {
                // The scanner is a shared instance, so the handler is detached before closing;
                // otherwise it would keep firing into this form. A new delegate to the same method
                // and target compares equal, so removal works.
                GenericBarcode.GenericBarcode.GenericScanner.Instance.BarcodeReaded -= new GenericBarcode.GenericBarcode.BarcodeReadedHandler(Instance_BarcodeReaded);
                MessageBox.Show("Všechny položky byly načteny.", "Info");
                umisteniLabel.Text = String.Empty;
                nazevLabel.Text = String.Empty;
                mnozstviLabel.Text = String.Empty;
                kontejnerLabel.Text = String.Empty;
                // Yes tells the caller the whole list was worked through; back() closes with
                // Cancel instead.
                this.DialogResult = DialogResult.Yes;
                Close();
            }
        }

        private void PickUpListItemForm_Load(object sender, EventArgs e)
        {
            GenericBarcode.GenericBarcode.GenericScanner.Instance.BarcodeReaded += new GenericBarcode.GenericBarcode.BarcodeReadedHandler(Instance_BarcodeReaded);
            LoadData();
        }

        void Instance_BarcodeReaded(object sender, GenericBarcode.GenericBarcode.BarcodeEventArgs e)
        {
            this.eanTextBox.Text = e.code;
            LoadCode(e.code);
        }

        private void LoadCode(string code)
        {
            // The remaining quantity lives only in the label text and is counted down there.
            if (code == _data.Rows[_actRow]["EAN"].ToString())
            {
                if (Convert.ToInt32(mnozstviLabel.Text) > 1)
                {
                    // Asked at most once per item: after answering No, _question stays true and
                    // each scan just subtracts one. Example: 12, No → 11, next scan → 10, and so
                    // on down to 1.
                    if (Convert.ToInt32(mnozstviLabel.Text) > 10 && !_question)
                    {
                        _question = true;
                        DialogResult dr = MessageBox.Show("Chcete načíst všech " + mnozstviLabel.Text + " položek?", "Dotaz", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dr == DialogResult.Yes)
                        {
                            eanTextBox.Text = String.Empty;
                            if (!updateItemState(Convert.ToInt32(_data.Rows[_actRow]["ID"])))
                                return;
                            _question = false;
                            LoadData();
                        }
                        else mnozstviLabel.Text = (Convert.ToInt32(mnozstviLabel.Text) - 1).ToString();
                    }
                    else mnozstviLabel.Text = (Convert.ToInt32(mnozstviLabel.Text) - 1).ToString();
                }
                else
                {
                    eanTextBox.Text = string.Empty;
                    if (!updateItemState(Convert.ToInt32(_data.Rows[_actRow]["ID"])))
                        return;
                    _question = false;
                    LoadData();
                }
            }
            else MessageBox.Show("Chybný kód!");
        }

        private void backBtn_Click(object sender, EventArgs e)
        {
            back();
        }

        /// <summary>
        /// False when the database did not take the update; Query has shown the error.
        /// </summary>
        private bool updateItemState(Int32 itemID)
        {
            SqlParameter[] plist = new SqlParameter[1];

            plist[0] = new SqlParameter();
            plist[0].ParameterName = "@ID";
            plist[0].Value = itemID;

            return SqlHelper.Query("UPDATE OBJpol SET VPrNacteno = 1 WHERE ID = @ID", plist) != null;
        }

        private void skipOBJ(Int32 pickUpID)
        {
            SqlParameter[] plist = new SqlParameter[1];

            plist[0] = new SqlParameter();
            plist[0].ParameterName = "@pickUpPolID";
            plist[0].Value = pickUpID;

            // Clears the loaded flag on the order's lines before flagging the pick-up row as
            // skipped.
            if (SqlHelper.Query("UPDATE OBJpol SET OBJpol.VPrNacteno = 0 FROM OBJpol JOIN VTbPickupListpol ON VTbPickupListpol.VPrOBJID = OBJpol.RefAg WHERE VTbPickupListpol.ID = @pickUpPolID", plist) == null)
                return;

            plist = new SqlParameter[1];

            plist[0] = new SqlParameter();
            plist[0].ParameterName = "@pickUpPolID";
            plist[0].Value = pickUpID;

            if (SqlHelper.Query("UPDATE VTbPickUpListpol SET VPrPreskocit = 1 WHERE ID = @pickUpPolID", plist) == null)
                return;

            // Flags every local row of the same order, so LoadData passes all of them.
            foreach (DataRow dr in _data.Rows)
            {
                if (Convert.ToInt32(dr["PickUpPolID"]) == pickUpID) dr["VPrPreskocit"] = 1;
            }

            _question = false;
            LoadData();
        }

        private void skipBtn_Click(object sender, EventArgs e)
        {
            // Defaults to No, because a skipped order must be handled by hand.
            if (MessageBox.Show("Opravdu chcete přeskočit objednávku " + _data.Rows[_actRow]["PickUpPolCislo"] + "? Objednávku musí následně spracovat obsluha ručně!", "Potvrzení přeskočení objednávky", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                skipOBJ(Convert.ToInt32(_data.Rows[_actRow]["PickUpPolID"]));
            }
        }

        private void eanOkBtn_Click(object sender, EventArgs e)
        {
            LoadCode(eanTextBox.Text);
        }

        /// <summary>
        /// Receives keys from the text box too, because the form has KeyPreview set.
        /// </summary>
        private void Enter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) LoadCode(eanTextBox.Text);
            if (e.KeyCode == Keys.Escape) back();
        }

        private void back()
        {
            GenericBarcode.GenericBarcode.GenericScanner.Instance.BarcodeReaded -= new GenericBarcode.GenericBarcode.BarcodeReadedHandler(Instance_BarcodeReaded);
            this.DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
