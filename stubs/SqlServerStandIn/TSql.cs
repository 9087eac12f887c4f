// Part of the SQL Server stand-in (not Microsoft's code): turns the T-SQL that LorleVex sends into
// SQLite statements, rewriting only the forms the project uses.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    public static class TSql
    {
        static readonly HashSet<string> StatementStarts = new HashSet<string> { "INSERT", "UPDATE", "DELETE", "CREATE", "BEGIN", "COMMIT", "ROLLBACK" };

        /// <summary>
        /// Splits a batch into statements, at semicolons and before each statement keyword that
        /// stands outside quotes and parentheses, and rewrites each for SQLite.
        /// </summary>
        public static List<string> Translate(string batch)
        {
            List<string> result = new List<string>();
            StringBuilder current = new StringBuilder();
            int depth = 0;
            for (int i = 0; i < batch.Length; i++)
            {
                char c = batch[i];
                if (c == '\'')
                {
                    // A doubled quote stands for one quote inside the string.
                    int end = i + 1;
                    while (end < batch.Length && !(batch[end] == '\'' && (end + 1 == batch.Length || batch[end + 1] != '\'')))
                        end += batch[end] == '\'' ? 2 : 1;
                    current.Append(batch, i, System.Math.Min(end + 1, batch.Length) - i);
                    i = end;
                    continue;
                }
                if (c == '-' && i + 1 < batch.Length && batch[i + 1] == '-')
                {
                    while (i < batch.Length && batch[i] != '\n')
                        i++;
                    continue;
                }
                if (c == '(') depth++;
                if (c == ')') depth--;
                if (depth == 0 && c == ';')
                {
                    Flush(current, result);
                    continue;
                }
                if (depth == 0 && char.IsLetter(c) && (i == 0 || !(char.IsLetterOrDigit(batch[i - 1]) || batch[i - 1] == '_' || batch[i - 1] == '.' || batch[i - 1] == '@')))
                {
                    int end = i;
                    while (end < batch.Length && (char.IsLetterOrDigit(batch[end]) || batch[end] == '_'))
                        end++;
                    string word = batch.Substring(i, end - i);
                    if (StatementStarts.Contains(word.ToUpperInvariant()))
                        Flush(current, result);
                    current.Append(word);
                    i = end - 1;
                    continue;
                }
                current.Append(c);
            }
            Flush(current, result);
            return result;
        }

        static void Flush(StringBuilder current, List<string> result)
        {
            string statement = current.ToString().Trim();
            current.Clear();
            if (statement.Length > 0)
                result.Add(Rewrite(statement));
        }

        static string Rewrite(string sql)
        {
            const RegexOptions opt = RegexOptions.IgnoreCase | RegexOptions.Singleline;
            if (Regex.IsMatch(sql, @"^BEGIN\s+TRAN", opt)) return "BEGIN";
            if (Regex.IsMatch(sql, @"^COMMIT\b", opt)) return "COMMIT";
            if (Regex.IsMatch(sql, @"^ROLLBACK\b", opt)) return "ROLLBACK";
            sql = Regex.Replace(sql, @"(?<![\w'])N'", "'");
            // GETDATE() becomes SQLite's local time as text to the whole second, where SQL Server
            // returns a datetime value with fractions of a second.
            sql = Regex.Replace(sql, @"\bGETDATE\s*\(\s*\)", "datetime('now','localtime')", opt);
            sql = Regex.Replace(sql, @"\bSCOPE_IDENTITY\s*\(\s*\)", "last_insert_rowid()", opt);
            sql = Regex.Replace(sql, @"\bint\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)\s*(NOT\s+NULL\s+)?PRIMARY\s+KEY", "INTEGER PRIMARY KEY AUTOINCREMENT", opt);
            Match top = Regex.Match(sql, @"\bTOP\s*(\(\s*(\d+)\s*\)|(\d+))", opt);
            // TOP(n) or TOP n is removed from where it stands, and LIMIT n is added at the end of
            // the whole statement, so SELECT TOP(1) ID FROM t WHERE x becomes SELECT ID FROM t
            // WHERE x LIMIT 1.
            if (top.Success)
                sql = sql.Remove(top.Index, top.Length) + " LIMIT " + (top.Groups[2].Success ? top.Groups[2].Value : top.Groups[3].Value);
            // UPDATE t SET t.c = v FROM t JOIN ... WHERE ...: SQLite names the target once, so the
            // joined rows are chosen by rowid.
            Match update = Regex.Match(sql, @"^UPDATE\s+(\w+)\s+SET\s+(.*?)\s+FROM\s+(.*)$", opt);
            if (update.Success)
            {
                string table = update.Groups[1].Value;
                string set = Regex.Replace(update.Groups[2].Value, @"\b" + table + @"\.", "", RegexOptions.IgnoreCase);
                sql = "UPDATE " + table + " SET " + set + " WHERE rowid IN (SELECT " + table + ".rowid FROM " + update.Groups[3].Value + ")";
            }
            return sql;
        }
    }
}
