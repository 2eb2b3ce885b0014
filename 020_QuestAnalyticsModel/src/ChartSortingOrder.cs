/*
 * Keeps an ordered list of sort columns for a chart; position 0 is the one that MoveToTop
 * promotes. AddSortedColumn picks a default direction from the column's data type. Load rebuilds
 * entries by resolving each saved DropColumnGUID through the chart, so Chart must be assigned
 * before Load is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Quest.Analytics.Utils;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Model.Exceptions;

namespace Quest.Analytics.Model
{
    public partial class ChartSortingOrder : ICloneable, IComponentXML
    {
        #region Declarations

        public ChartViewBase Chart { get; set; }

        private List<SortColumn> m_SortedColumns;
        public List<SortColumn> SortedColumns
        {
            get
            {
                return m_SortedColumns;
            }
            set
            {
                m_SortedColumns = value;
            }
        }
        #endregion

        #region Constructors

        public ChartSortingOrder()
        {
            m_SortedColumns = new List<SortColumn>();
        }

        /// <summary>
        /// A column whose GUID is already in the list is ignored. Date and time columns use the
        /// two-argument SortColumn constructor and sort ascending. Other columns sort ascending,
        /// unless GetColumnType classes them as measures, which get None.
        /// </summary>
        public void AddSortedColumn(DropColumn objDropColumn)
        {
            int Ct = SortedColumns.Where(f => f.GUID == objDropColumn.GUID).Count();
            if (Ct == 0)
            {
                SortColumn objSortCol;
                if ((objDropColumn.Column.DataType == DataType.Date || objDropColumn.Column.DataType == DataType.Time))
                {
                    objSortCol = new SortColumn(objDropColumn, true);
                    objSortCol.SortingOrder = SortColumnSortingOrder.Asc;
                    this.m_SortedColumns.Add(objSortCol);
                    return;
                }
                objSortCol = new SortColumn(objDropColumn);
                ColumnType objColType = ChartViewBaseExtensions.GetColumnType(objDropColumn.Column.DataType);
                if (objColType == ColumnType.Measure)
                    objSortCol.SortingOrder = SortColumnSortingOrder.None;
                else
                    objSortCol.SortingOrder = SortColumnSortingOrder.Asc;
                this.m_SortedColumns.Add(objSortCol);
            }
        }

        /// <summary>
        /// Removes only when exactly one entry has the GUID; with zero or several matches the list
        /// is left as it is.
        /// </summary>
        public void RemoveSortedColumn(DropColumn objDropColumn)
        {
            int Ct = SortedColumns.Where(f => f.GUID == objDropColumn.GUID).Count();
            if (Ct == 1)
            {
                SortColumn objSortColumn = SortedColumns.SingleOrDefault(f => f.GUID == objDropColumn.GUID);
                this.m_SortedColumns.Remove(objSortColumn);
            }
        }


        /// <summary>
        /// Throws when a DifferenceFrom quick calculation at mark scope is applied to the column's
        /// chart.
        /// </summary>
        public void MoveToTop(SortColumn objDropColumnSorting)
        {
            if (objDropColumnSorting.Chart.IsQuicCalcApplied(ChartCalculationType.DifferenceFrom, ChartCalculationScope.Mark))
            {
                throw new ChartCustomException(ChartExceptionType.SortingNotApplicableInPoP);
            }
            SortColumn objSortColumnTemp;
            // For date and time, the existing entry is matched by the column's InternalName and
            // moved to the front as it is. For other types, the entry with the same GUID is
            // removed and the object passed in is inserted in its place.
            if (objDropColumnSorting.Column.DataType == DataType.Date || objDropColumnSorting.Column.DataType == DataType.Time)
            {
                objSortColumnTemp = this.m_SortedColumns.FirstOrDefault(f => f.Column.InternalName == objDropColumnSorting.Column.InternalName);
                this.m_SortedColumns.Remove(objSortColumnTemp);
                this.m_SortedColumns.Insert(0, objSortColumnTemp);
                return;
            }
            SortColumn objSortColumn = this.m_SortedColumns.SingleOrDefault(f => f.GUID == objDropColumnSorting.GUID);
            this.m_SortedColumns.Remove(objSortColumn);
            this.m_SortedColumns.Insert(0,objDropColumnSorting);
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// The copy gets a new list that holds the same SortColumn objects, so changing an entry
        /// affects both copies.
        /// </summary>
        public object Clone()
        {
            ChartSortingOrder objClone = (ChartSortingOrder)this.MemberwiseClone();
            objClone.SortedColumns = new List<SortColumn>();
            objClone.SortedColumns.AddRange(this.SortedColumns);
            objClone.Chart = this.Chart;
            return objClone;
        }

        /// <summary>
        /// The entries are replaced by the list's clone(NewChart) extension result, and Chart
        /// points to the new chart.
        /// </summary>
        public object Clone(ChartViewBase NewChart)
        {
            ChartSortingOrder objClone = (ChartSortingOrder)this.Clone();
            objClone.SortedColumns = this.SortedColumns.clone(NewChart);
            objClone.Chart = NewChart;
            return objClone;
        }

        #endregion
        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xEleChartSorting = xDoc.CreateElement("ChartSorting");
            foreach (SortColumn objSorCol in this.m_SortedColumns)
            {
                xEleChartSorting.AppendChild(objSorCol.GetXml(xDoc));
            }
            return xEleChartSorting;
        }

        /// <summary>
        /// Each child must carry a DropColumnGUID. A probe DropColumn with that GUID is resolved
        /// through Chart.FindUsedDropColumn, and entries whose column cannot be resolved are
        /// skipped. Entries are added to the current list without clearing it first.
        /// </summary>
        public void Load(XmlElement objXmlEleComponent)
        {
            foreach (XmlNode objXmlNodeSortCol in objXmlEleComponent)
            {
                string strDropColumnGUID = objXmlNodeSortCol.Attributes["DropColumnGUID"].Value;
                DropColumn objDropColumn = new DropColumn(this.Chart);
                objDropColumn.GUID = new Guid(strDropColumnGUID);
                objDropColumn = this.Chart.FindUsedDropColumn(objDropColumn);

                if (objDropColumn != null && objDropColumn.Column != null)
                {
                    // As in AddSortedColumn, date and time columns use the two-argument SortColumn
                    // constructor before their saved settings are loaded.
                    if (objDropColumn.Column.DataType == DataType.Date || objDropColumn.Column.DataType == DataType.Time)
                    {
                        SortColumn objSortCol = new SortColumn(objDropColumn, true);
                        objSortCol.Load((XmlElement)objXmlNodeSortCol);
                        this.m_SortedColumns.Add(objSortCol);
                    }
                    else
                    {
                        SortColumn objSortCol = new SortColumn(objDropColumn);
                        objSortCol.Load((XmlElement)objXmlNodeSortCol);
                        this.m_SortedColumns.Add(objSortCol);
                    }
                }
            }
        }
    }
}
