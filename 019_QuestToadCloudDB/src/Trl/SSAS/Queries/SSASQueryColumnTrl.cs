/*
 * Presents one cube column as a read-only column of a saved query. Name, description and datatype
 * are read through to the wrapped cube column. The location is the cube column's location
 * re-parsed with the saved-query type, and the column properties are fixed: no nulls, no key, no
 * default, read-only.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.DbProps;
using Quest.Toad.Trl;
using Quest.Toad.Services;
using Quest.FastData;
using Quest.Toad.Util;
using System.Data;
using Quest.Toad.Comparer;
using Quest.Toad.Dov;
using Quest.Toad.Cache;
using Quest.Toad.DbSql;
using Quest.Toad.CloudDB.DatabaseObject;

namespace Quest.Toad.CloudDB.Trl.SSAS.Queries
{
    internal class SSASQueryColumnTrl : ITrl, ITrlColumn, ITrlDatatype
    {
        private SSASBaseColumnTrl cubeColumn;
        private TrlReadOnlyParser parser;
        private IConnection connection;

        public SSASQueryColumnTrl(SSASBaseColumnTrl cubeColumn,
            IConnection conn) {
            this.cubeColumn = cubeColumn;
            // GetPapser reads the cubeColumn field, so the assignment above must come first.
            parser = GetPapser (cubeColumn.Location);
            connection = conn;
        }

        internal SSASBaseColumnTrl CubeColumn {
            get { return cubeColumn; }
        }

        private TrlReadOnlyParser GetPapser(string location) {
            TrlParser parser = new TrlParser(cubeColumn.Location);
            // Location returns this re-typed parser's Trl, so it is the cube column's location
            // with its type set to TypeView.
            parser.Type = SSASQueryListTrl.TypeView;
            return new TrlReadOnlyParser(parser);
        }
    
        #region ITrlColumn Members

        public bool AllowNulls
        {
            get { return false; }
        }

        public bool PrimaryKey
        {
            get { return false; }
        }

        public object DefaultValue
        {
            get { return null; }
        }

        public bool ReadOnly
        {
            get { return true; }
        }

        #endregion

        #region ITrlDatatype Members

        public string[] Categories
        {
            get { return null; }
        }

        public string Datatype
        {
            get { return cubeColumn.Datatype; }
        }

        public bool QuoteInSql
        {
            get { return true; }
        }

        #endregion

        #region ITrlParam Members

        public System.Data.ParameterDirection Direction
        {
            // Always reports ReturnValue, whatever the wrapped column is.
            get { return ParameterDirection.ReturnValue; }
        }

        #endregion

        #region ITrl Members

        TrlParser ITrl.Parser { get { return parser; } }
        /// <summary>
        /// A query column has no children, so the explicit GetTrls returns a new empty collection
        /// on each call.
        /// </summary>
        TrlCollection ITrl.GetTrls() { return new TrlCollection(); }

        public ITrlParser Parser
        {
            get { return parser; }
        }

        public string Name
        {
            get
            {
                return cubeColumn.FieldCaption;
            }
        }


      public string Description {
        get {
         return cubeColumn.Description;
        }
        // The setter discards the value; Description always reads the cube column's description.
        set {
        }
      }

        public string Location
        {
            get { return parser.Trl; }
        }

        public IConnection Connection
        {
            get { return connection; }
        }

        /// <summary>
        /// True only when a connection exists and is not connected; a null connection reports not
        /// disposed.
        /// </summary>
        public bool Disposed
        {
            get { return (Connection != null) && !Connection.Connected; }
        }

        #endregion
    }
}
