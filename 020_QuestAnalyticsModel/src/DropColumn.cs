using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Model.Exceptions;
using Quest.Analytics.Model.Interfaces;

using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using System.Text;
using System.Xml;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// One data column placed on a chart: holds its aggregation, date expansion range, custom
    /// hierarchy position, marks and calculation, and round-trips through GetXml and Load.
    /// </summary>
    public partial class DropColumn : IMarksElement, IMarksComponent, IComponentXML, ICloneable
    {
        /// <summary>
        /// FactColumn Object containing information about the column to be dropped
        /// </summary>
        /// 
        private FactColumn m_factColumn;
        private FactColumn m_droplevelinhierarchy;//data member used to store level of custom hierarchy in which the dropcolumn is used
        private FactColumn m_startofHierarchy;
        /// <summary>
        /// The highest value dimension level to be used for expanding the datetime column
        /// </summary>
        private DateOptionView m_expandUpto;
        private string m_alias;
        private ChartViewBase m_Chart;
        private ContainerProperty m_Property = new ContainerProperty();
        private ChartMarks m_marks;

        private Guid m_GUID;
        private ChartCalculationBase m_ChartCalculation;
        private bool m_isInGroupedColumn;
        private DataType m_FactColumnActualDataType;
        //used to find original count of unique dimensions for each column available in chart. used to prompt for unique viz warning
        public Dictionary<Guid, int> UniqueDimsCount = new Dictionary<Guid, int>();
        private int m_ColumnDropSequenceNo;
        private bool m_displayPartialHierarchies;
        /// <summary>
        /// Property is used to tostore the factcolumn and underlying data options
        /// </summary>
        /// 
        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public FactColumn Column
        {
            get
            {
                return m_factColumn;
            }
            set
            {
                m_factColumn = value;
            }
        }

        /// <summary>
        /// Raw Factcolumn is stored in here, only Datacolumn in the factcolumn will be assigned, DateType factcolumn will not be assigned here, 
        /// this is used when processing facts to check for drived date and handle 
        /// </summary>
        /// 
        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public FactColumn RawFactColumn { get; set; }

        /// <summary>
        /// Property is used to return the friendly name of the factcolumn
        /// </summary>
        /// 
        public string FCFriendlyName
        {
            get
            {
                // The name is empty without RawFactColumn; otherwise Column's alias wins over the
                // raw column's alias, then the raw friendly name. Column must be set once
                // RawFactColumn is.
                if (RawFactColumn == null)
                {
                    return string.Empty;
                }
                else
                {
                    if (!string.IsNullOrEmpty(Column.EditableName))
                    {
                        return Column.EditableName;
                    }
                    else if (!string.IsNullOrEmpty(RawFactColumn.EditableName))
                    {
                        return RawFactColumn.EditableName;
                    }

                    return RawFactColumn.FriendlyName;
                }

            }
        }
        /// <summary>
        /// Property is used to return the Internal name of the factcolumn
        /// </summary>
        public string FCInternalName
        {
            get
            {
                if (RawFactColumn != null)
                {
                    return RawFactColumn.InternalName;
                }

                return string.Empty;
            }
        }
        /// <summary>
        /// Property is used to return the GUID of the factcolumn
        /// </summary>
        public string FCGUID
        {
            get
            {
                if (RawFactColumn != null)
                {
                    return RawFactColumn.GUID.ToString();
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Property is used to return the ColumnType of the factcolumn
        /// </summary>
        public string FColumnType
        {
            get
            {
                if (RawFactColumn == null)
                {
                    return string.Empty;
                }
                else
                {
                    return RawFactColumn.CalcType.ToString();
                }
            }
        }

        /// <summary>
        /// Property is used to return the parent of the factcolumn(datasetname)
        /// </summary>
        public string FColumnParent
        {
            get
            {
                if (RawFactColumn == null)
                {
                    return string.Empty;
                }
                else
                {
                    return RawFactColumn.ParentFactName;
                }
            }
        }

        /// <summary>
        /// Property is used to return the  Display Name For Sort property of the factcolumn
        /// </summary>
        public string FCDisplayNameForSort
        {
            get
            {
                if (Column != null)
                    return Column.DisplayNameForSort;

                return string.Empty;
            }
        }

        /// <summary>
        /// custom hierarchy variable used to save level of custom hierarchy used in datamodel
        /// </summary>
        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public FactColumn DropLevelInhierarchy
        {
            get
            {
                return m_droplevelinhierarchy;
            }
            set
            {
                m_droplevelinhierarchy = value;
            }
        }

        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public FactColumn StartofHierarchy
        {
            get
            {
                return m_startofHierarchy;
            }
            set
            {
                m_startofHierarchy = value;
            }
        }

        /// <summary>
        /// Property is used to return a list of columns in dictionary
        /// since a single drop column will contain multiple factcolumn expanded from the datecolumn
        /// </summary>
        /// 
        public virtual List<Dictionary<string, string>> FCColumns
        {
            get
            {
                List<Dictionary<string, string>> lstFc = new List<Dictionary<string, string>>();
                List<FactColumn> lstExpanedFactColumn = new List<FactColumn>();
                // Custom hierarchy columns expand to their hierarchy levels, date and time columns
                // to their date levels (or themselves when no level is produced), and any other
                // column to itself.
                if (Column.IsCustomHierarchyChildColumn())
                {
                    lstExpanedFactColumn = GetCustomHierarchyComponent();
                }
                else if (Column.DataType == DataType.Date || Column.DataType == DataType.Time)
                {
                    lstExpanedFactColumn = GetDateGroupColumns();

                    if (lstExpanedFactColumn.Count == 0)
                        lstExpanedFactColumn.Add(Column);


                }
                else
                {
                    lstExpanedFactColumn.Add(Column);
                }

                foreach (var item in lstExpanedFactColumn)
                {
                    Dictionary<string, string> dict = new Dictionary<string, string>();
                    if (!string.IsNullOrEmpty(item.EditableName))
                    {
                        dict["name"] = item.EditableName;
                    }
                    else
                    {
                        dict["name"] = item.FriendlyName;
                    }
                    dict["GUID"] = item.GUID.ToString();
                    dict["dvo"] = item.DateViewOption.ToString();
                    dict["CalcType"] = item.CalcType.ToString();
                    dict["FCinternalname"] = item.InternalName;
                    dict["FCDataType"] = item.DataType.ToString();
                    dict["IsTreatAsDim"] = item.IsTreatAsDim.ToString();
                    dict["Aggregate"] = item.Aggregate.ToString();
                    // "IsLastNode" is added only for columns with no next hierarchy column;
                    // otherwise the key is missing rather than false.
                    if (item.NextHierarchyColumn == null)
                    {
                        dict["IsLastNode"] = true.ToString();
                    }

                    if (item.DataType == DataType.Numeric || item.IsTreatAsDim)
                    {

                        //need to check if the current column is used in this chart and dropped as numeric datatype,if dropped treat the format as used as numeric for both
                        //this is to resolve issue of joining on identical dimensions which will be transformed by analysis server  as numerics
                        if (item.DataType == DataType.Numeric)
                        {
                            dict["DisplayFormat"] = GetNumericFormat(item);
                        }
                        else
                        {
                            // A treat-as-dimension column gets the numeric format when the same
                            // fact column is also dropped elsewhere in this chart with a numeric
                            // actual data type, so both uses show the same format.
                            if (Chart.GetAllDropColumns().FindAll(f => f.Column.GUID == Column.GUID && f.FactColumnActualDataType == DataType.Numeric).Count > 0)
                            {
                                dict["DisplayFormat"] = GetNumericFormat(item);
                            }
                            else
                            {
                                dict["DisplayFormat"] = item.DisplayProperties.FormatString;
                            }
                        }
                        dict["UseCommaSeparator"] = item.DisplayProperties.UseCommaSeparator.ToString();
                        dict["Precision"] = item.DisplayProperties.Precision.ToString();
                        dict["Suffix"] = item.DisplayProperties.CurrencySuffix;
                        dict["Prefix"] = item.DisplayProperties.CurrencyPrefix;
                        dict["Abbreviate"] = item.DisplayProperties.UseAbbreviate.ToString();

                    }
                    else
                    {

                        if (item.DataType == DataType.Date || item.DataType == DataType.Time)
                        {
                            dict["DisplayFormat"] = item.DisplayProperties.FormatString;
                        }
                    }
                    lstFc.Add(dict);
                }

                return lstFc;

            }
        }

        /// <summary>
        /// Builds a pattern from the display settings: with the separator and precision 2 this
        /// gives "##,###.##"; with precision 0 the trailing dot is dropped, giving "##,###"; with
        /// formatting off it is "None".
        /// </summary>
        public string GetNumericFormat(FactColumn fc)
        {
            StringBuilder format = new StringBuilder();

            if (fc.DisplayProperties.ApplyFormatting == false)
            {
                format.Append("None");
            }
            else
            {
                if (fc.DisplayProperties.UseCommaSeparator == true)
                    format.Append("##,###.");
                else
                {
                    format.Append("#####.");
                }

                for (int i = 0; i < fc.DisplayProperties.Precision; i++)
                {
                    format.Append("#");
                }
            }

            if (format.ToString().EndsWith("."))
                return format.ToString().Substring(0, format.ToString().Length - 1);

            return format.ToString();
        }

        /// <summary>
        /// Property is used to return the Data type of the factcolumn
        /// </summary>
        /// 
        public string FCDataType
        {
            get
            {
                if (RawFactColumn != null)
                {
                    return RawFactColumn.DataType.ToString();
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Property is used to get all the group column name of all the Groups defined for the valuegroup factcolumn
        /// </summary>
        public List<string> GroupList
        {
            get
            {
                List<string> grouplist = new List<string>();

                // Lists string groups first, then numeric and date groups; empty for any column
                // that is not a value group column.
                if (RawFactColumn is ValueGroupFactColumn)
                {
                    ValueGroupFactColumn gropufc = (ValueGroupFactColumn)RawFactColumn;
                    foreach (var item in gropufc.ColumnStringGroupsList)
                    {
                        grouplist.Add(item.GroupName);
                    }

                    foreach (var item in gropufc.ColumnNumericDateGroupsList)
                    {
                        grouplist.Add(item.GroupName);
                    }
                }
                return grouplist;
            }
        }
        /// <summary>
        /// This the lowest value dimension level to be used for expanding a datetime column
        /// </summary>
        /// 
        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public List<DateOptionView> ExpandLevel { get; set; }

        /// <summary>
        /// This the highest value dimension level to be used for expanding a datetime column
        /// </summary>
        public DateOptionView ExpandUpto
        {
            get
            {
                return m_expandUpto;
            }
            set { m_expandUpto = value; }
        }

        /// <summary>
        /// Property is used to 
        /// </summary>
        /// 
        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public DateOptionView StartDateOptionView { get; set; }

        /// <summary>
        /// Initiate the Droparea of the Dropcolumn
        /// If the dropcolumn is informational dropcolumn,it will be directly 
        /// dropped into appropriate droparea drop list
        /// otherwise by default it is added as a measure in the BaseDropArea of dataview
        /// </summary>
        /// 
        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public ChartDropArea DropArea
        {
            get;
            set;
        }

        /// <summary>
        /// Property is used to return the DROP_AREA name of the DropColumn
        /// </summary>
        /// 
        public string DROP_AREA
        {
            get { return DropArea.ToString(); }

        }

        /// <summary>
        /// Stores the Aggregation type of the FactColumn  
        /// </summary>
        /// 
        [JsonConverter(typeof(StringEnumConverter))]
        public AggregateType ColumnAggregation { get; set; }

        /// <summary>
        /// Helps to display the FactColumn with a alias
        /// </summary>
        public string Alias
        {
            get
            {
                return m_alias;
            }
            set
            {
                m_alias = value;
            }
        }

        /// <summary>
        /// Stores the Chart in which its marks are Dropped
        /// </summary>
        /// 
        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public ChartViewBase Chart
        {
            get
            {
                return m_Chart;
            }
            set
            {
                m_Chart = value;
            }
        }

        /// <summary>
        /// Stores all the properties of the DropColumn
        /// </summary>
        /// 
        public ContainerProperty Property
        {
            get
            {
                return m_Property;
            }
            //properties changes from minidashboard libraryare not getting captured because libraryvisual object is getting loaded from xml and is localized here
            //so adding a setter will allow minidashboards to update chart properties
            set
            {
                m_Property = value;
            }
        }

        /// <summary>
        /// Stores the Marks of the DropColumn(Colors)
        /// </summary>
        /// 
        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public ChartMarks Marks
        {
            get
            {
                return m_marks;
            }
            set
            {
                m_marks = value;
            }
        }



        /// <summary>
        /// Stores the GUID of the DropColumn
        /// </summary>
        /// 
        public Guid GUID
        {
            get
            {
                return m_GUID;
            }
            set
            {
                m_GUID = value;
            }
        }

        /// <summary>
        /// Stores the Name of the FactColumn
        /// </summary>
        /// 
        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public string ColumnName { get; set; }

        /// <summary>
        /// Stores the ChartCalculation Type(RunningTotal,DifferenceFrom)
        /// </summary>
        /// 
        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public ChartCalculationBase ChartCalculation
        {
            get
            {
                return m_ChartCalculation;
            }
            set
            {
                // Setting a calculation other than NONE while the chart's color marks are stacked
                // throws, so callers must check IsStack or catch ChartCustomException; the setter
                // reads value.CalculationType before anything else, so assigning null always
                // throws whenever Chart is set.
                if (Chart != null && value.CalculationType != ChartCalculationType.None && Chart.Marks.Color.IsStack)
                {
                    //Not applicable
                    throw new ChartCustomException(ChartExceptionType.NotApplicableInStackChart);
                }
                m_ChartCalculation = value;
            }
        }

        /// <summary>
        /// Returns a boolean value whether the FactColumn has got any Calculation(m_isGroupFactColumn)
        /// Because each and every FactColumn has the possibility of having individual values stored against them instead of the raw values
        /// </summary>
        /// 
        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public bool IsInGroupedColumn
        {
            get
            {
                return m_isInGroupedColumn;
            }
            set { m_isInGroupedColumn = value; }

        }


        /// <summary>
        /// This will be used to store the original datatype of the rawfactcolumn to find whether to treat the dropcolumn as string or not based on the data chart
        /// type selected by the user since m_factColumn will be set to dataType of string when a column drops in to any area other than the Measure Area for the chart
        /// </summary>
        /// 
        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public DataType FactColumnActualDataType
        {
            get
            {
                return m_FactColumnActualDataType;
            }
            set { m_FactColumnActualDataType = value; }
        }


        /// <summary>
        /// the below preperty will return whether the column is been treated as a measure or not
        /// </summary>
        public bool TreatAsDim
        {
            get
            {
                if (Column != null)
                    return Column.IsTreatAsDim;

                return false;
            }
        }

        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public int ColumnDropSequenceNo
        {
            get
            {
                return m_ColumnDropSequenceNo;
            }
            set
            {
                m_ColumnDropSequenceNo = value;
            }
        }

        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public bool DisplayPartialHierarchies
        {
            get
            {
                return m_displayPartialHierarchies;
            }
            set
            {
                m_displayPartialHierarchies = value;
            }
        }

        protected DropColumn()
        {

        }


        /// <summary>
        /// Initializes a new Instance of the DropColumn object in the Chart
        /// Every FactColumn that is dropped in the chart will be created as a DropColumn
        /// and is added as a ComponentMember in the Chart
        /// </summary>
        public DropColumn(ChartViewBase ch)
        {
            Chart = ch;
            ExpandLevel = new List<DateOptionView>();
            ExpandUpto = DateOptionView.Date;
            ColumnAggregation = AggregateType.Sum;
            m_marks = new ChartMarks(ch, false);
            m_marks.Chart = Chart;
            // This goes through the ChartCalculation setter, so a NONE calculation passes the
            // stacked-chart check.
            ChartCalculation = new ChartCalculationBase();
            m_GUID = Guid.NewGuid();
            m_isInGroupedColumn = false;
            DisplayPartialHierarchies = false;
            Property = new ContainerProperty();
            // The sequence number is one more than the number of drop columns already in the
            // chart, so the first column dropped gets 1; removing columns can make later numbers
            // repeat.
            m_ColumnDropSequenceNo = ch.GetAllDropColumns().Select(f => f.ColumnDropSequenceNo).Count() + 1;
        }


        /// <summary>
        /// Initializes a new Instance of the copy of DropColumn
        /// Every FactColumn that is dropped in the chart will be created as a DropColumn
        /// and is added as a ComponentMember in the Chart
        /// </summary>
        /// <param name="objDropColumn">DropColumn</param>
        public DropColumn(DropColumn objDropColumn)
        {
            // This copy keeps the same GUID and shares ExpandLevel, Marks, calculation and both
            // fact columns with the source; StartDateOptionView, Property, hierarchy links and
            // sequence number are not copied, and DisplayPartialHierarchies is reset to false.
            this.Chart = objDropColumn.Chart;
            m_ChartCalculation = objDropColumn.ChartCalculation;
            Column = objDropColumn.Column;
            ColumnAggregation = objDropColumn.ColumnAggregation;
            ColumnName = objDropColumn.ColumnName;
            DropArea = objDropColumn.DropArea;
            ExpandLevel = objDropColumn.ExpandLevel;
            ExpandUpto = objDropColumn.ExpandUpto;
            FactColumnActualDataType = objDropColumn.FactColumnActualDataType;
            GUID = objDropColumn.GUID;
            IsInGroupedColumn = objDropColumn.IsInGroupedColumn;
            Marks = objDropColumn.Marks;
            RawFactColumn = objDropColumn.RawFactColumn;
            DisplayPartialHierarchies = false;
        }
        /// <summary>
        /// sets the expand elements based on the start and end elements set in the dropcolumn
        /// </summary>
        public void SetExpandLevel()
        {
            // Walks DateOptionView in declaration order, so the order of the enum members decides
            // the order of the expanded levels.
            ExpandLevel.Clear();
            DateOptionView startlevel = StartDateOptionView;
            bool startprocessed = false;
            foreach (string strlevel in Enum.GetNames(typeof(DateOptionView)))
            {
                DateOptionView levelview = (DateOptionView)Enum.Parse(typeof(DateOptionView), strlevel);
                if (levelview == startlevel)
                    startprocessed = true;

                // With partial hierarchies off, every level except None is added from the first
                // member up to ExpandUpto, ignoring the start level; with them on, only levels
                // from StartDateOptionView to ExpandUpto are kept.
                if (!DisplayPartialHierarchies && levelview != DateOptionView.None)//this one needs to be skip since it is fullhierarchy will be added through selecting the parent column in custom hierarchies using the treeview
                {
                    ExpandLevel.Add(levelview);
                }
                else if (startprocessed == true)
                {
                    ExpandLevel.Add(levelview);
                }

                // Stops after ExpandUpto has been added, so ExpandUpto is the last level in the
                // list.
                if (levelview == ExpandUpto)
                {
                    startprocessed = false;
                    break;
                }
            }
        }

        /// <summary>
        /// set the expanlevel to be used in chart and for producing queries
        /// expandlevel in dropcolumn determines whether the node is leaf node(not to be expanded),root node(to be started with expanding values),
        /// intermediatenode(start level is not the root node but other nodes after the root level).startlevel in dropcolumn determines from which level the datetype need to be computed
        /// based on this the levels are set in the exapandlevel viz.,where the drop column will be listed in queries with null or values
        /// example string type column or numeric dropping on the chart, the drop column root will be same as start level since it is not referrred as a hierarchical attribute or
        /// leaf node
        /// example datetype column dropping on the leaf node or at end of the hierarchy when displaypartial hierarchy is true,drop column root will be set to minute since this drop column is not referred
        /// as hierarchical attribute ,is has no children but will form the intermediate node along with droplevelinhierarchy set to droplevelinhierarchy  node thus allowing minute attribute and root column is set to
        /// expand upto week node,because even the children column drop along with this become hierarchical attribute in parent child relationship 
        /// </summary>
        /// <param name="name"></param>
        /// <param name="fullhierarchy">discovers whether partial hierarchy is drilling about the present drop column in level of custom hierarchy</param>
        public void SetDropLevelinHierarchy(string name, bool fullhierarchy)
        {
            // The dataset named by Column.ParentFactName must exist in the chart's datasets; if no
            // fact column has the given name, neither hierarchy field changes.
            DataSetFact dataset = this.Chart.AllDatasets.getDatasetByName(Column.ParentFactName);

            foreach (var item in dataset.FactColumns)
            {
                if (item.InternalName == name)
                {
                    // Dropping on the raw column itself makes its child the drop level; dropping
                    // on an inner column makes that column the drop level.
                    if (item == RawFactColumn)
                    {
                        DropLevelInhierarchy = item.NextHierarchyColumn;
                        SetStartofHierarchy(fullhierarchy);
                    }
                    else
                    {

                        //if the dropped column is in the middle of hierarchy then set the droplevelinhierarchy attribute to the column next to it
                        //this will used to expand datetype columns till the drop level(Present drop column datattype expanded values will be derived till droplevelinhierarchy  
                        //attribute while its children column will derive expanded values from droplevelinhierarchy  NextHierarchyColumn element)
                        //while the problem with following boolean variable(m_displayPartialHierarchies) is when we drop a column at the middle 
                        //of hierarchy with this following boolean set to true,we will be droping all the hierarchical attributes that are available in that column as separate dropcolumns ,it is not 
                        //really the partial hierarchy but the user has the option to pull out the full hierarchy of column  with separate attrbutes dropping as label with the dim value
                        DropLevelInhierarchy = item;
                        SetStartofHierarchy(fullhierarchy);
                    }
                    return;
                }
            }

        }

        public void SetStartofHierarchy(bool fullhierarchy)
        {
            DataSetFact dataset = this.Chart.AllDatasets.getDatasetByName(Column.ParentFactName);

            // A full hierarchy starts at the raw column; a partial one starts at the drop level,
            // so SetDropLevelinHierarchy must set the drop level first.
            if (fullhierarchy == true)
            {
                StartofHierarchy = RawFactColumn;
            }
            else
            {
                StartofHierarchy = DropLevelInhierarchy;
            }
        }
        /// <summary>
        /// changes the expand upto to the next level preferrably using the dropdown in dropcolumns object
        /// the drop changes the datevalues in the datacolumn being displayed
        /// </summary>
        /// 
        public void SetNextExpandUpto()
        {
            DateOptionView nextlevel = GetNextExpandUpto();
            if (nextlevel != DateOptionView.None)
            {
                ExpandUpto = nextlevel;
            }
        }

        /// <summary>
        /// This function returns the next expand upto which will used to get the expanded values
        /// </summary>
        /// <returns></returns>
        public DateOptionView GetNextExpandUpto()
        {
            DateOptionView nextlevel = DateOptionView.None;

            // Each step moves to a finer level: Date, Year, Quarter, Month, Day, Hour, Minute,
            // Second; Second stays at Second and any other value gives None, which
            // SetNextExpandUpto ignores.
            switch (ExpandUpto)
            {
                case DateOptionView.Date:
                    nextlevel = DateOptionView.Year;
                    break;
                case DateOptionView.Year:
                    nextlevel = DateOptionView.Quarter;
                    break;
                case DateOptionView.Quarter:
                    nextlevel = DateOptionView.Month;
                    break;
                case DateOptionView.Month:
                    nextlevel = DateOptionView.Day;
                    break;
                case DateOptionView.Day:
                    nextlevel = DateOptionView.Hour;
                    break;
                case DateOptionView.Hour:
                    nextlevel = DateOptionView.Minute;
                    break;
                case DateOptionView.Minute:
                    nextlevel = DateOptionView.Second;
                    break;
                case DateOptionView.Second:
                    nextlevel = DateOptionView.Second;
                    break;
            }

            return nextlevel;
        }

        /// <summary>
        /// This function sets the previous expandupto level which will used to get the expanded values
        /// </summary>
        public void SetPreviousExpandUpto()
        {
            switch (ExpandUpto)
            {
                case DateOptionView.Date:
                    ExpandUpto = DateOptionView.Date;
                    break;
                case DateOptionView.Year:
                    ExpandUpto = DateOptionView.Year;
                    break;
                case DateOptionView.Quarter:
                    // Quarter goes back to Year, and Year and Date stay where
                    // they are, so this is not the exact reverse of GetNextExpandUpto.
                    ExpandUpto = DateOptionView.Year;
                    break;
                case DateOptionView.Month:
                    ExpandUpto = DateOptionView.Quarter;
                    break;
                case DateOptionView.Day:
                    ExpandUpto = DateOptionView.Month;
                    break;
                case DateOptionView.Hour:
                    ExpandUpto = DateOptionView.Day;
                    break;
                case DateOptionView.Minute:
                    ExpandUpto = DateOptionView.Hour;
                    break;
                case DateOptionView.Second:
                    ExpandUpto = DateOptionView.Minute;
                    break;
            }
        }


        /// <summary>
        /// Expands the datetype column into its date component columns up to the ExpandUpto level
        /// </summary>
        /// <param name="setagg">whether the column aggregation is applied when the column is not expanded</param>
        /// <returns></returns>
        public List<FactColumn> GetDateGroupColumns(bool setagg = true)
        {
            List<FactColumn> dateFactColumns = new List<FactColumn>();
            // When ExpandUpto is None the column is not expanded and is returned as is, with the
            // drop column's aggregation optionally copied onto it.
            if (ExpandUpto != DateOptionView.None)
            {
                bool startprocessing = false;
                foreach (DateOptionView component in ExpandLevel)
                {
                    // Components before StartDateOptionView are skipped; each kept component is
                    // cloned from Column.DateComponents and renamed as "<level> of <column name>".
                    if (component == StartDateOptionView)
                    {
                        startprocessing = true;
                    }
                    if (component != DateOptionView.None)//this one needs to be skip since it is fullhierarchy will be added through selecting the parent column in custom hierarchies using the treeview
                    {
                        // The indexer result is compared to null, so every level in ExpandLevel
                        // other than None must be present as a key in DateComponents.
                        if ((Column.DateComponents[component] != null) && startprocessing)
                        {
                            FactColumn objFC = (FactColumn)Column.DateComponents[component].Clone();
                            objFC.SampleData = objFC.InternalName + " " + component.ToString().ToLower();
                            objFC.FriendlyName = component.ToString() + " of " + Column.FriendlyName;
                            if (!string.IsNullOrEmpty(Column.EditableName))
                            {
                                objFC.EditableName = component.ToString() + " of " + Column.EditableName;
                            }
                            objFC.GroupRootGuid = Column.GUID;
                            objFC.IsExpanded = true;
                            // Only the level equal to ExpandUpto keeps its aggregation; the levels
                            // above it become plain grouping levels with aggregation None.
                            if (objFC.DateViewOption != ExpandUpto)
                            {
                                objFC.Aggregate = AggregateType.None;
                            }
                            dateFactColumns.Add(objFC);
                        }
                        if (component == ExpandUpto)
                        {
                            if (dateFactColumns.Count > 0)
                            {
                                // The last added level is marked as not expanded, so it is the
                                // leaf the chart stops at.
                                dateFactColumns.LastOrDefault().IsExpanded = false;
                            }
                            break;
                        }
                    }
                }
                // Fallback when the start level was never found: the levels are taken from the
                // start of ExpandLevel, without the start filter.
                if (dateFactColumns.Count == 0 && ExpandLevel.Count < 8)
                {
                    //this case will happen when we have complete hierarchy dropping at a time
                    foreach (DateOptionView component in ExpandLevel)
                    {
                        if (Column.DateComponents[component] != null)
                        {
                            FactColumn objFC = (FactColumn)Column.DateComponents[component].Clone();
                            objFC.SampleData = objFC.InternalName + " " + component.ToString().ToLower();
                            objFC.FriendlyName = component.ToString() + " of " + Column.FriendlyName;
                            if (!string.IsNullOrEmpty(Column.EditableName))
                            {
                                objFC.EditableName = component.ToString() + " of " + Column.EditableName;
                            }
                            objFC.GroupRootGuid = Column.GUID;
                            objFC.IsExpanded = true;
                            dateFactColumns.Add(objFC);
                        }
                        if (component == ExpandUpto)
                        {
                            if (dateFactColumns.Count > 0)
                            {
                                dateFactColumns.LastOrDefault().IsExpanded = false;
                            }
                            break;
                        }
                    }
                }
            }
            else
            {
                // This changes the shared Column itself, not a copy, so setting the aggregation
                // here is also visible to the chart.
                FactColumn objFc = Column;
                objFc.FriendlyName = objFc.FriendlyName;
                objFc.SampleData = objFc.SampleData;
                if (setagg)
                {
                    objFc.Aggregate = ColumnAggregation;
                }
                dateFactColumns.Add(Column);
            }
            return dateFactColumns;
        }

        /// <summary>
        /// get the component for the drop column used for custom hierarchy
        /// if start and end columns are set gets the columns in between them to be created as dropped components vice versa for the start and end columns
        /// (useful to drag and drop entire hierarchy using the dim value dragging,the first column being limited to the level select upon dragging in the treeview  and the columns are express in euclidean 
        /// distance along with the columns in between added there to expressing it to be in tree with the start and end column)
        /// This function returns a collection of FactColumn for the supplied start and end columns
        /// </summary>
        /// <returns></returns>
        public List<FactColumn> GetCustomHierarchyComponent()
        {
            List<FactColumn> colOfCols = new List<FactColumn>();
            FactColumn startcol = null;
            // When the start is the raw column, listing starts at its child, so the raw top column
            // is never included.
            if (StartofHierarchy == RawFactColumn)
                startcol = StartofHierarchy.NextHierarchyColumn;
            else
                startcol = StartofHierarchy;


            if (DropLevelInhierarchy != StartofHierarchy && DropLevelInhierarchy != null)
            {
                //when the drop col is in inner level
                //expand upto the start level since the start level is element for which all the children are expanded
                //accordingly marked a treeview node for expanding all its children for attributes with null element in subgrouped drop columns

                for (; (startcol != null && startcol.GUID != DropLevelInhierarchy.GUID); startcol = startcol.NextHierarchyColumn)
                {
                    FactColumn objchild = (FactColumn)startcol.Clone();
                    // Numeric levels of a hierarchy are marked as treat-as-dimension so they are
                    // grouped rather than aggregated.
                    if (objchild.DataType == DataType.Numeric)
                        objchild.IsTreatAsDim = true;
                    colOfCols.Add(objchild);
                }

                if (startcol != null)
                {
                    FactColumn objchild = (FactColumn)startcol.Clone();
                    if (objchild.DataType == DataType.Numeric)
                        objchild.IsTreatAsDim = true;
                    colOfCols.Add(objchild);
                }
            }
            else if ((startcol != null))
            {
                //this case will happen when we start drop column in the highest parent with children expanded
                if (startcol != null)
                {
                    FactColumn objchild = (FactColumn)startcol.Clone();
                    if (objchild.DataType == DataType.Numeric)
                        objchild.IsTreatAsDim = true;
                    colOfCols.Add(objchild);
                }
            }
            return colOfCols;
        }

        /// <summary>
        /// returns all the columns in the hierarchy of the droped  column excluding the top most column,
        /// can be used to toggle between different levels while dragdropping the column region in the chart
        /// </summary>
        /// <returns></returns>
        public List<FactColumn> GetAllColumnsInCustomHierarchy()
        {
            List<FactColumn> colOfCols = new List<FactColumn>();
            // RawFactColumn must not be null; the result lists every column below it in the chain
            // and excludes RawFactColumn itself.
            for (FactColumn nexthiercol = RawFactColumn; nexthiercol.NextHierarchyColumn != null; nexthiercol = nexthiercol.NextHierarchyColumn)
            {
                colOfCols.Add(nexthiercol.NextHierarchyColumn);
            }

            return colOfCols;
        }

        public void UpdateDropLevelInhierachy(FactColumn fc)
        {
            // The sort is removed before the level changes and added back after, so the chart's
            // sort follows the new level.
            this.Chart.RemoveColumnSort(this);
            DropLevelInhierarchy = fc;            
            this.Chart.AddSortColumnforCustomHierachy(this);
        }

        #region XML Persistance

        /// <summary>
        /// Method that returns the XML Element of the DropColumn
        /// </summary>
        /// <param name="xDoc">The XmlDocument that contains the XML . This XML is returned by the Chart(to which the column belongs to) </param>
        /// <returns></returns>
        public virtual XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xEleDropColumn = xDoc.CreateElement("DropColumn");

            //Setting the attributes of the XmlElement
            xEleDropColumn.SetAttribute("GUID", GUID.ToString());
            // Column may be null for the name attributes, but DropFactColumnDataSet and Aggregate
            // further down read Column without a check.
            xEleDropColumn.SetAttribute("ColumnName", ((Column != null) ? Column.FriendlyName : string.Empty));


            xEleDropColumn.SetAttribute("EditableName", ((Column != null) ? Column.EditableName : string.Empty));
            xEleDropColumn.SetAttribute("ColumnAggregation", ColumnAggregation.ToString());
            xEleDropColumn.SetAttribute("DropArea", DropArea.ToString());
            xEleDropColumn.SetAttribute("ExpandUpto", ExpandUpto.ToString());
            xEleDropColumn.SetAttribute("StartDateOptionView", StartDateOptionView.ToString());
            xEleDropColumn.SetAttribute("TreatAsDim", TreatAsDim.ToString());
            xEleDropColumn.SetAttribute("DisplayPartialHierarchies", DisplayPartialHierarchies.ToString());


            //The FactColumnActualDataType will store the original factcolumn type,since in the case where MyFactColumn is of string type
            //which cannot be formatted, we will have an original copy of the format used in the form of FactColumnActualDataType
            xEleDropColumn.SetAttribute("FactColumnActualDataType", FactColumnActualDataType.ToString());
            xEleDropColumn.SetAttribute("ColumnDropSequenceNo", this.ColumnDropSequenceNo.ToString());
     
            // RawFactColumn must be set before saving; this and the lookups below dereference it
            // without a null check.
            if(RawFactColumn.IsCustomHierarchyChildColumn())
            {
                xEleDropColumn.SetAttribute("customhierachydropcolGuid", (DropLevelInhierarchy != null) ? DropLevelInhierarchy.GUID.ToString() : string.Empty);
                xEleDropColumn.SetAttribute("customhierachystartcolGuid", (StartofHierarchy != null) ? StartofHierarchy.GUID.ToString() : string.Empty);
            }
            FactColumn fcInChart = null;
            if (Chart != null)
            {
                //trying to load from inchart fact column
                if (RawFactColumn.ParentFactName == this.Chart.DataSetFact.Name)
                {
                    fcInChart = this.Chart.DataSetFact.FactColumns.FirstOrDefault(f => f.InternalName == RawFactColumn.InternalName);
                }
                else if (RawFactColumn.ParentFactName == "Shared")
                {
                    //first check for in chart shared columns and assign the inchart ocolumn
                    fcInChart = this.Chart.DataSetFact.FactColumns.FirstOrDefault(f => f.InternalName == RawFactColumn.InternalName);
                    //check for related fccolumn in the datasets
                    if (fcInChart == null)
                    {
                        foreach (var item in Chart.DataSets)
                        {
                            fcInChart = item.FactColumns.FirstOrDefault(f => f.InternalName == RawFactColumn.InternalName);
                            if (fcInChart != null)
                                break;
                        }

                    }
                }
                else
                {
                    // For a column from another dataset the dataset must be present in the default
                    // session, since the result of Find is used directly.
                    DataSetFact loadeddataSet = Chart.DefaultDBSession.Datasets.Find(d => d.Name == RawFactColumn.ParentFactName);
                    fcInChart = loadeddataSet.FactColumns.FirstOrDefault(f => f.InternalName == RawFactColumn.InternalName);
                }


            }

            // When the column is found in a loaded dataset only its GUID is written; otherwise the
            // full fact column definition is embedded under UnBoundCoumns so Load can rebuild it.
            if (fcInChart != null)
            {
                //setting the dropcol factcolumn guid with the one in the chart,from where the  unbound columns bound,to carry over the required changes
                xEleDropColumn.SetAttribute("DropFactColumn", fcInChart.GUID.ToString());
            }
            else
            {
                xEleDropColumn.SetAttribute("DropFactColumn", Column.GUID.ToString());
                // The element name is spelled "UnBoundCoumns" and Load looks for that exact name,
                // so both must change together.
                XmlElement xEleUnBoundColumns = xDoc.CreateElement("UnBoundCoumns"); //adding unbound columns used in the chart
                xEleUnBoundColumns.AppendChild(Column.GetXml(xDoc));
                xEleDropColumn.AppendChild(xEleUnBoundColumns);
            }

            xEleDropColumn.SetAttribute("DropFactColumnDataSet", Column.ParentFactName);

            xEleDropColumn.SetAttribute("IsInGroupedColumn", IsInGroupedColumn.ToString());
            xEleDropColumn.SetAttribute("Aggregate", Column.Aggregate.ToString());

            if (ExpandLevel != null)
            {
                xEleDropColumn.AppendChild(GetExpandLevelXml(xDoc));
            }
            if (Marks != null)
            {
                xEleDropColumn.AppendChild(Marks.GetXml(xDoc));
            }


            if (Property != null)
            {
                xEleDropColumn.AppendChild(Property.GetXml(xDoc));
            }


            if (Column != null && Column.DisplayProperties != null)
            {
                //Added so that the display properties can be saved correctly
                xEleDropColumn.AppendChild(Column.DisplayProperties.GetXml(xDoc));
            }
            if (ChartCalculation != null)
            {
                // Only DifferenceFrom and RunningTotal calculations are written; any other type is
                // not saved.
                if (ChartCalculation.CalculationType == ChartCalculationType.DifferenceFrom)
                {
                    xEleDropColumn.AppendChild(((DifferenceFrom)ChartCalculation).GetXml(xDoc));
                }
                else if (ChartCalculation.CalculationType == ChartCalculationType.RunningTotal)
                {
                    xEleDropColumn.AppendChild(((RunningTotal)ChartCalculation).GetXml(xDoc));
                }
            }
            return xEleDropColumn;
        }

        /// <summary>
        /// Loads the DropColumn from the the passed in XML Element
        /// </summary>
        /// <param name="objXmlEleComponent">XmlElement with details about a DropColumn</param>
        public virtual void Load(XmlElement objXmlEleComponent)
        {
            //To Get treat As again from DropColumn if falcolumn contains nochange for treat as column
            bool bInTreatAs = false;
            if (objXmlEleComponent.Name != "DropColumn")
            {
                // Accepts either the DropColumn element itself or a parent holding one; if neither
                // matches, the body is skipped and only the final TreatAsDim step runs.
                objXmlEleComponent = (XmlElement)objXmlEleComponent["DropColumn"];
            }

            if (objXmlEleComponent != null)
            {
                FactColumn fc;
                GUID = new Guid(objXmlEleComponent.Attributes["GUID"].Value);
                ColumnName = objXmlEleComponent.Attributes["ColumnName"].Value;
                FactColumnDisplayProperties dprop = null;
                if (objXmlEleComponent.Attributes["EditableName"] != null)
                {
                    Alias = objXmlEleComponent.Attributes["EditableName"].Value;
                }
                // ColumnAggregation, DropArea, ExpandUpto, DropFactColumn and
                // DropFactColumnDataSet are required; the other attributes are optional and keep
                // their current values when missing.
                ColumnAggregation = (AggregateType)Enum.Parse(typeof(AggregateType), objXmlEleComponent.Attributes["ColumnAggregation"].Value);
                DropArea = (ChartDropArea)Enum.Parse(typeof(ChartDropArea), objXmlEleComponent.Attributes["DropArea"].Value);
                ExpandUpto = (DateOptionView)Enum.Parse(typeof(DateOptionView), objXmlEleComponent.Attributes["ExpandUpto"].Value);
                string DropFactColumnGUID = objXmlEleComponent.Attributes["DropFactColumn"].Value;
                string DropFactColumnDataSet = objXmlEleComponent.Attributes["DropFactColumnDataSet"].Value;

                //updating the DropFactColumnDataSet to Shared if we have shared dataset,due to delimiter issue in web
                if (DropFactColumnDataSet == "_shared")
                    DropFactColumnDataSet = "Shared";

                if (objXmlEleComponent.Attributes["ColumnDropSequenceNo"] != null)
                {
                    this.ColumnDropSequenceNo = int.Parse(objXmlEleComponent.Attributes["ColumnDropSequenceNo"].Value);
                }

                if (objXmlEleComponent.Attributes["IsInGroupedColumn"] != null)
                {
                    IsInGroupedColumn = bool.Parse(objXmlEleComponent.Attributes["IsInGroupedColumn"].Value);
                }
                //Added for backward compatiblity (If falcolumn have no treatasdim then get it from dropcolumn)
                if (objXmlEleComponent.Attributes["TreatAsDim"] != null)
                {
                    bInTreatAs = bool.Parse(objXmlEleComponent.Attributes["TreatAsDim"].Value);
                }
                if (objXmlEleComponent.Attributes["DisplayPartialHierarchies"] != null)
                {
                    DisplayPartialHierarchies = bool.Parse(objXmlEleComponent.Attributes["DisplayPartialHierarchies"].Value);
                }

                if (objXmlEleComponent.Attributes["StartDateOptionView"] != null)
                {
                    StartDateOptionView = (DateOptionView)Enum.Parse(typeof(DateOptionView), objXmlEleComponent.Attributes["StartDateOptionView"].Value);
                }
                if (objXmlEleComponent.Attributes["FactColumnActualDataType"] != null)
                {
                    FactColumnActualDataType = (DataType)Enum.Parse(typeof(DataType), objXmlEleComponent.Attributes["FactColumnActualDataType"].Value);
                }
                XmlNode xNodeFcDisplayProperties = objXmlEleComponent.SelectSingleNode("./DisplayProperties");
                if (xNodeFcDisplayProperties != null)
                {
                    dprop = new FactColumnDisplayProperties();
                    dprop.Load((XmlElement)xNodeFcDisplayProperties);
                }
                XmlNode xNodePanel = objXmlEleComponent.SelectSingleNode("./Property");
                if (xNodePanel != null)
                {
                    Property = new ContainerProperty();
                    Property.Load((XmlElement)xNodePanel);
                }
                //to check if column is countofrows but named with count of rows or its 
                //using the col name as fixed data component to load the some nodes needed for load
                if (ColumnName == "Count of rows")
                {
                    //this also check for count of rows in shared columns(no case sensitive check is added)

                    if (DropFactColumnDataSet == "Shared")
                    {
                        // Count of rows is looked up by its friendly name, not by GUID, and its
                        // definition is rebuilt each load: Count aggregate, numeric, constant
                        // expression "1".
                        fc = this.Chart.DataSetFact.CountOfRows;
                        fc.ParentFactName = DropFactColumnDataSet;
                    }
                    else if (DropFactColumnDataSet == this.Chart.DataSetFact.Name)
                    {
                        fc = this.Chart.DataSetFact.CountOfRows;
                    }
                    else
                    {
                        fc = this.Chart.DataSets.Where(d => d.Name == DropFactColumnDataSet).SingleOrDefault().CountOfRows;
                    }

                    fc.FriendlyName = "Count of rows";
                    fc.InternalName = Chart.IMDDB.CatalogGetValidName("Count of rows");
                    fc.Aggregate = AggregateType.Count;
                    fc.DataType = DataType.Numeric;
                    fc.ColumnType = ColumnType.Calculated;
                    fc.CalcType = CalculationTypes.ViewCalculatedColumn;
                    fc.Expression = fc.Properties.SourceExpression = "1";
                    fc.IsCalcualtionUpdated = false;
                    //set the treatasdim boolean value based on its parent dataset(countofrows is redefined to 
                    //each and every datset as countofrows_{datasetname}) but a common colun  
                    if (fc.ParentFactName != "Shared")
                    {
                        fc.IsTreatAsDim = Chart.AllDatasets.Where(f => f.Name == fc.ParentFactName).SingleOrDefault().CountOfRowsProperties.TreatAsDim;
                    }
                }
                //sets the column to shared and loads it from the chart collected shared columns.
                else if (DropFactColumnDataSet == "Shared")
                {
                    fc = this.Chart.DataSetFact.FactColumns.SingleOrDefault(f => f.GUID.ToString() == DropFactColumnGUID);
                    if (fc == null)
                    {
                        foreach (var item in Chart.DataSets)
                        {
                            fc = item.FactColumns.SingleOrDefault(f => f.GUID.ToString() == DropFactColumnGUID);
                            if (fc != null)
                                break;
                        }

                    }
                }
                else
                {
                    if (DropFactColumnDataSet == this.Chart.DataSetFactName)
                    {
                        fc = this.Chart.DataSetFact.FactColumns.SingleOrDefault(f => f.GUID.ToString() == DropFactColumnGUID);
                    }
                    else
                    {
                        DataSetFact temp = Chart.DefaultDBSession.Datasets.SingleOrDefault(d => d.Name == DropFactColumnDataSet);
                        fc = temp?.FactColumns.SingleOrDefault(f => f.GUID.ToString() == DropFactColumnGUID);
                    }
                    //to check if the columnname is redefined as count of rows,for backward comaptibility,we are redefining the aggregate as count, 
                    //the loaded dropcolumn is a clone form the factcolumns are defined in ngx,could hamper further loads with emaphsis on the same chart viz MD web export use-cases
                    if (fc != null && ColumnName.ToUpper() == "Count of rows".ToUpper())
                    {
                        // The fact column is cloned before its name and aggregate are overwritten
                        // so the dataset's own column is not changed.
                        fc = (FactColumn)fc.Clone();
                        fc.FriendlyName = ColumnName;
                        fc.Aggregate = AggregateType.Count;
                        fc.DataType = DataType.Numeric;
                    }
                }
                // When no dataset holds the GUID, unbound columns saved with the drop column are
                // registered with the chart (skipping ones already present by name and GUID) and
                // then searched.
                if (fc == null)
                {
                    if (objXmlEleComponent["UnBoundCoumns"] != null) //if the chart is using the unbound columns

                    {
                        foreach (XmlNode xnFactColumn in objXmlEleComponent["UnBoundCoumns"])
                        {
                            FactColumn basecol = new FactColumn();
                            basecol.Load((XmlElement)xnFactColumn);
                            if (basecol.NestedCalculationExpression == null)
                                basecol.NestedCalculationExpression = basecol.Expression;
                            if (basecol != null && Chart.UnboundColumns.FindByFriendlyNameANDGUID(basecol.FriendlyName, basecol) == null)
                                Chart.UnboundColumns.Add(basecol);
                        }

                    }
                    fc = this.Chart.UnboundColumns.SingleOrDefault(f => f.GUID.ToString() == DropFactColumnGUID);
                }
                if (fc != null)
                {

                    {
                        // Column is a clone and RawFactColumn is the shared instance, so format or
                        // name edits on Column leave the dataset's fact column unchanged.
                        Column = (FactColumn)fc.Clone();
                        if (DropFactColumnDataSet == "Shared")
                        {
                            Column.ParentFactName = "Shared";
                        }
                        //The Column is Cloned so that any changes (format,color..) will not affect the original FactColumn in the DataSetFact.FactColumnsCollection
                        RawFactColumn = fc;

                        if (objXmlEleComponent.Attributes["Aggregate"] != null)
                        {
                            Column.Aggregate = (AggregateType)Enum.Parse(typeof(AggregateType), objXmlEleComponent.Attributes["Aggregate"].Value);
                        }

                        // Hierarchy links are restored only for a column with no HierarchyParent;
                        // a saved drop level without a start column makes RawFactColumn the start.
                        if (objXmlEleComponent.Attributes["customhierachydropcolGuid"] != null && !string.IsNullOrEmpty(objXmlEleComponent.Attributes["customhierachydropcolGuid"].Value) && Column.HierarchyParent == null)
                        {
                            DropLevelInhierarchy = this.Chart.DataSetFact.FactColumns.FirstOrDefault(f => f.GUID == Guid.Parse(objXmlEleComponent.Attributes["customhierachydropcolGuid"].Value));
                            StartofHierarchy = RawFactColumn;
                        }
                        if (objXmlEleComponent.Attributes["customhierachystartcolGuid"] != null && !string.IsNullOrEmpty(objXmlEleComponent.Attributes["customhierachystartcolGuid"].Value) && Column.HierarchyParent == null)
                        {
                            StartofHierarchy = this.Chart.DataSetFact.FactColumns.FirstOrDefault(f => f.GUID == Guid.Parse(objXmlEleComponent.Attributes["customhierachystartcolGuid"].Value));
                        }
                        // A grouped or treat-as-dimension column is loaded as a string; its real
                        // type is kept in FactColumnActualDataType so numeric formatting can still
                        // be chosen later.
                        if (IsInGroupedColumn || bInTreatAs)
                        {
                            FactColumnActualDataType = fc.DataType;
                            Column.DataType = DataType.String;
                            Column.IsTreatAsDim = bInTreatAs;
                        }

                        Column.DisplayProperties = dprop;
                        Column.EditableName = Alias;
                    }

                }

                SetExpandLevel(objXmlEleComponent);

                if (Marks == null)
                {
                    m_marks = new ChartMarks(this.Chart, false);
                }
                Marks.Load(objXmlEleComponent);

                if (objXmlEleComponent["ChartCalculation"] != null)
                {
                    if ((ChartCalculationType)Enum.Parse(typeof(ChartCalculationType), objXmlEleComponent["ChartCalculation"].Attributes["Type"].Value) == ChartCalculationType.DifferenceFrom)
                    {
                        ChartCalculation = new DifferenceFrom();
                        ChartCalculation.Load(objXmlEleComponent["ChartCalculation"]);
                    }
                    else if ((ChartCalculationType)Enum.Parse(typeof(ChartCalculationType), objXmlEleComponent["ChartCalculation"].Attributes["Type"].Value) == ChartCalculationType.RunningTotal)
                    {
                        // The field is assigned directly, bypassing the stacked-chart check that
                        // the DifferenceFrom branch above goes through via the property setter.
                        m_ChartCalculation = new RunningTotal();
                        ChartCalculation.Load(objXmlEleComponent["ChartCalculation"]);
                    }
                }
                //To get Datacolumn from the XML 
                if (fc == null)
                {
                    Column?.Load(objXmlEleComponent["DropColumnFact"]);
                }
            }

            // This runs after everything above, so the TreatAsDim attribute from the drop column
            // always overrides the value loaded from the fact column; a missing attribute resets
            // it to false.
            if (Column != null)
                Column.IsTreatAsDim = bInTreatAs;

        }

        /// <summary>
        /// Returns a XMLElement that has the ExpandLevel state of the DropColumn
        /// </summary>
        /// <param name="xDoc">XmlDocument as the Container</param>
        /// <returns>XMLElement</returns>
        private XmlElement GetExpandLevelXml(XmlDocument xDoc)
        {
            XmlElement xEleExpandLevelList = xDoc.CreateElement("ExpandLevel");
            foreach (DateOptionView Contents in ExpandLevel)
            {
                XmlElement xEleExpandLevel = xDoc.CreateElement("level");
                xEleExpandLevel.InnerText = Contents.ToString();
                xEleExpandLevelList.AppendChild(xEleExpandLevel);
            }
            return xEleExpandLevelList;
        }

        /// <summary>
        /// Sets the Expand level from the given XMLElement
        /// </summary>
        /// <param name="xEleExpandLevel">XMLElement that has Expand Level Details</param>
        private void SetExpandLevel(XmlElement xEleExpandLevel)
        {
            // If there is no ExpandLevel element the current list is kept unchanged.
            xEleExpandLevel = (XmlElement)xEleExpandLevel["ExpandLevel"];
            if (xEleExpandLevel != null)
            {
                ExpandLevel = new List<DateOptionView>();
                foreach (XmlNode xnlevel in xEleExpandLevel)
                {
                    DateOptionView level = (DateOptionView)Enum.Parse(typeof(DateOptionView), xnlevel.InnerText);
                    ExpandLevel.Add(level);
                }
            }
        }

        #endregion


        #region ICloning
        /// <summary>
        /// Creates a Clone of the DropColumn object
        /// </summary>
        /// <returns>DropColumn </returns>
        public virtual object Clone()
        {
            // MemberwiseClone shares every reference field, so the lines below replace the ones
            // that must not be shared: Column, Property, ExpandLevel, Marks, DropLevelInhierarchy
            // and the calculation. RawFactColumn, StartofHierarchy, Chart and UniqueDimsCount stay
            // shared.
            DropColumn objDropColumn = (DropColumn)this.MemberwiseClone();
            if (Column != null)
            {
                objDropColumn.Column = (FactColumn)Column.Clone();
            }
            objDropColumn.GUID = GUID;


            objDropColumn.ExpandUpto = ExpandUpto;
            objDropColumn.StartDateOptionView = StartDateOptionView;
            objDropColumn.Property = (ContainerProperty)(Property.Clone());

            objDropColumn.ExpandLevel = new List<DateOptionView>();
            objDropColumn.ExpandLevel.AddRange(ExpandLevel);
            if (Marks != null)
            {
                objDropColumn.Marks = (ChartMarks)(Marks.Clone());
            }
            // The check reads the copy's field, which MemberwiseClone has already filled from this
            // object, so it is equivalent to checking the original.
            if (objDropColumn.DropLevelInhierarchy != null)
            {
                objDropColumn.DropLevelInhierarchy = (FactColumn)(DropLevelInhierarchy.Clone());
            }
            // ChartCalculation must not be null here; the constructor always sets one.
            if (ChartCalculation.CalculationType == ChartCalculationType.DifferenceFrom)
            {
                objDropColumn.ChartCalculation = (DifferenceFrom)(((DifferenceFrom)this.ChartCalculation).Clone());
            }
            else if (ChartCalculation.CalculationType == ChartCalculationType.RunningTotal)
            {
                objDropColumn.ChartCalculation = (RunningTotal)(((RunningTotal)this.ChartCalculation).Clone());
            }

            return objDropColumn;
        }

        /// <summary>
        /// Method to clone a DropColumn for a particular Chart passed in as a parameter
        /// </summary>
        /// <param name="Chart">Chart to which the cloned DropColumn will be added</param>
        /// <returns>DropColumn</returns>
        public virtual object Clone(ChartViewBase Chart)
        {
            // The copy's Marks still point to the old chart; only the DropColumn's own Chart is
            // switched.
            DropColumn objDropColumn = (DropColumn)this.Clone();
            objDropColumn.Chart = Chart;
            return objDropColumn;
        }

        #endregion

        public override string ToString()
        {
            return Column.FriendlyName;
        }
    }


}
