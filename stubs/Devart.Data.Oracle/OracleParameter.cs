// Stand-in for Devart dotConnect for Oracle (not served): only the members the Oracle parts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Devart.Data.Oracle
{
    public class OracleParameter : DbParameter, ICloneable
    {
        private OracleDbType oracleDbType = OracleDbType.VarChar;
        private object value;

        public OracleParameter() { }

        public OracleParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public OracleParameter(string parameterName, OracleDbType dbType)
        {
            ParameterName = parameterName;
            OracleDbType = dbType;
        }

        public OracleParameter(string parameterName, OracleDbType dbType, int size) : this(parameterName, dbType)
        {
            Size = size;
        }

        public OracleParameter(string parameterName, OracleDbType dbType, object value, ParameterDirection direction) : this(parameterName, dbType)
        {
            Value = value;
            Direction = direction;
        }

        public override DbType DbType { get; set; } = DbType.String;
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; } = "";
        public override int Size { get; set; }
        public override string SourceColumn { get; set; } = "";
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public new byte Precision { get; set; }
        public new byte Scale { get; set; }
        public string ObjectTypeName { get; set; }
        public int ArrayLength { get; set; }

        public OracleDbType OracleDbType
        {
            get { return oracleDbType; }
            set { oracleDbType = value; }
        }

        /// <summary>
        /// Assigning a value leaves OracleDbType at VarChar unless it is set separately. The real
        /// provider infers the parameter type from the assigned value when no type was given.
        /// </summary>
        public override object Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>The value in its provider form; this stand-in keeps one value for both.</summary>
        public object OracleValue
        {
            get { return value; }
            set { this.value = value; }
        }

        public override void ResetDbType() { DbType = DbType.String; }

        public OracleParameter Clone()
        {
            return (OracleParameter)MemberwiseClone();
        }

        object ICloneable.Clone() => Clone();
    }

    public class OracleParameterCollection : DbParameterCollection
    {
        private readonly List<OracleParameter> items = new List<OracleParameter>();
        private readonly object syncRoot = new object();

        public new OracleParameter this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public new OracleParameter this[string name]
        {
            get { return items[IndexOf(name)]; }
            set { items[IndexOf(name)] = value; }
        }

        public OracleParameter Add(OracleParameter parameter)
        {
            items.Add(parameter);
            return parameter;
        }

        public OracleParameter Add(string name, OracleDbType dbType) => Add(new OracleParameter(name, dbType));

        public OracleParameter Add(string name, OracleDbType dbType, int size) => Add(new OracleParameter(name, dbType, size));

        public OracleParameter Add(string name, object value) => Add(new OracleParameter(name, value));

        public OracleParameter AddWithValue(string name, object value) => Add(new OracleParameter(name, value));

        public override int Add(object value)
        {
            items.Add((OracleParameter)value);
            return items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object v in values) Add(v);
        }

        public override void Clear() => items.Clear();
        public override bool Contains(object value) => items.Contains(value as OracleParameter);
        public override bool Contains(string value) => IndexOf(value) >= 0;
        public override void CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
        public override int Count => items.Count;
        public override IEnumerator GetEnumerator() => items.GetEnumerator();
        public override int IndexOf(object value) => items.IndexOf(value as OracleParameter);

        public override int IndexOf(string parameterName)
        {
            string name = (parameterName ?? "").TrimStart(':');
            return items.FindIndex(p => string.Equals((p.ParameterName ?? "").TrimStart(':'), name, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value) => items.Insert(index, (OracleParameter)value);
        public override void Remove(object value) => items.Remove(value as OracleParameter);
        public override void RemoveAt(int index) => items.RemoveAt(index);
        public override void RemoveAt(string parameterName) => items.RemoveAt(IndexOf(parameterName));
        public override object SyncRoot => syncRoot;
        protected override DbParameter GetParameter(int index) => items[index];
        protected override DbParameter GetParameter(string parameterName) => items[IndexOf(parameterName)];
        protected override void SetParameter(int index, DbParameter value) => items[index] = (OracleParameter)value;
        protected override void SetParameter(string parameterName, DbParameter value) => items[IndexOf(parameterName)] = (OracleParameter)value;
    }
}
