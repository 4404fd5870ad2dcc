// Stand-in for the Jet OLE DB data reader: the rows SQLite returned, read to the end at once and
// held with Jet's .NET types (Int32, Decimal, Boolean, DateTime, Guid, String, Double).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace OleDbSqlite
{
    /// <summary>
    /// Holds every row of the query in a DataTable read through a DataTableReader, so all rows are
    /// fetched before the first Read, where OleDb streams them. Only one result set is kept, so
    /// NextResult is always false.
    /// </summary>
    public sealed class OleDbDataReader : DbDataReader
    {
        private readonly DataTableReader _r;
        private readonly int _recordsAffected;
        internal event EventHandler Closed;

        private OleDbDataReader(DataTable table, int recordsAffected)
        {
            _r = table.CreateDataReader();
            _recordsAffected = recordsAffected;
        }

        internal static OleDbDataReader Buffer(SqliteDataReader r)
        {
            int n = r.FieldCount;
            string[] decl = new string[n];
            Type[] types = new Type[n];
            for (int i = 0; i < n; i++)
            {
                decl[i] = r.GetDataTypeName(i).ToUpperInvariant();
                if (decl[i].Length > 0)
                    types[i] = JetSql.JetType(r.GetFieldType(i), decl[i]);
            }
            List<object[]> rows = new List<object[]>();
            while (r.Read())
            {
                object[] row = new object[n];
                for (int i = 0; i < n; i++)
                {
                    row[i] = JetSql.FromSqlite(r.GetValue(i), decl[i]);
                    if (decl[i].Length == 0 && !(row[i] is DBNull))
                        types[i] = types[i] == null || types[i] == row[i].GetType() ? row[i].GetType() : typeof(object);
                }
                rows.Add(row);
            }
            DataTable table = new DataTable();
            for (int i = 0; i < n; i++)
            {
                // SQLite marks a column of a nested join that shares its name with another as
                // "Name:1"; Jet keeps the plain name.
                string name = System.Text.RegularExpressions.Regex.Replace(r.GetName(i), @":\d+$", "");
                string unique = name;
                for (int k = 1; table.Columns.Contains(unique); k++)
                    unique = name + k;
                table.Columns.Add(unique, types[i] ?? typeof(object));
            }
            foreach (object[] row in rows)
                table.Rows.Add(row);
            return new OleDbDataReader(table, r.RecordsAffected);
        }

        public override void Close()
        {
            if (_r.IsClosed)
                return;
            _r.Close();
            if (Closed != null)
                Closed(this, EventArgs.Empty);
        }

        public override int Depth { get { return 0; } }
        public override int FieldCount { get { return _r.FieldCount; } }
        public override bool HasRows { get { return _r.HasRows; } }
        public override bool IsClosed { get { return _r.IsClosed; } }
        public override int RecordsAffected { get { return _recordsAffected; } }
        public override object this[int ordinal] { get { return _r[ordinal]; } }
        public override object this[string name] { get { return _r[name]; } }
        public override bool GetBoolean(int ordinal) { return _r.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return _r.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return _r.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return _r.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return _r.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        /// <summary>
        /// Gives the .NET type name that the DataTableReader reports, where OleDb gives the
        /// provider's DBTYPE name.
        /// </summary>
        public override string GetDataTypeName(int ordinal) { return _r.GetDataTypeName(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return _r.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return _r.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return _r.GetDouble(ordinal); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
        public override Type GetFieldType(int ordinal) { return _r.GetFieldType(ordinal); }
        public override float GetFloat(int ordinal) { return _r.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return _r.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return _r.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return _r.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return _r.GetInt64(ordinal); }
        public override string GetName(int ordinal) { return _r.GetName(ordinal); }
        public override int GetOrdinal(string name) { return _r.GetOrdinal(name); }
        public override DataTable GetSchemaTable() { return _r.GetSchemaTable(); }
        public override string GetString(int ordinal) { return _r.GetString(ordinal); }
        public override object GetValue(int ordinal) { return _r.GetValue(ordinal); }
        public override int GetValues(object[] values) { return _r.GetValues(values); }
        public override bool IsDBNull(int ordinal) { return _r.IsDBNull(ordinal); }
        public override bool NextResult() { return false; }
        public override bool Read() { return _r.Read(); }
    }
}
