/*
 * Tests that SqlHelper's config queries return the connection to the "LorleVex" working database,
 * even after a failing statement, and that a failing ordinary query shows a box starting "CHYBA:"
 * and returns null.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Xunit;

namespace LorleVex.Tests
{
    /// <summary>
    /// The rules of SqlHelper that every screen rests on.
    /// </summary>
    [Collection("LorleVex")]
    public class SqlHelperTests
    {
        [Fact]
        public void ConfigQuery_ReachesBaseDatabase_ThenBackToWorkingOne()
        {
            // Selects the working database first, so the later check proves ConfigQuery switched
            // back.
            SqlHelper.Query("SELECT ID FROM Sklady");
            Assert.Equal("LorleVex", SqlHelper.DBName);

            DataTable config = SqlHelper.ConfigQuery("SELECT RefDokladType FROM DokladyConfig WHERE ID = @ID", new[] { new SqlParameter("@ID", 2) });
            Assert.Equal(2, config.Rows[0][0]);
            Assert.Equal("LorleVex", SqlHelper.SqlConnection.Database);

            // A bad column gives null; the following Query proves the connection still works.
            Assert.Null(SqlHelper.ConfigQuery("SELECT Nope FROM DokladyConfig", new SqlParameter[0]));
            Assert.Equal(2, SqlHelper.Query("SELECT ID FROM Sklady").Rows.Count);
        }

        [Fact]
        public void Query_FailingStatement_ShowsChyba_ReturnsNull()
        {
            List<string> boxes = new List<string>();
            DataTable table = null;
            // The lambda assigns table so the query's result can be checked after Ui.Drive.
            Ui.Drive(() => table = SqlHelper.Query("SELECT * FROM Nope"), Ui.Box(DialogResult.OK, boxes));
            Assert.StartsWith("CHYBA:", boxes[0]);
            Assert.Null(table);
        }
    }
}
