/*
 * Holds the sorting settings for one chart column. These are the order, a custom order of values,
 * whether to sort by the column's text or by a measure column, and, for plain date or time
 * columns, a list of child sort columns with one per date component. The constructors fill that
 * child list differently depending on whether they start from a drop column or a fact column.
 * GetDateSortingColumns cuts the list down to the levels the chart shows. GetXml writes everything
 * as a DropColumnSorting element and Load reads it back, merging saved children into any list a
 * constructor already built. Both hand the remaining fields to the base DropColumn.
 */
using Quest.Analytics.Model.Enums;
using Quest.Talsaro.Logger;
using FastData;
using Newtonsoft.Json;
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.XPath;

namespace Quest.Analytics.Model
{
    public class SortColumn : DropColumn
    {
        /// <summary>
        /// Child sort columns, one per date or time component, each with its own order. The field
        /// initializer gives every instance an empty list before any constructor body runs, so
        /// non-date columns keep it empty.
        /// </summary>
        private List<SortColumn> m_DateSotringColumnInfo = new List<SortColumn>();
        private SortColumnSortingOrder m_SortingOrder;
        /// <summary>
        /// Values in the order the user wants them to appear; GetXml stores each as a CDATA Value
        /// element and Load appends them back.
        /// </summary>
        private List<string> m_CustomSortingValue;

        public SortColumnSortingOrder SortingOrder
        {
            get
            {
                return m_SortingOrder;
            }
            set
            {
                m_SortingOrder = value;
            }
        }

        public bool IsVisible { get; set; }


        public List<SortColumn> DateSotringColumnInfo
        {
            get
            {
                return m_DateSotringColumnInfo;
            }
            set
            {
                m_DateSotringColumnInfo = value;
            }
        }

        public List<string> CustomSortingValue
        {
            get
            {
                return m_CustomSortingValue;
            }
            set
            {
                m_CustomSortingValue = value;
            }
        }
        /// <summary>
        /// Builds one string dictionary per fact column the sort applies to. A Date column viewed
        /// as DateTime, or a Time column viewed as Time, expands to its date group columns. Any
        /// other column yields a single entry for itself.
        /// </summary>
        public override List<Dictionary<string, string>> FCColumns
        {
            get
            {
                List<Dictionary<string, string>> Cols = new List<Dictionary<string, string>>();
                List<FactColumn> factColumns = new List<FactColumn>();

                if (Column.DataType == DataType.Date && Column.DateViewOption == DateOptionView.DateTime)
                {
                    factColumns = GetDateGroupColumns(false);

                    // An empty group list falls back to the column itself, so these date and time
                    // cases always produce at least one entry.
                    if (factColumns.Count == 0)
                        factColumns.Add(Column);
                }
                else if (Column.DataType == DataType.Time && Column.DateViewOption == DateOptionView.Time)
                {
                    factColumns = GetDateGroupColumns(false);

                    if (factColumns.Count == 0)
                        factColumns.Add(Column);
                }
                else
                {
                    factColumns.Add(Column);
                }

                foreach (var FC in factColumns)
                {
                    Dictionary<string, string> column = new Dictionary<string, string>()
                        { { "name", FC.FriendlyName },
                          { "GUID", FC.GUID.ToString() },
                          { "dvo", FC.DateViewOption.ToString() },
                          { "CalcType", FC.CalcType.ToString()},
                          { "FCinternalname", FC.InternalName }
                        };


                    // IsLastNode is added only for a column with no next hierarchy column;
                    // otherwise the key is absent rather than set to False.
                    if (FC.NextHierarchyColumn == null)
                        column["IsLastNode"] = true.ToString();

                    // Numeric columns take their format from GetNumericFormat, and date and time
                    // columns from their display properties; other types get no DisplayFormat key
                    // at all.
                    if (FC.DataType == DataType.Numeric)
                        column["DisplayFormat"] = GetNumericFormat(FC);
                    else if (FC.DataType == DataType.Date || FC.DataType == DataType.Time)
                        column["DisplayFormat"] = FC.DisplayProperties.FormatString;

                    Cols.Add(column);
                }

                return Cols;
            }
        }
        public SortBy SortBy { get; set; }

        /// <summary>
        /// String views of the sort settings. The two measure-related ones below return an empty
        /// string when no measure column is set.
        /// </summary>
        public string SORTBY { get { return SortBy.ToString(); } }
        public string SORTBYMEASURECOLUMN
        {
            get
            {
                if (SortByMeasureColumn != null)
                    return SortByMeasureColumn.DisplayNameForSort;
                return string.Empty;
            }
        }
        public string SORTBYMEASURECOLUMNID
        {
            get
            {
                if (SortByMeasureColumn != null)
                    return SortByMeasureColumn.GUID.ToString();
                return string.Empty;
            }
        }
        /// <summary>
        /// GUID of the drop column whose measure drives the sort, set by SortByDropColumn or Load;
        /// Guid.Empty means no such column.
        /// </summary>
        public Guid SortBYColumnid { get; set; } = Guid.Empty;

        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public FactColumn SortByMeasureColumn { get; set; }

        /// <summary>
        /// Write-only shortcut: assigning a drop column copies its fact column into
        /// SortByMeasureColumn and its GUID into SortBYColumnid. Assigning null leaves both
        /// unchanged.
        /// </summary>
        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public DropColumn SortByDropColumn
        {
            set
            {
                if (value != null)
                {
                    SortByMeasureColumn = value.Column;
                    SortBYColumnid = value.GUID;
                }
            }
        }
        public string SORT_ORDER
        {
            get
            {
                return m_SortingOrder.ToString();
            }
        }
        public bool useAdditionalSort = false;
        public Dictionary<string, List<string>> AdditionalCustomSortValue = new Dictionary<string, List<string>>();
        public int diff = 0;
        /// <summary>
        /// Default state: visible, no custom values, no date children and SortingOrder None, so
        /// Load can fill everything from XML.
        /// </summary>
        public SortColumn()
        {
            IsVisible = true;
            m_CustomSortingValue = new List<string>();
            DateSotringColumnInfo = new List<SortColumn>();
            SortingOrder = SortColumnSortingOrder.None;
        }

        /// <summary>
        /// Copies the drop column through the base constructor, then resets the sort-specific state
        /// exactly as the default constructor does.
        /// </summary>
        public SortColumn(DropColumn objDropColumn)
            : base(objDropColumn)
        {
            IsVisible = true;
            m_CustomSortingValue = new List<string>();
            DateSotringColumnInfo = new List<SortColumn>();
            SortingOrder = SortColumnSortingOrder.None;
        }

        /// <summary>
        /// This constructor will create a DropColumn from SortColumn and will set it to the each of DateSotringColumnInfo.
        /// So that we can set sorting order for each Date component
        /// </summary>
        public SortColumn(DropColumn objDropColumn, bool isDateColumn)
            : base(objDropColumn)
        {
            IsVisible = true;
            m_CustomSortingValue = new List<string>();
            // When isDateColumn is false, the child list stays the empty one from the field
            // initializer.
            if (isDateColumn)
            {
                DateSotringColumnInfo = new List<SortColumn>();
                // Works on a clone so that setting the start view and widening ExpandUpto to
                // Second never changes the caller's drop column. The group columns are then read
                // from that clone, not from the caller's own expansion.
                DropColumn dc = (DropColumn)(objDropColumn.Clone());
                dc.StartDateOptionView = (objDropColumn.Column.DataType == DataType.Date) ? DateOptionView.Date : DateOptionView.Time;
                dc.ExpandUpto = DateOptionView.Second;
                dc.SetExpandLevel();
                foreach (FactColumn FC in dc.GetDateGroupColumns(true))
                {
                    // Each component gets its own clone of the original drop column with only
                    // Column swapped, so the children are separate objects. Every child starts
                    // with Asc order.
                    DropColumn newDC = (DropColumn)(objDropColumn.Clone());
                    newDC.Column = FC;
                    SortColumn sc = new SortColumn(newDC) { SortingOrder = SortColumnSortingOrder.Asc };
                    DateSotringColumnInfo.Add(sc);
                }
            }
        }

        /// <summary>
        /// Builds the sort column from a bare fact column. For a plain Date column viewed as
        /// DateTime, or a Time column viewed as Time, the child list gets an entry for the column
        /// itself first, then one per date component. All of these children share the given order
        /// and the same customSortingValues list instance.
        /// </summary>
        public SortColumn(FactColumn factColumn, SortColumnSortingOrder sortOrder, List<string> customSortingValues)
        {
            Column = factColumn;
            RawFactColumn = factColumn;
            GUID = factColumn.GUID;

            // A Time column starts its date view at Time; every other type, including non-date
            // columns, starts at Date.
            StartDateOptionView = (factColumn.DataType == DataType.Date) ? DateOptionView.Date : DateOptionView.Time;
            ExpandUpto = factColumn.DateViewOption;
            ExpandLevel = new List<DateOptionView>();
            CustomSortingValue = customSortingValues;
            SortingOrder = sortOrder;
            DateSotringColumnInfo = new List<SortColumn>();
            // && binds tighter than ||, so this reads as (Date and DateTime) or (Time and Time).
            if (factColumn.DataType == DataType.Date && factColumn.DateViewOption == DateOptionView.DateTime
               || factColumn.DataType == DataType.Time && factColumn.DateViewOption == DateOptionView.Time)
            {
                // If it is a normal Date or Datetime Column (i.e not withih a Date Column Hierarchy)
                // Create Date Sortcolumn with custom sort order

                SortColumn sc = new SortColumn(factColumn, sortOrder, customSortingValues, true);

                DateSotringColumnInfo.Add(sc);

                // Components are added after the column's own entry, in the order the fact column
                // lists them.
                foreach (var dateComponents in factColumn.DateComponents)
                {
                    SortColumn sc2 = new SortColumn(dateComponents, sortOrder, customSortingValues, true);
                    DateSotringColumnInfo.Add(sc2);
                }
            }
            else
            {
                SortColumn sc = new SortColumn(factColumn, sortOrder, customSortingValues, true);
            }
        }

        /// <summary>
        /// Lightweight constructor used for date children. It copies the fact column and order
        /// settings, always starts at Date, sets no GUID and creates no children of its own; the
        /// bool only selects this overload.
        /// </summary>
        public SortColumn(FactColumn factColumn, SortColumnSortingOrder sortOrder, List<string> customSortingValues, bool isDateColumn)
        {
            Column = factColumn;
            RawFactColumn = factColumn;
            StartDateOptionView = DateOptionView.Date;
            ExpandUpto = factColumn.DateViewOption;
            ExpandLevel = new List<DateOptionView>();
            SortingOrder = sortOrder;
            CustomSortingValue = customSortingValues;
            DateSotringColumnInfo = new List<SortColumn>();
        }

        /// <summary>
        /// Returns the child list up to the level the chart actually shows; each child is added
        /// before the stop check, so the matching level is included. Example: children Year,
        /// Quarter, Month, Day, and a chart drop column with the same internal name expanded to
        /// Month, give Year, Quarter, Month. With no such drop column, or in MarkColor, the stop
        /// level is this column's own ExpandUpto. With no chart, or for a custom hierarchy child,
        /// the full list is returned.
        /// </summary>
        public List<SortColumn> GetDateSortingColumns()
        {
            if (Chart != null && !RawFactColumn.IsCustomHierarchyChildColumn())
            {
                List<SortColumn> vlues = new List<SortColumn>();
                foreach (var columns in DateSotringColumnInfo)
                {
                    vlues.Add(columns);
                    // The lookup repeats on every pass and takes the first chart drop column with
                    // this internal name.
                    DropColumn valueDC = Chart.GetAllDropColumns().Find(f => f.Column.InternalName == Column.InternalName);
                    if (valueDC != null && DropArea != ChartDropArea.MarkColor)
                    {
                        if (columns.Column.DateViewOption != valueDC.ExpandUpto)
                            continue;

                        break;
                    }

                    if (columns.Column.DateViewOption == ExpandUpto)
                        break;
                }

                return vlues;
            }
            else
            {
                return DateSotringColumnInfo;
            }
        }

        /// <summary>
        /// Shallow copy: the clone shares DateSotringColumnInfo, CustomSortingValue and
        /// SortByMeasureColumn with this instance.
        /// </summary>
        public override object Clone()
        {
            var result = (SortColumn)this.MemberwiseClone();
            result.GUID = this.GUID;
            return result;
        }

        /// <summary>
        /// Unlike Clone(), this rebuilds the child list from per-child clones for the given chart,
        /// so changing a child's order on the clone leaves this instance alone.
        /// </summary>
        public override object Clone(ChartViewBase ch)
        {
            SortColumn clone = (SortColumn)base.Clone(ch);


            clone.DateSotringColumnInfo = new List<SortColumn>();

            foreach (var item in DateSotringColumnInfo)
            {
                clone.DateSotringColumnInfo.Add((SortColumn)item.Clone(ch));
            }

            clone.GUID = GUID;

            return clone;
        }

        /// <summary>
        /// The element and attribute names written here are the ones Load reads.
        /// SortByMeasureColumn is written only when set. The base drop column XML is nested as the
        /// last child, after the custom values and date children.
        /// </summary>
        public override XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement eleSorting = xDoc.CreateElement("DropColumnSorting");
            eleSorting.SetAttribute("DropColumnGUID", GUID.ToString());
            eleSorting.SetAttribute("SortingOrder", SortingOrder.ToString());
            eleSorting.SetAttribute("SortBy", SortBy.ToString());
            if (SortByMeasureColumn != null)
            {
                eleSorting.SetAttribute("SortByMeasureColumn", SortByMeasureColumn.GUID.ToString());
            }
            eleSorting.SetAttribute("SortBYColumnid", SortBYColumnid.ToString());
            XmlElement eleCustomSortingValue = xDoc.CreateElement("CustomSortingValue");
            foreach (string strValue in CustomSortingValue)
            {
                XmlElement eleValue = xDoc.CreateElement("Value");
                // CDATA keeps custom values intact even when they contain markup characters.
                eleValue.AppendChild(xDoc.CreateCDataSection(strValue));
                eleCustomSortingValue.AppendChild(eleValue);
            }
            eleSorting.AppendChild(eleCustomSortingValue);


            XmlElement eleDateSotringColumnInfo = xDoc.CreateElement("DateSotringColumnInfo");

            foreach (SortColumn sc in DateSotringColumnInfo)
            {
                eleDateSotringColumnInfo.AppendChild(sc.GetXml(xDoc));
            }

            eleSorting.AppendChild(eleDateSotringColumnInfo);

            if (Column != null)
            {
                eleSorting.SetAttribute("ColumnID", Column.GUID.ToString());
            }
            eleSorting.AppendChild(base.GetXml(xDoc));

            return eleSorting;
        }

        /// <summary>
        /// Requires the DropColumnGUID and SortingOrder attributes and a CustomSortingValue child;
        /// SortBy and SortBYColumnid are optional. Custom values are appended to the current list
        /// rather than replacing it.
        /// </summary>
        public override void Load(XmlElement objXmlEleComponent)
        {
            GUID = Guid.Parse(((XmlElement)objXmlEleComponent).Attributes["DropColumnGUID"].Value);
            SortingOrder =
                (SortColumnSortingOrder)
                    Enum.Parse(typeof(SortColumnSortingOrder), ((XmlElement)objXmlEleComponent).Attributes["SortingOrder"].Value);
            if (((XmlElement)objXmlEleComponent).Attributes["SortBy"] != null)
            {
                // A stored SortBy of "Value" is mapped to Text before parsing; any other text must
                // match a SortBy member exactly, since Enum.Parse is case-sensitive here.
                var loadsortBy = ((XmlElement)objXmlEleComponent).Attributes["SortBy"].Value == "Value" ? "Text" : ((XmlElement)objXmlEleComponent).Attributes["SortBy"].Value;
                SortBy = (SortBy)Enum.Parse(typeof(SortBy), loadsortBy);
            }

            if (((XmlElement)objXmlEleComponent).Attributes["SortBYColumnid"] != null)
            {
                SortBYColumnid = Guid.Parse(((XmlElement)objXmlEleComponent).Attributes["SortBYColumnid"].Value);
            }
            XmlElement lstCustomSortingValue = ((XmlElement)objXmlEleComponent)["CustomSortingValue"];
            foreach (XmlNode eleValue in lstCustomSortingValue)
            {
                string strValue = ((XmlCDataSection)eleValue.ChildNodes[0]).InnerText;
                m_CustomSortingValue.Add(strValue);
            }

            int count = 0;

            if (((XmlElement)objXmlEleComponent)["DateSotringColumnInfo"] != null)
            {
                XmlElement lstDateSortingColumnInfo = ((XmlElement)objXmlEleComponent)["DateSotringColumnInfo"];

                // Saved children are matched by position. If a constructor already created entry
                // number count, that entry keeps its column and takes only the order and custom
                // values. Extra saved entries are appended whole. Example: three existing children
                // and five saved ones update the first three and add two.
                foreach (XmlElement eleValue in lstDateSortingColumnInfo)
                {
                    SortColumn sc = new SortColumn()
                    {
                        Chart = this.Chart
                    };

                    sc.Load(eleValue);
                    // The measure column is resolved by GUID among the chart's fact columns, and
                    // only when this sort column has a chart.
                    if (eleValue.Attributes["SortByMeasureColumn"] != null && this.Chart != null)
                    {
                        FactColumn fc = this.Chart.AllFactColumns().findColumnByGuid(System.Guid.Parse(eleValue.Attributes["SortByMeasureColumn"].Value));
                        sc.SortByMeasureColumn = fc;
                    }
                    if (DateSotringColumnInfo.Count > count)
                    {
                        DateSotringColumnInfo[count].SortingOrder = sc.SortingOrder;
                        DateSotringColumnInfo[count].CustomSortingValue = sc.CustomSortingValue;
                    }
                    else
                        DateSotringColumnInfo.Add(sc);

                    count++;

                }

            }

            // Base drop column fields are read last, from the same element.
            base.Load(objXmlEleComponent);

        }

        /// <summary>
        /// Clears measure-based sorting in one step so that SortBy, SortBYColumnid and
        /// SortByMeasureColumn do not disagree.
        /// </summary>
        public void ResetSortByToValue()
        {
            SortBy = SortBy.Text;
            SortBYColumnid = Guid.Empty;
            SortByMeasureColumn = null;
        }

    }
}
