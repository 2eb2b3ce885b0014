/*
 * Describes one index column: its name, data type, nullability, sort order, whether it is a key
 * expression, and its period type. Setting SortType always raises SortTypeChanged, even when the
 * new value equals the old one.
 */
using System;
using System.Xml.Serialization;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.Db;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using Quest.Toad.Cg.Tools;
using Quest.Toad.DatabaseCompare;
using DorleRia.Schema.DB2.Scripter;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.FastData;

namespace Quest.Toad.DB2.DB
{
    public sealed class DBIndexColumn
    {
        #region Properties
        public String Name { get; set; }
        public String DataType { get; set; }
        public Boolean NotNull { get; set; }

        private DorleRia.Schema.DB2.DBModel.CNS2Index.OrderInd _sortType;
        public DorleRia.Schema.DB2.DBModel.CNS2Index.OrderInd SortType { 
            get 
            { 
                return this._sortType; 
            } 
            set 
            { 
                this._sortType = value;
                // The event fires only when a handler is attached, with this column as sender and
                // empty arguments.
                if (this.SortTypeChanged != null)
                    this.SortTypeChanged(this, EventArgs.Empty);
            } 
        }
        public bool IsKeyExpr { get; set; }
        public PeriodColTypeEnum PeriodType { get; set; }
        #endregion

        public event EventHandler<EventArgs> SortTypeChanged;
    }
}
