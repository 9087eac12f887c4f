/*
 * Drives the program's forms through whole user journeys and checks both what the screens show and
 * what the database holds afterwards. Each test gives Ui.Drive a call that opens a modal form and
 * an ordered list of steps. Ui.On steps act on a form of the named type, and an optional second
 * lambda is a condition on that form. Ui.Box steps answer a message box with a chosen result and
 * can collect its text into a list that the test then compares exactly. Scans reach the program
 * through GenericScanner.Instance, or through a ScanInput set as console input on the start-up
 * path. The shared xUnit collection keeps these tests from running in parallel with one another.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static GenericBarcode.GenericBarcode;

namespace LorleVex.Tests
{
    /// <summary>
    /// The program as a user goes through it: its start, and each screen from the main menu.
    /// </summary>
    [Collection("LorleVex")]
    public class ScreenTests
    {
        /// <summary>
        /// Raises the barcode event on the shared scanner instance, so the open form receives the
        /// code exactly as it would from a hardware read.
        /// </summary>
        static void Scan(string code)
        {
            GenericScanner.Instance.DoBarcodeReaded(new BarcodeEventArgs(code));
        }

        static string Text(Form form, string label)
        {
            return Ui.Get<Label>(form, label).Text;
        }

        static DataTable Query(string sql)
        {
            return SqlHelper.Query(sql);
        }

        /// <summary>
        /// Puts the given steps between a click on a main menu button and a click on exitBtn. Every
        /// step list must therefore bring the user back to the main menu for that closing click.
        /// The menu is built for a fixed signed-in user and is disposed once its dialog returns.
        /// </summary>
        static void Menu(string button, params Step[] steps)
        {
            List<Step> all = new List<Step>();
            all.Add(Ui.On<MainMenuForm>(f => Ui.Click(f, button)));
            all.AddRange(steps);
            all.Add(Ui.On<MainMenuForm>(f => Ui.Click(f, "exitBtn")));
            using (MainMenuForm menu = new MainMenuForm(StandIn.Novak))
                Ui.Drive(() => menu.ShowDialog(), all.ToArray());
        }

        [Fact]
        public void Start_SignsIn_DeviceScanReachesOpenScreen_Konec()
        {
            // The device scan reaches the program through console input here, not through Scan,
            // because the program is started through its real entry point.
            ScanInput device = new ScanInput();
            Console.SetIn(device);
            string info = null;
            // The second InfoForm step waits until infoLabel is no longer empty, because the
            // scanned result only appears after the scan has been handled.
            Ui.Drive(() => typeof(LoginForm).Assembly.EntryPoint.Invoke(null, null),
                Ui.On<LoginForm>(f => { Ui.Type(f, "userTextBox", "novak"); Ui.Type(f, "passwordTextBox", "heslo"); Ui.Click(f, "okBtn"); }),
                Ui.On<MainMenuForm>(f => { Assert.Equal("Přihlášen: novak", Text(f, "statusLabel")); Ui.Click(f, "infoBtn"); }),
                Ui.On<InfoForm>(f => device.Scan("8590000000011")),
                Ui.On<InfoForm>(f => { info = Text(f, "infoLabel"); Ui.Click(f, "backBtn"); }, f => Text(f, "infoLabel") != ""),
                Ui.On<MainMenuForm>(f => Ui.Click(f, "exitBtn")));
            // A scanned EAN lists one block per location, first main and then pick-up, each with
            // code, name, stock, free quantity and location.
            Assert.Equal("Hlavní: A100 Šroub M6\nStav 10, volné 5, umístění A01\nPick-up: A100 Šroub M6\nStav 4, volné 4, umístění P01\n", info);
        }

        [Fact]
        public void Login_WrongPasswordWarnsAndStays_BackAtStartLeaves()
        {
            // Console input is replaced as in the start test, so the entry point runs with the
            // same input source even though nothing is scanned.
            Console.SetIn(new ScanInput());
            List<string> boxes = new List<string>();
            // A wrong password raises one OK box and leaves LoginForm open with back set; clicking
            // backBtn then ends the program.
            Ui.Drive(() => typeof(LoginForm).Assembly.EntryPoint.Invoke(null, null),
                Ui.On<LoginForm>(f => { Ui.Type(f, "userTextBox", "novak"); Ui.Type(f, "passwordTextBox", "spatne"); Ui.Click(f, "okBtn"); }),
                Ui.Box(DialogResult.OK, boxes),
                Ui.On<LoginForm>(f => { Assert.True(f.back); Ui.Click(f, "backBtn"); }));
            Assert.Equal(new[] { "Chybné jméno nebo heslo!" }, boxes);
        }

        [Fact]
        public void MenuLogin_BackKeepsUser_SignInChangesIt()
        {
            // The menu shows the user once its login dialog has returned and been disposed.
            LoginForm login = null;
            // Leaving the dialog with backBtn keeps the current user. Pressing Enter submits like
            // okBtn and signs the other user in.
            Menu("loginBtn",
                Ui.On<LoginForm>(f => { login = f; Ui.Click(f, "backBtn"); }),
                Ui.On<MainMenuForm>(f => { Assert.Equal("Přihlášen: novak", Text(f, "statusLabel")); Ui.Click(f, "loginBtn"); }, f => login.IsDisposed),
                Ui.On<LoginForm>(f => { login = f; Ui.Type(f, "userTextBox", "svoboda"); Ui.Type(f, "passwordTextBox", "tajne"); Ui.Key(f, Keys.Enter); }),
                Ui.On<MainMenuForm>(f => Assert.Equal("Přihlášen: svoboda", Text(f, "statusLabel")), f => login.IsDisposed));
        }

        [Fact]
        public void Info_TypedUnknownEan_NotFound()
        {
            // Enter on a typed unknown EAN sets infoLabel at once, and Escape closes the info form
            // back to the menu.
            Menu("infoBtn",
                Ui.On<InfoForm>(f => { Ui.Type(f, "eanTextBox", "123"); Ui.Key(f, Keys.Enter); Assert.Equal("EAN nenalezen!", Text(f, "infoLabel")); Ui.Key(f, Keys.Escape); }));
        }

        [Fact]
        public void PickUpList_ScannedToTheEnd_FlagsLoadedLines()
        {
            List<string> boxes = new List<string>();
            // The first list opens on container K1. The first scan is the wrong code and raises a
            // box. After one scan of the right item the quantity label reads 1, and after the
            // second the next item, Matice M6, is shown. Scanning that item finishes the list with
            // a closing box.
            Menu("pickUpBtn",
                Ui.On<PickUpListForm>(f => { Ui.Get<ListBox>(f, "listsListBox").SelectedIndex = 0; Ui.Click(f, "okBtn"); }),
                Ui.On<PickUpListItemForm>(f => { Assert.Equal("K1", Text(f, "kontejnerLabel")); Scan("8590000000028"); }),
                Ui.Box(DialogResult.OK, boxes),
                Ui.On<PickUpListItemForm>(f => { Scan("8590000000011"); Assert.Equal("1", Text(f, "mnozstviLabel")); Scan("8590000000011"); Assert.Equal("Matice M6", Text(f, "nazevLabel")); Scan("8590000000028"); }),
                Ui.Box(DialogResult.OK, boxes),
                Ui.On<PickUpListForm>(f => Ui.Click(f, "backBtn")));
            Assert.Equal(new[] { "Chybný kód!", "Všechny položky byly načteny." }, boxes);
            // Every order line with RefAg 1 must end up flagged as loaded.
            DataTable lines = Query("SELECT VPrNacteno FROM OBJpol WHERE RefAg = 1");
            Assert.All(lines.Rows.Cast<DataRow>(), r => Assert.True((bool)r[0]));
        }

        [Fact]
        public void PickUpList_SkippedOrder_IsFlaggedAndPassedOver()
        {
            List<string> boxes = new List<string>();
            // Skipping asks Yes/No with a question that begins with the order number. A single
            // scan on an item with quantity 12 asks whether to load all 12; after Yes an OK box
            // follows.
            Menu("pickUpBtn",
                Ui.On<PickUpListForm>(f => { Ui.Get<ListBox>(f, "listsListBox").SelectedIndex = 1; Ui.Click(f, "okBtn"); }),
                Ui.On<PickUpListItemForm>(f => { Assert.Equal("Šroub M6", Text(f, "nazevLabel")); Ui.Click(f, "skipBtn"); }),
                Ui.Box(DialogResult.Yes, boxes),
                Ui.On<PickUpListItemForm>(f => { Assert.Equal("12", Text(f, "mnozstviLabel")); Scan("8590000000028"); }),
                Ui.Box(DialogResult.Yes, boxes),
                Ui.Box(DialogResult.OK, boxes),
                Ui.On<PickUpListForm>(f => Ui.Click(f, "backBtn")));
            Assert.StartsWith("Opravdu chcete přeskočit objednávku OBJ-3?", boxes[0]);
            Assert.Equal("Chcete načíst všech 12 položek?", boxes[1]);
            Assert.True((bool)Query("SELECT VPrPreskocit FROM VTbPickUpListpol WHERE ID = 3").Rows[0][0]);
            Assert.False((bool)Query("SELECT VPrNacteno FROM OBJpol WHERE ID = 4").Rows[0][0]);
            Assert.True((bool)Query("SELECT VPrNacteno FROM OBJpol WHERE ID = 3").Rows[0][0]);
        }

        [Fact]
        public void Prijem_ScannedLines_ImportedIntoVTbDoklady()
        {
            List<string> boxes = new List<string>();
            // Another device (svoboda) writes a header right after this one's.
            StandIn.Sqlite("CREATE TRIGGER druhe AFTER INSERT ON VTbDoklady WHEN NEW.RefVPrCreator = 1 BEGIN " +
                "INSERT INTO VTbDoklady (RefVPrCreator, VPrDatCreate, RefVPrTypDokladu, VPrDoExport) VALUES (2, datetime('now'), 1, 1); END");
            try
            {
                Menu("dokladyBtn",
                    Ui.On<DokladSelectForm>(f => Ui.Click(f, "prijemBtn")),
                    Ui.On<DokladForm>(f =>
                    {
                        // These scans of 8590000000028, followed by the %Z9 location scan, produce
                        // the first imported line with quantity 2 and location Z9.
                        Scan("8590000000028");
                        Scan("8590000000028");
                        Scan("8590000000028");
                        Scan("%Z9");
                        // This item is loaded, then dropped by the unknown EAN below, so insertBtn
                        // has nothing to insert and raises the first box.
                        Scan("8590000000011");
                        // An unknown EAN drops the item loaded before.
                        Ui.Type(f, "eanTextBox", "123");
                        Ui.Click(f, "okBtn");
                        Ui.Type(f, "mnozstviTextBox", "4");
                        Ui.Click(f, "insertBtn");
                    }),
                    Ui.Box(DialogResult.OK, boxes),
                    Ui.On<DokladForm>(f =>
                    {
                        // The item is scanned again with quantity 3. Importing then writes both
                        // lines and reports success.
                        Scan("8590000000011");
                        Ui.Type(f, "mnozstviTextBox", "3");
                        Ui.Click(f, "importBtn");
                    }),
                    Ui.Box(DialogResult.OK, boxes),
                    Ui.On<DokladSelectForm>(f => Ui.Click(f, "backBtn")));
            }
            finally
            {
                // The trigger is dropped in finally, so later tests see no extra headers even if
                // this one fails.
                StandIn.Sqlite("DROP TRIGGER druhe");
            }
            Assert.Equal(new[] { "Není načtena žádná položka!", "Doklad byl úspěšně naimportován." }, boxes);
            // The newest header from creator 1 is the one this import wrote.
            DataRow doklad = Query("SELECT ID, RefVPrCreator, RefVPrTypDokladu, VPrDoExport, VPrRefToSklad FROM VTbDoklady WHERE RefVPrCreator = 1 ORDER BY ID DESC").Rows[0];
            // Expects document type 2 for the receipt, the export flag set, and VPrRefToSklad 1.
            Assert.Equal(new object[] { 1, 2, true, 1 }, new[] { doklad[1], doklad[2], doklad[3], doklad[4] });
            DataTable lines = Query("SELECT RefAg, VPrEAN, VPrMnozstvi, VPrUmisteni, VPrRefSKz, VPrKod, VPrNazev FROM VTbDokladypol ORDER BY ID");
            // Lines are read in ID order; the last two belong to this import and carry its header
            // ID.
            Assert.Equal(new object[] { doklad[0], "8590000000028", 2, "Z9", 3, "B200", "Matice M6" }, lines.Rows[lines.Rows.Count - 2].ItemArray);
            Assert.Equal(new object[] { doklad[0], "8590000000011", 3, "A01", 1, "A100", "Šroub M6" }, lines.Rows[lines.Rows.Count - 1].ItemArray);
        }

        [Fact]
        public void Prevod_OverAvailableStock_Refused()
        {
            List<string> boxes = new List<string>();
            // The header count taken here is compared at the end to prove a cancelled document
            // writes nothing.
            int before = Query("SELECT ID FROM VTbDoklady").Rows.Count;
            Menu("dokladyBtn",
                Ui.On<DokladSelectForm>(f => Ui.Click(f, "prevodBtn")),
                Ui.On<DokladForm>(f =>
                {
                    Ui.Type(f, "eanTextBox", "8590000000011");
                    // Enter on the EAN box loads the item and shows its available quantity, 5, as
                    // the limit.
                    Ui.Key(Ui.Get<TextBox>(f, "eanTextBox"), Keys.Enter);
                    Assert.Equal("/5", Text(f, "maxMnozLabel"));
                    Ui.Type(f, "mnozstviTextBox", "6");
                    // 6 is above the limit of 5, so the insert is refused with a box, and 5 is
                    // accepted next.
                    Ui.Click(f, "insertBtn");
                }),
                Ui.Box(DialogResult.OK, boxes),
                Ui.On<DokladForm>(f => { Ui.Type(f, "mnozstviTextBox", "5"); Ui.Click(f, "insertBtn"); Ui.Click(f, "backBtn"); }),
                Ui.Box(DialogResult.Yes, boxes),
                Ui.On<DokladSelectForm>(f => Ui.Key(f, Keys.Escape)));
            // Leaving with one line loaded asks for confirmation, and the Yes answer cancels the
            // document.
            Assert.Equal(new[] { "Bylo překročeno maximální množství!", "Je načteno 1 chcete opravdu zrušit vytváření dokladu?" }, boxes);
            Assert.Equal(before, Query("SELECT ID FROM VTbDoklady").Rows.Count);
        }

        [Fact]
        public void DalsiDoklady_TemplateOpensDokladFormWithItsWarehouses()
        {
            // uniBtn lists two templates. The first opens DokladForm, where this EAN shows a limit
            // of 50.
            Menu("dokladyBtn",
                Ui.On<DokladSelectForm>(f => Ui.Click(f, "uniBtn")),
                Ui.On<DokladyTempSelectForm>(f =>
                {
                    ListBox list = Ui.Get<ListBox>(f, "tempListBox");
                    Assert.Equal(2, list.Items.Count);
                    list.SelectedIndex = 0;
                    Ui.Click(f, "okBtn");
                }),
                Ui.On<DokladForm>(f =>
                {
                    Ui.Type(f, "eanTextBox", "8590000000028");
                    Ui.Click(f, "okBtn");
                    Assert.Equal("/50", Text(f, "maxMnozLabel"));
                    Ui.Key(f, Keys.Escape);
                }),
                Ui.On<DokladyTempSelectForm>(f => Ui.Click(f, "backBtn")),
                Ui.On<DokladSelectForm>(f => Ui.Click(f, "backBtn")));
        }

        [Fact]
        public void Inventura_CountedItem_WritesStocktakingLine()
        {
            List<string> boxes = new List<string>();
            Menu("invBtn",
                Ui.On<InvSelectForm>(f =>
                {
                    // A warehouse must be chosen in the combo before scans are checked against it.
                    Ui.Get<ComboBox>(f, "skladComboBox").SelectedIndex = 0;
                    Scan("123");
                    Assert.Equal("EAN nenalezen!", Text(f, "nazevLabel"));
                    // A known EAN fills in its stored location B06, and the %C1 scan then replaces
                    // it with C1.
                    Scan("8590000000066");
                    Assert.Equal("B06", Ui.Get<TextBox>(f, "umisteniTextBox").Text);
                    Scan("%C1");
                    // -1 is refused with a box, while 0 is accepted below as a valid count.
                    Ui.Type(f, "mnozstviTextBox", "-1");
                    Ui.Key(Ui.Get<TextBox>(f, "mnozstviTextBox"), Keys.Enter);
                }),
                Ui.Box(DialogResult.OK, boxes),
                Ui.On<InvSelectForm>(f => { Ui.Type(f, "mnozstviTextBox", "0"); Ui.Click(f, "insertBtn"); Ui.Click(f, "backBtn"); }));
            Assert.Equal(new[] { "Chybně zadané množství!" }, boxes);
            DataRow line = Query("SELECT RefSklad, RefSKz, VPrUmisteni, VPrMnozstvi, RefVPrCreator FROM VTbInventura").Rows[0];
            // The stocktaking line keeps warehouse 1, item 9, the scanned location C1, quantity 0
            // and creator 1.
            Assert.Equal(new object[] { 1, 9, "C1", 0, 1 }, line.ItemArray);
        }

        [Fact]
        public void Umisteni_ClearsOneByScanAndAll_OfTheWarehouseOnly()
        {
            List<string> boxes = new List<string>();
            // Twelve extra items at C09 in warehouse 1 give more rows than the grid shows at once.
            for (int i = 0; i < 12; i++)
                StandIn.Sqlite("INSERT INTO SKz (RefSklad, IDS, Nazev, VPrUmisteni) VALUES (1, 'E" + i + "', 'Hřebík', 'C09')");
            // Counts rows in the grid's bound table, so it reflects removals from the data and not
            // what is drawn on screen.
            Func<Form, int> rows = f => ((DataTable)Ui.Get<DataGrid>(f, "itemsDataGrid").DataSource).Rows.Count;
            Menu("umisteniBtn",
                Ui.On<UmisteniSkladForm>(f => { Ui.Type(f, "umisteniTextBox", "C09"); Ui.Click(f, "okBtn"); }),
                Ui.On<UmisteniPolozkyForm>(f =>
                {
                    // The last row lies below the rows on screen.
                    DataGrid grid = Ui.Get<DataGrid>(f, "itemsDataGrid");
                    Assert.True(grid.VisibleRowCount < 12);
                    // Selects the last row, 11 with a zero base, which lies below the visible
                    // area.
                    grid.CurrentRowIndex = 11;
                    Ui.Click(f, "removeBtn");
                }),
                Ui.Box(DialogResult.Yes),
                Ui.On<UmisteniPolozkyForm>(f =>
                {
                    // Confirmed removal of one row leaves 11.
                    Assert.Equal(11, rows(f));
                    // The database refuses the next update, as under a lock timeout.
                    StandIn.Sqlite("CREATE TRIGGER zamek BEFORE UPDATE ON SKz BEGIN SELECT RAISE(ABORT, 'Lock request time out period exceeded.'); END");
                    // With the trigger in place this removal fails. The box text starts with
                    // CHYBA: and the grid keeps all 11 rows.
                    Ui.Get<DataGrid>(f, "itemsDataGrid").CurrentRowIndex = 0;
                    Ui.Click(f, "removeBtn");
                }),
                Ui.Box(DialogResult.Yes),
                Ui.Box(DialogResult.OK, boxes),
                Ui.On<UmisteniPolozkyForm>(f => { StandIn.Sqlite("DROP TRIGGER zamek"); Assert.Equal(11, rows(f)); Ui.Click(f, "backBtn"); }),
                Ui.On<UmisteniSkladForm>(f => { Ui.Type(f, "umisteniTextBox", "B05"); Ui.Click(f, "okBtn"); }),
                Ui.On<UmisteniPolozkyForm>(f => Ui.Click(f, "removeBtn")),
                Ui.Box(DialogResult.Yes),
                Ui.On<UmisteniPolozkyForm>(f => Scan("8590000000059")),
                Ui.Box(DialogResult.Yes),
                Ui.On<UmisteniPolozkyForm>(f => Ui.Click(f, "removeAllBtn")),
                Ui.Box(DialogResult.Yes),
                // The emptied list is tapped.
                Ui.On<UmisteniPolozkyForm>(f => { Ui.Get<DataGrid>(f, "itemsDataGrid").Focus(); Ui.Click(f, "backBtn"); }),
                Ui.On<UmisteniSkladForm>(f => Ui.Click(f, "backBtn")));
            Assert.StartsWith("CHYBA:", boxes[0]);
            // The failed removal left all 11 C09 rows in place.
            Assert.Equal(11, Query("SELECT ID FROM SKz WHERE VPrUmisteni = 'C09'").Rows.Count);
            // Clearing B05 touched only warehouse 1; the B05 row in warehouse 2 stays.
            Assert.Equal(0, Query("SELECT ID FROM SKz WHERE VPrUmisteni = 'B05' AND RefSklad = 1").Rows.Count);
            Assert.Equal(1, Query("SELECT ID FROM SKz WHERE VPrUmisteni = 'B05' AND RefSklad = 2").Rows.Count);
        }

        [Fact]
        public void UmisteniSklad_EmptyLocationWarns_PercentScanSetsIt()
        {
            List<string> boxes = new List<string>();
            // okBtn with no location raises a box. A %B06 scan fills the location, and Enter opens
            // its single-row list; Escape then leads back to the menu.
            Menu("umisteniBtn",
                Ui.On<UmisteniSkladForm>(f => Ui.Click(f, "okBtn")),
                Ui.Box(DialogResult.OK, boxes),
                Ui.On<UmisteniSkladForm>(f => { Scan("%B06"); Ui.Key(f, Keys.Enter); }),
                Ui.On<UmisteniPolozkyForm>(f => { Assert.Equal(1, ((DataTable)Ui.Get<DataGrid>(f, "itemsDataGrid").DataSource).Rows.Count); Ui.Key(f, Keys.Escape); }),
                Ui.On<UmisteniSkladForm>(f => Ui.Key(f, Keys.Escape)));
            Assert.Equal(new[] { "Není zadané umístění!" }, boxes);
        }
    }
}
