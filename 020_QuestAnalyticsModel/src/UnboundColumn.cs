using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// UnboundColumn contains all possible options for across field etc..
    /// Compare this with calculated field Keep it in mind that we need to consider serialize and deserilize for this objects.
    /// </summary>

    public partial class UnboundColumn : IComponentXML, ICloneable
    {
        /// <summary>
        /// If calcType is Type1(Column Selected contains two column e.g. ProductName and ProdPrice) then we can have multiple column
        /// </summary>
        [JsonIgnore]
        public MirandaList<FactColumn> SelectedColumns { get; set; }

        /// <summary>
        /// If calcType is Type2(Column Selected contains single column e.g. ProductName then 
        /// we should have column for type1 
        /// </summary>
        [JsonIgnore]
        public FactColumn Column { get; set; }

        [JsonIgnore]
        private List<FactColumn> _unboundExpressionColumns;

        /// <summary>
        /// This will be expression/column on which "Mark" radio button is selected in the calculation dialog
        /// </summary>
        /// <remarks>
        /// This expression/column will be used to determine whether current row should be added to summation or not
        /// If this expression yields OK then only its sum will be added else expression 0 will be added
        /// </remarks>
        [JsonIgnore]
        public FactColumn MarkColumn { get; set; }

        /// <summary>
        ///  Chart type is to differentiate between QuickCalc column and Normal calc column
        /// </summary>
        public ChartType CallFrom { get; set; }

        /// <summary>
        ///  Mark column source is VizDimension then use mark columnGUID
        /// </summary>
        public string MarkColumnGUID 
        {
            // Empty string rather than null when no mark column is set, so callers that read this
            // property always get a string.
            get
            {
                if (MarkColumn == null)
                {
                    return string.Empty;
                }

                return MarkColumn.GUID.ToString();
            }
        }

        /// <summary>
        /// Property is to show direct drop column colorColumn on Chart
        /// </summary>
        public string DCGUID { get; set; }

        /// <summary>
        /// This is a GUID for source FactColumn into the Viz window (palette)
        /// </summary>
        public string FCGUID
        {
            get
            {
                // Yields null when Column is not set, because of the null-conditional access.
                return this.Column?.GUID.ToString();
            }
        }

        /// <summary>
        ///  This needs to be persisted on the xml to identify the source column and to position the calculated column
        /// </summary>
        public int ColIndex { get; set; }

        /// <summary>
        ///  Property is for controlling disply on the UI for selected colorcoded medmember
        /// </summary>
        public DropColumn MarkColumnOnColor { get; set; }

        //If IsCalculated == true then any UnboundCalculation (except Difference) will be of type Type2
        //Else for type1 Unbound Across will be ComputedColumn
        //For Difference, Unbound Across will be Computed column irrespective if its calculated

        //Type of calculation
        [JsonConverter(typeof(StringEnumConverter))]
        public UnboundCalculationType CalcType { get; set; }

        //If Direction is Across then the scope of calculation
        [JsonConverter(typeof(StringEnumConverter))]
        public UnboundCalculationAcrossScope CalcScope { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public UnboundCalculationParam CalcParam { get; set; }

        //Direction of calculation
        [JsonConverter(typeof(StringEnumConverter))]
        public UnboundCalculationDirection CalcDirection { get; set; }

        // If this is not null then show Trendline on chart
        // If this is null then do not show Trendline
        [JsonIgnore]
        public TrendLine TrendlineInfo { get; set; }

        /// <summary>
        /// Unbound PaneColumns in sequence
        /// </summary>
        [JsonIgnore]
        public MirandaList<FactColumn> PaneColumns { get; set; }

        /// <summary>
        /// Unbound SplitColumns
        /// </summary>
        [JsonIgnore]
        public MirandaList<FactColumn> SplitColumns { get; set; }

        public bool IsQuickCalcColumn { get; set; }

        /// <summary>
        /// A null fcColumn leaves Column unset. GetXml and Clone both allow for that, except GetXml
        /// for the Expression type, which needs Column.
        /// </summary>
        public UnboundColumn(UnboundCalculationType type, FactColumn fcColumn = null)
        {
            if (null != fcColumn)
            {
                this.Column = fcColumn;
            }
            this.CalcType = type;
            this.IsPercentageDifferece = false;
            this.IsPercentageGrowthDifferece = false;
            this.CalcDirection = UnboundCalculationDirection.Horizontal;
            // The column lists start out empty rather than null, so fresh instances can be
            // enumerated straight away. Clone still checks for null because setters can replace
            // them.
            this.SelectedColumns = new MirandaList<FactColumn>();
            this.DCGUID = string.Empty;
            this.PaneColumns = new MirandaList<FactColumn>();
            this.SplitColumns = new MirandaList<FactColumn>();
            this.IsQuickCalcColumn = false;
        }

        public bool IsPercentageDifferece { get; set; }

        public bool IsPercentageGrowthDifferece { get; set; }

        public void SetOtherUnboundColumns(List<FactColumn> unboundColumns)
        {
            // The list is stored only for Expression calculations. Other types ignore it, and the
            // field keeps its earlier value.
            if (CalcType == UnboundCalculationType.Expression)
            {
                this._unboundExpressionColumns = unboundColumns;
            }
        }

        /// <summary>
        /// Only DCGUID, IsQuickCalcColumn, the two percentage flags and the three calc enums come
        /// back in Load. CalcDirection, ColIndex, CallFrom and the column references are not
        /// written as attributes.
        /// </summary>
        public System.Xml.XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement unboundColEle = xDoc.CreateElement("UnboundColumn");
            unboundColEle.SetAttribute("CalcType", CalcType.ToString());
            unboundColEle.SetAttribute("CalcScope", CalcScope.ToString());
            unboundColEle.SetAttribute("CalcParam", CalcParam.ToString());
            unboundColEle.SetAttribute("IsQuickCalcColumn", this.IsQuickCalcColumn.ToString());

            unboundColEle.SetAttribute("IsPercentageDifferece", IsPercentageDifferece.ToString());
            unboundColEle.SetAttribute("IsPercentageGrowthDifferece", IsPercentageGrowthDifferece.ToString());

            unboundColEle.SetAttribute("DCGUID", DCGUID);

            if (Column != null)
            {
                // Written before the Column child element. For Expression types Load reads it back
                // onto the rebuilt Column.
                unboundColEle.SetAttribute("NestedCalculationExpression", Column.NestedCalculationExpression);
            }

            if (MarkColumn != null)
            {
                unboundColEle.SetAttribute("MarkColumn", MarkColumnGUID);
            }

            if (Column != null)
            {
                unboundColEle.SetAttribute("SourceColID", Column.GUID.ToString());
            }

            if (TrendlineInfo != null)
            {
                // Only the trend line GUID is stored, not the trend line itself.
                unboundColEle.SetAttribute("TrendLineID", TrendlineInfo.GUID.ToString());// required
            }
            else
            {
                // Guid.Empty marks "no trend line" so the attribute is always present.
                unboundColEle.SetAttribute("TrendLineID", Guid.Empty.ToString());
            }

            #region CalculatedColumn Serialization
            //One or more columns required for UnboundCalculationCalc Types except Difference
            //Since we can not know the dependency columns for the Column type,
            //If we need to support new types for unbound columns we need to define serialization logic for 
            //that column and we have to write code for doing that
            if (CalcType == UnboundCalculationType.Expression)
            {
                // Column must be set for Expression types, otherwise this throws a
                // NullReferenceException. Load expects this child element under the name "Column".
                unboundColEle.AppendChild(this.Column.GetXml(xDoc));
            }


            #endregion

            return unboundColEle;
        }

        public void Load(XmlElement objXmlEleComponent)
        {
            // These three attributes are required. A missing one throws on .Value, and an unknown
            // name throws from Enum.Parse.
            CalcType = (UnboundCalculationType)Enum.Parse(typeof(UnboundCalculationType), objXmlEleComponent.Attributes["CalcType"].Value);
            CalcScope = (UnboundCalculationAcrossScope)Enum.Parse(typeof(UnboundCalculationAcrossScope), objXmlEleComponent.Attributes["CalcScope"].Value);
            CalcParam = (UnboundCalculationParam)Enum.Parse(typeof(UnboundCalculationParam), objXmlEleComponent.Attributes["CalcParam"].Value);

            // The optional attributes keep the values they already had when absent, so files that
            // lack them still load.
            if (objXmlEleComponent.HasAttribute("DCGUID"))
            {
                DCGUID = objXmlEleComponent.GetAttribute("DCGUID");
            }

            if (objXmlEleComponent.HasAttribute("IsQuickCalcColumn"))
            {
                IsQuickCalcColumn = bool.Parse(objXmlEleComponent.GetAttribute("IsQuickCalcColumn"));
            }

            if (objXmlEleComponent.HasAttribute("IsPercentageDifferece"))
            {
                IsPercentageDifferece = bool.Parse(objXmlEleComponent.GetAttribute("IsPercentageDifferece"));
            }

            if (objXmlEleComponent.HasAttribute("IsPercentageGrowthDifferece"))
            {
                IsPercentageGrowthDifferece = bool.Parse(objXmlEleComponent.GetAttribute("IsPercentageGrowthDifferece"));
            }

            if (CalcType == UnboundCalculationType.Expression)
            {
                // Column is rebuilt from XML only for Expression types. For other types Column
                // stays whatever it was before Load.
                Column = new FactColumn();
                Column.Load(objXmlEleComponent["Column"]);

                if (objXmlEleComponent.HasAttribute("NestedCalculationExpression"))
                {
                    Column.NestedCalculationExpression = objXmlEleComponent.GetAttribute("NestedCalculationExpression");
                }

                // A column without a nested expression falls back to its plain Expression, so the
                // value is never left null here.
                if(Column.NestedCalculationExpression == null)
                {
                    Column.NestedCalculationExpression = Column.Expression;
                }
            }
        }

        public object GetComponentType()
        {
            // Callers must not rely on this for UnboundColumn.
            throw new NotSupportedException();
        }

        public object Clone()
        {
            // MemberwiseClone shares every reference with the source. The blocks below give the
            // clone its own copies of the lists, columns, colour column and trend line.
            // _unboundExpressionColumns stays shared.
            UnboundColumn newCloneUnboundCol = (UnboundColumn)this.MemberwiseClone();

            //if source exists the clone source to the destination 
            if(null != this.PaneColumns)
            {
                // The new list is replaced at once by CloneCopy's result. Only that result is
                // kept.
                newCloneUnboundCol.PaneColumns = new MirandaList<FactColumn>();
                newCloneUnboundCol.PaneColumns = this.PaneColumns.CloneCopy();
            }

            //if source exists the clone source to the destination 
            if (null != this.SelectedColumns)
            {
                newCloneUnboundCol.SelectedColumns = new MirandaList<FactColumn>();
                newCloneUnboundCol.SelectedColumns = this.SelectedColumns.CloneCopy();
            }

            //if source exists the clone source to the destination 
            if (null != this.SplitColumns)
            {
                newCloneUnboundCol.SplitColumns = new MirandaList<FactColumn>();
                newCloneUnboundCol.SplitColumns = this.SplitColumns.CloneCopy();
            }

            //if source exists the clone source to the destination 
            if (null != this.Column)
            {
                newCloneUnboundCol.Column = (FactColumn)Column.Clone();
            }

            if (null != this.MarkColumn)
            {
                newCloneUnboundCol.MarkColumn = (FactColumn)MarkColumn.Clone();
            }

            if (null != this.MarkColumnOnColor)
            {
                newCloneUnboundCol.MarkColumnOnColor = (DropColumn)MarkColumnOnColor.Clone();
            }

            //if source exists the clone source to the destination 
            if(null != this.TrendlineInfo)
            {
                newCloneUnboundCol.TrendlineInfo = (TrendLine)TrendlineInfo.Clone();
            }
            return newCloneUnboundCol;
        }
    }
}
