/*
 * Keeps one shared, static SQL Server connection and runs parameterized queries on it, returning
 * DataTables. Connect opens the database named in ConfigInfo and reads a database name from its
 * Config table. It then points the shared connection at that database and keeps its connection
 * string in cs. Query connects lazily and fills a table. ConfigQuery briefly points the connection
 * back at the configured database, then calls Connect to switch it back.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Windows.Forms;

namespace LorleVex
{
    public class SqlHelper
    {        
        /// <summary>
        /// Connection string for the database read from Config. Only Connect sets it, and only when
        /// that table returns a row; Connect's else branch and Test reuse it.
        /// </summary>
        public static string cs;
        public static SqlConnection SqlConnection = null;
        public static string DBName = String.Empty;

        /// <summary>
        /// Returns true whenever it returns; failures from Open or Fill reach the caller as
        /// exceptions. If Config returns no rows, the closed first connection to the configured
        /// database is opened again and stays in use.
        /// </summary>
        public static bool Connect()
        {
            if (SqlConnection == null)
            {
                ConfigInfo info = ConfigInfo.GetInstatnce();
                String connectionString = "Data Source=" + info.Server + ";Initial Catalog=" + info.Database + ";User ID=" + info.User + ";Password=" + info.Password + ";";
                SqlConnection = new SqlConnection(connectionString);

                SqlConnection.Open();

                DataTable dtSqlServerName = new DataTable();
                SqlCommand cmdSqlServerName = new SqlCommand();
                cmdSqlServerName.CommandText = "SELECT TOP(1) DBName FROM Config";
                cmdSqlServerName.Connection = SqlConnection;
                SqlDataAdapter daSqlServerName = new SqlDataAdapter(cmdSqlServerName);
                daSqlServerName.Fill(dtSqlServerName);
                SqlConnection.Close();

                
                if (dtSqlServerName != null && dtSqlServerName.Rows.Count > 0)
                {
                    DBName = dtSqlServerName.Rows[0][0].ToString();
                    cs = "Data Source=" + info.Server + ";Initial Catalog=" + SqlHelper.DBName + ";User ID=" + info.User + ";Password=" + info.Password + ";";
                    SqlConnection = new SqlConnection(cs);
                }
            }
            else
            {               
                // Later calls, such as after Dispose or ConfigQuery, build a new connection from
                // cs instead of reading the configuration again.
                SqlConnection = new SqlConnection(cs);
            }
            SqlConnection.Open();

            return true;
        }

        static void SqlConnection_InfoMessage(object sender, SqlInfoMessageEventArgs e)
        {

        }


        public static bool Test()
        {
            if (SqlConnection != null)
            {
                try
                {
                    SqlConnection.Close();
                }
                catch
                {
                }
            }
            try
            {
                // Any exception from Open makes Test return false, and the connection it tried
                // stays in the field either way.
                SqlConnection = new SqlConnection(cs);
                SqlConnection.Open();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static void Dispose()
        {
            if (SqlConnection != null)
            {
                // The reference is kept, so a later Connect takes its else branch and reopens from
                // cs.
                SqlConnection.Close();
            }
        }


        public static DataTable Query(string query)
        {
            return Query(query, new SqlParameter[0]);
        }

        public static DataTable Query(string query, SqlParameter[] parameters)
        {
            // Connect runs only when no connection object exists yet. An existing one is used as
            // it is, whether or not it is open.
            if (SqlConnection == null)
            {
                SqlHelper.Connect();
            }

            DataTable table = new DataTable();
            // Only SqlException is caught; any other exception reaches the caller.
            try
            { 
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = query;
                foreach (SqlParameter o in parameters)
                {
                    cmd.Parameters.Add(o);
                }
                cmd.Connection = SqlConnection;
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(table);
            }
             catch (SqlException ex)
            {
                // The error is shown, and null tells the caller that nothing was read or stored.
                MessageBox.Show("CHYBA:" + ex.Message);
                return null;
            }
            return table;
        }

        public static DataTable ConfigQuery(string query, SqlParameter[] parameters)
        {
            // je to výjimka... protože kdyby šla funkce query tak je každý kdo zjistí k čemu je tento soubor napojen... a může měnit data!

            if (SqlConnection != null)
            {
                SqlConnection.Close();
            }
           
            ConfigInfo info = ConfigInfo.GetInstatnce();
            // This local cs hides the static field, so the stored string for the Config database
            // stays unchanged for the reconnect below.
            var cs = "Data Source=" + info.Server + ";Initial Catalog=" + info.Database + ";User ID=" + info.User + ";Password=" + info.Password + ";";
            SqlConnection = new SqlConnection(cs);
            SqlConnection.Open();

            DataTable table = new DataTable();
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = query;
                foreach (SqlParameter o in parameters)
                {
                    cmd.Parameters.Add(o);
                }
                cmd.Connection = SqlConnection;
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(table);      
            }
            catch (SqlException)
            {
                // On a SQL error this returns null, like Query.
                SqlConnection.Close();
                SqlHelper.Connect();
                return null;
            }

            SqlConnection.Close();
            // SqlConnection is not null here, so Connect opens a fresh connection from the stored
            // cs. This returns the shared connection to the database named in Config.
            SqlHelper.Connect();
            return table;
        }

    }

}
