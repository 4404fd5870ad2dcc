// Stand-in for the Jet OLE DB parameter and its collection: positional ('?') parameters, bound
// in the order they were added, whatever their names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace OleDbSqlite
{
    /// <summary>
    /// OleDbType and DbType are stored apart here and neither is used to bind the value, where
    /// OleDb keeps the two in step.
    /// </summary>
    public sealed class OleDbParameter : DbParameter
    {
        public OleDbParameter() { }

        public OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public OleDbType OleDbType { get; set; }
        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override object Value { get; set; }

        public override void ResetDbType()
        {
            DbType = DbType.Object;
        }
    }

    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        private readonly List<OleDbParameter> _items = new List<OleDbParameter>();

        /// <summary>
        /// Accepts null, which OleDb rejects with an exception.
        /// </summary>
        public OleDbParameter Add(OleDbParameter value)
        {
            _items.Add(value);
            return value;
        }

        public OleDbParameter Add(string name, DbType type)
        {
            OleDbParameter p = new OleDbParameter(name, null);
            p.DbType = type;
            return Add(p);
        }

        public OleDbParameter AddWithValue(string name, object value)
        {
            return Add(new OleDbParameter(name, value));
        }

        public new OleDbParameter this[int index]
        {
            get { return _items[index]; }
            set { _items[index] = value; }
        }

        public override int Add(object value)
        {
            _items.Add((OleDbParameter)value);
            return _items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object v in values)
                Add(v);
        }

        public override void Clear() { _items.Clear(); }
        public override bool Contains(object value) { return _items.Contains(value as OleDbParameter); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)_items).CopyTo(array, index); }
        public override int Count { get { return _items.Count; } }
        public override IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
        protected override DbParameter GetParameter(int index) { return _items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return _items[IndexOf(parameterName)]; }
        public override int IndexOf(object value) { return _items.IndexOf(value as OleDbParameter); }
        public override int IndexOf(string parameterName) { return _items.FindIndex(p => p.ParameterName == parameterName); }
        public override void Insert(int index, object value) { _items.Insert(index, (OleDbParameter)value); }
        public override void Remove(object value) { _items.Remove(value as OleDbParameter); }
        public override void RemoveAt(int index) { _items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { RemoveAt(IndexOf(parameterName)); }
        protected override void SetParameter(int index, DbParameter value) { _items[index] = (OleDbParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { _items[IndexOf(parameterName)] = (OleDbParameter)value; }
        public override object SyncRoot { get { return ((ICollection)_items).SyncRoot; } }
    }
}
