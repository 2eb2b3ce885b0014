/*
 * Turns the parameter rows of one subroutine into ParameterTrl nodes shown in a grid.
 * ParameterListTrl reads its already fetched FastTable. It first asks the live cache for a ready
 * list keyed by that table; otherwise it builds one ParameterTrl per row and stores the result
 * back in the cache. Each ParameterTrl keeps its data type and direction and works out once
 * whether values of its type need quoting. It may also carry a quoted table type name.
 */
using Quest.Toad.Dov;
using Quest.Toad.SAPHana.Trl.SAPHana.Datatype;
using Quest.Toad.SAPHana.Trl.SAPHana.Parameter;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Parameter
{
    using System;
    using System.Data;
    using Quest.FastData;
    using Quest.Toad.Cache;
    using Quest.Toad.Db;
    using System.Windows.Forms;

    public class ParameterListTrl : SqlTrl, ITrlShowExtended
    {
        public ParameterListTrl(string trl, IConnection conn) : base(trl, conn) { }

        /// <summary>
        /// The location is the parent's location, a slash and the type; for example, parent
        /// location X and type P give X/P.
        /// </summary>
        public ParameterListTrl(ITrl trl, IConnection conn, string type) : this(string.Format("{0}/{1}", trl.Location, type), conn) { }


        /// <summary>
        /// Declared new, so this grid view is used only when called through a ParameterListTrl
        /// reference.
        /// </summary>
        public new Control Show(Control previous)
        {
            BaseGridViewControl ctrl = BaseGridViewControl.CheckControl(this, previous, null);
            ctrl.Trl = this;
            return ctrl;
        }

        public new Control Show()
        {
            return Show(null);
        }


        public override TrlCollection GetTrls()
        {
            FastTable dataTable = this.FastTable;
            // With no fetched table the result is an empty collection and the cache is not
            // touched.
            if (null != dataTable)
            {
                Quest.Toad.Cache.LiveCacheEntry cache = GetLiveCache();
                if (null != cache)
                {
                    TrlCollection returned = cache.GetTrlList(dataTable);
                    // A cache hit returns the earlier list as it is, skipping row parsing.
                    if (null != returned)
                    {
                        return returned;
                    }
                }
                TrlCollection returnedTrl = new TrlCollection();
                foreach (FastRow row in dataTable)
                {
                    String paramName = row["PARAMETER_NAME"].ToString();
                    String dirString = row["PARAMETER_TYPE"].ToString();
                    // IN, OUT and RETURN map to their directions; any other text, for example
                    // INOUT, falls back to InputOutput.
                    ParameterDirection dir = ParameterDirection.InputOutput;
                    if (dirString == "IN")
                    {
                        dir = ParameterDirection.Input;
                    }
                    else if (dirString == "OUT")
                    {
                        dir = ParameterDirection.Output;
                    }
                    else if (dirString == "RETURN")
                    {
                        dir = ParameterDirection.ReturnValue;
                    }
                    string type = row["DATA_TYPE_NAME"].ToString();
                    // The parent's first Extra part is passed as the parameter's owner.
                    ParameterTrl trl = new ParameterTrl(this.Parser.Schema, this.Parser.DatabaseObject, this.Parser.Extra[0], paramName, type, dir, this.Connection);
                    if (type == "TABLE_TYPE")
                    {
                        // Only the schema is wrapped in double quotes; for example, schema S and
                        // name T give "S".T.
                        trl.TableType = string.Format("\"{0}\".{1}", row["TABLE_TYPE_SCHEMA"], row["TABLE_TYPE_NAME"]); 
                    }
                    returnedTrl.Add(trl);
                }
                if (null != cache)
                {
                    // Storing the new list lets the next call with the same table reuse it.
                    cache.SetTrlList(dataTable, returnedTrl);
                }
                return returnedTrl;
            }
            return new TrlCollection();
        }
    }

    public class ParameterTrl : BaseTrl, ITrlDatatype
    {
        private string datatype;
        private ParameterDirection direction;
        private bool? quoteInSql = null;
        private string tabletype;

        public ParameterTrl(string schema, string subroutineName, string owner, string paramName, string datatype, ParameterDirection direction, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(ParameterTrl), schema, subroutineName, owner, paramName, null, null, conn))
        {
            this.datatype = datatype;
            this.direction = direction;
        }

        #region ITrlDatatype Members
        public string Datatype
        {
            get
            {
                return datatype;
            }
        }
        #endregion

        public bool QuoteInSql
        {
            get
            {
                if (false == quoteInSql.HasValue)
                {
                    // Computed on first read and kept in the nullable field, so the type check
                    // runs at most once per parameter.
                    quoteInSql = DataTypeTrl.TypeNeedsToBeQuoted(datatype);
                }
                return quoteInSql.Value;
            }
        }


        public ParameterDirection Direction
        {
            get { return direction; }
        }
        public string TableType
        {
            get { return tabletype; }
            // The list sets this only for TABLE_TYPE parameters; otherwise it stays null.
            set { tabletype = value; }
        }
    }
}
