// Part of the Jet stand-in: rewrites the Jet SQL the program sends where SQLite refuses it or
// reads it otherwise, and carries values between Jet's .NET types and SQLite storage
// (True = -1, dates as 'yyyy-MM-dd HH:mm:ss' text, currency as REAL, Guid as text).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace OleDbSqlite
{
    internal sealed class JetStatement
    {
        public string Sql;
        /// <summary>Target file of INSERT INTO t (...) IN 'file' SELECT ..., else null.</summary>
        public string AttachPath;
    }

    internal static class JetSql
    {
        internal const string DateFormat = "yyyy-MM-dd HH:mm:ss";
        internal const string AttachedName = "jet_in";
        private const RegexOptions Ci = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        private static readonly Regex DateText = new Regex(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}$");
        private static readonly Regex DateLiteral = new Regex(@"\G#([0-9][0-9/.\-: ]*(?:[ap]m)?)#", RegexOptions.IgnoreCase);
        private static readonly Regex Token = new Regex("\u0001(\\d+)\u0002");

        public static JetStatement Translate(string sql)
        {
            List<string> literals = new List<string>();
            string s = Mask(sql ?? string.Empty, literals);

            s = Regex.Replace(s, @"\bdelete\s+\*\s+from\b", "delete from", Ci);
            s = Regex.Replace(s, @"\bisnull\s*\(", "jet_isnull(", Ci);
            s = Regex.Replace(s, @"\bgetdate\s*\(\s*\)", "strftime('%Y-%m-%d %H:%M:%S','now','localtime')", Ci);
            s = Regex.Replace(s, @"\bdate\s*\(\s*\)", "strftime('%Y-%m-%d 00:00:00','now','localtime')", Ci);
            s = Regex.Replace(s, @"\bchr\s*\(", "char(", Ci);
            // Jet's + joins text: beside a text literal or Chr(n) it is SQLite's ||
            s = Regex.Replace(s, "(\u0001\\d+\u0002|char\\(\\d+\\))\\s*\\+", "$1 ||", Ci);
            s = Regex.Replace(s, "\\+(\\s*)(?=\u0001\\d+\u0002|char\\()", "||$1", Ci);
            // Jet's & joins text and reads a Null column beside it as empty text
            s = Regex.Replace(s, @"\b([a-z_]\w*(?:\.\w+)?)(?=\s*&)|(?<=&\s*)([a-z_]\w*(?:\.\w+)?)\b(?![(.])", "ifnull($1$2,'')", Ci);
            s = s.Replace("&", "||");
            s = Regex.Replace(s, @"\btrue\b", "-1", Ci);
            s = Regex.Replace(s, @"\bfalse\b", "0", Ci);
            s = Regex.Replace(s, @"@@identity\b", "last_insert_rowid()", Ci);

            // SELECT TOP n ... -> SELECT ... LIMIT n
            Match top = Regex.Match(s, @"^(\s*select\s+(?:distinct\s+)?)top\s+(\d+)\s+", Ci);
            if (top.Success)
            {
                s = top.Groups[1].Value + s.Substring(top.Length);
                s = s.TrimEnd();
                if (s.EndsWith(";")) s = s.Substring(0, s.Length - 1);
                s += " limit " + top.Groups[2].Value;
            }

            // T-SQL UPDATE t SET ... FROM t [INNER JOIN u ON c] [WHERE w]
            Match upd = Regex.Match(s, @"^\s*update\s+(\w+)\s+set\s+(.*?)\s+from\s+(\w+)(?:\s+inner\s+join\s+(\w+)\s+on\s+(.*?))?(?:\s+where\s+(.*?))?\s*;?\s*$", Ci);
            if (upd.Success && string.Equals(upd.Groups[1].Value, upd.Groups[3].Value, StringComparison.OrdinalIgnoreCase))
            {
                string table = upd.Groups[1].Value;
                string set = Regex.Replace(upd.Groups[2].Value, @"\b" + table + @"\.", "", Ci);
                string where = upd.Groups[6].Success ? upd.Groups[6].Value : null;
                if (upd.Groups[4].Success)
                    s = string.Format("update {0} set {1} from {2} where ({3}){4}", table, set, upd.Groups[4].Value,
                        upd.Groups[5].Value, where == null ? "" : " and (" + where + ")");
                else
                    s = string.Format("update {0} set {1}{2}", table, set, where == null ? "" : " where " + where);
            }

            JetStatement st = new JetStatement();
            // INSERT INTO t (...) IN 'file' SELECT ... -> INSERT INTO jet_in.t (...) SELECT ... on the attached file
            Match ins = Regex.Match(s, "^\\s*insert\\s+into\\s+(\\w+)\\s*(\\([^)]*\\))\\s*in\\s+\u0001(\\d+)\u0002\\s*(select\\b.*)$", Ci);
            if (ins.Success)
            {
                string lit = literals[int.Parse(ins.Groups[3].Value)];
                st.AttachPath = lit.Substring(1, lit.Length - 2).Replace("''", "'");
                s = string.Format("insert into {0}.{1} {2} {3}", AttachedName, ins.Groups[1].Value, ins.Groups[2].Value, ins.Groups[4].Value);
            }
            st.Sql = Token.Replace(s, m => literals[int.Parse(m.Groups[1].Value)]);
            return st;
        }

        /// <summary>
        /// Replaces literals and bracketed names with tokens, so rewriting never touches them:
        /// '...' and Jet's "..." become SQLite '...' strings, #date# becomes a date string.
        /// </summary>
        private static string Mask(string sql, List<string> literals)
        {
            StringBuilder sb = new StringBuilder();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                string lit = null;
                if (c == '\'' || c == '"')
                {
                    int j = i + 1;
                    StringBuilder content = new StringBuilder();
                    while (j < sql.Length)
                    {
                        if (sql[j] == c)
                        {
                            if (j + 1 < sql.Length && sql[j + 1] == c) { content.Append(c); j += 2; continue; }
                            break;
                        }
                        content.Append(sql[j]);
                        j++;
                    }
                    lit = "'" + content.ToString().Replace("'", "''") + "'";
                    i = j + 1;
                }
                else if (c == '[')
                {
                    int j = sql.IndexOf(']', i);
                    if (j < 0) j = sql.Length - 1;
                    lit = sql.Substring(i, j - i + 1);
                    i = j + 1;
                }
                else if (c == '#')
                {
                    Match m = DateLiteral.Match(sql, i);
                    if (m.Success)
                    {
                        DateTime d = DateTime.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
                        lit = "'" + d.ToString(DateFormat, CultureInfo.InvariantCulture) + "'";
                        i += m.Length;
                    }
                }
                if (lit == null)
                {
                    sb.Append(c);
                    i++;
                    continue;
                }
                sb.Append('\u0001').Append(literals.Count).Append('\u0002');
                literals.Add(lit);
            }
            return sb.ToString();
        }

        /// <summary>A parameter value as SQLite stores it.</summary>
        public static object ToSqlite(object value)
        {
            if (value == null || value is DBNull) return DBNull.Value;
            if (value is bool) return (bool)value ? -1L : 0L;
            if (value is DateTime) return ((DateTime)value).ToString(DateFormat, CultureInfo.InvariantCulture);
            if (value is Guid) return ((Guid)value).ToString("D");
            if (value is decimal) return (double)(decimal)value;
            if (value is Enum) return Convert.ToInt64(value);
            return value;
        }

        /// <summary>
        /// A value read from SQLite as Jet gives it: Jet has no 64-bit integers (Long is Int32,
        /// COUNT too; only a column declared BIGINT keeps Int64), and a date computed in an
        /// expression (MIN/MAX, GetDate()) is a DateTime.
        /// </summary>
        public static object FromSqlite(object value, string declType)
        {
            bool declared = !string.IsNullOrEmpty(declType);
            if (value is long && declType != "BIGINT")
            {
                long l = (long)value;
                if (l >= int.MinValue && l <= int.MaxValue) return (int)l;
            }
            else if (!declared && value is string && DateText.IsMatch((string)value))
                return DateTime.ParseExact((string)value, DateFormat, CultureInfo.InvariantCulture);
            return value;
        }

        public static Type JetType(Type sqliteType, string declType)
        {
            return sqliteType == typeof(long) && declType != "BIGINT" ? typeof(int) : sqliteType;
        }
    }
}
