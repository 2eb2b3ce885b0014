using System;
using System.Data;
using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.Parser;
using Quest.Toad.QueryBuilder;
using Quest.Toad.Util;
using Quest.QP5;
using Sybase.Data.AseClient;

namespace Quest.Toad.SAP.ExplainPlan
{
    /// <summary>
    /// Sybase SAP 的Explain Plan 資訊,單一步驟資訊
    /// </summary>
    internal class SybasePlanStepInfo : BasePlanStepInfo
    {
        #region const string
        //XML 屬性名稱
        /// <summary>
        /// ID 屬性
        /// </summary>
        internal const string C_ID = "id";
        /// <summary>
        /// 父節點ID 屬性
        /// </summary>
        internal const string C_Pid = "pid";
        /// <summary>
        /// 操作名稱屬性
        /// </summary>
        internal const string C_Operation = "operation";
        /// <summary>
        /// 查詢節點名稱
        /// </summary>
        internal const string C_XML_NAME_Query = "query";
        /// <summary>
        /// 輸出節點名稱
        /// </summary>
        internal const string C_XML_NAME_Emit = "Emit";
        /// <summary>
        /// 子節點數量
        /// </summary>
        internal const string C_XML_ChildCount = "arity";
        /// <summary>
        /// 預估情報
        /// </summary>
        internal const string C_XML_Est = "est";
        /// <summary>
        /// 有效順序
        /// </summary>
        internal const string C_XML_Order = "VA";
        /// <summary>
        /// 預估列數
        /// </summary>
        internal const string C_XML_EstRowCount = "rowCnt";
        /// <summary>
        /// 邏輯I/O數
        /// </summary>
        internal const string C_XML_EstLogicalIO = "lio";
        /// <summary>
        /// 物理I/O數
        /// </summary>
        internal const string C_XML_EstPhysicalIO = "pio";
        /// <summary>
        /// 一列的位元組數
        /// </summary>
        internal const string C_XML_EstRowSize = "rowSz";
        /// <summary>
        /// 索引名稱
        /// </summary>
        internal const string C_XML_IndexName = "indName";
        /// <summary>
        /// 資料庫的暱稱
        /// </summary>
        internal const string C_XML_DBAlias = "corrName";
        /// <summary>
        /// 資料庫物件名稱
        /// </summary>
        internal const string C_XML_DBObjName = "objName";
        /// <summary>
        /// 掃描順序
        /// </summary>
        internal const string C_XML_ScanOrder = "scanOrder";
        /// <summary>
        /// 掃描類型
        /// </summary>
        internal const string C_XML_ScanType = "scanType";
        /// <summary>
        /// 掃描位置屬性
        /// </summary>
        internal const string C_XML_ScanPositioning = "positioning";
        /// <summary>
        /// 掃描涵蓋屬性
        /// </summary>
        internal const string C_XML_ScanCoverage = "scanCoverage";
        /// <summary>
        /// 索引Pool的頁面數
        /// </summary>
        internal const string C_XML_IdxIOSize = "dataIOSizeInKB";
        /// <summary>
        /// 索引Buffer的取代策略
        /// </summary>
        internal const string C_XML_IdxBufReplStrategy = "dataBufReplStrategy";
        /// <summary>
        /// PlanVersion 展現計畫的版本號碼。
        /// </summary>
        internal const string C_PlanVersion = "PlanVersion";
        /// <summary>
        /// PlanStatementNum 描述用戶端貢獻給這個計畫的陳述式編號。
        /// </summary>
        internal const string C_PlanStatementNum = "PlanStatementNum";
        /// <summary>
        /// LineNum 陳述式開始的行編號。
        /// </summary>
        internal const string C_LineNum = "LineNum";
        /// <summary>
        /// TotalLogicalIO 單一計畫運轉總估計的邏輯I/O數量
        /// </summary>
        internal const string C_TotalLogicalIO = "TotalLogicalIO";
        /// <summary>
        /// TotalPhysicalIO 單一計畫運轉總估計的物理I/O數量
        /// </summary>
        internal const string C_TotalPhysicalIO = "TotalPhysicalIO";
        /// <summary>
        /// CPUCost 單一計畫運轉估計的CPU成本
        /// </summary>
        internal const string C_CPUCost = "CPUCost";
        /// <summary>
        /// NumberofThreads 為處理計畫運轉指定的線程數目
        /// </summary>
        internal const string C_NumberofThreads = "NumberofThreads";
        /// <summary>
        /// AuxiliaryScan 輔助掃描
        /// </summary>
        internal const string C_AuxiliaryScan = "AuxiliaryScan";
        /// <summary>
        /// OptTimeMS 最佳化 SQL 陳述式的毫秒數
        /// </summary>
        internal const string C_OptTimeMS = "OptTimeMS";
        /// <summary>
        /// OptTimetoFirstPlanMS 找到最佳化陳述式的最佳計畫所花的毫秒數
        /// </summary>
        internal const string C_OptTimetoFirstPlanMS = "OptTimetoFirstPlanMS";
        /// <summary>
        /// PlanEvaluated 最終計畫是否已履行：0= 無； 1 = 是。
        /// </summary>
        internal const string C_PlanEvaluated = "PlanEvaluated";
        /// <summary>
        /// PlanValid 顯示計畫是否有效。
        /// </summary>
        internal const string C_PlanValid = "PlanValid";
        /// <summary>
        /// ProcCacheByte 在查詢執行計畫被使用的程序快取區位元組數
        /// </summary>
        internal const string C_ProcCacheByte = "ProcCacheByte";

        #endregion
        #region 常數陣列屬性
        /// <summary>
        /// 全部定義屬性
        /// </summary>
        public override string[] AllProperty
        {
            get
            {
                // The order of this list is the positional order used by PlanFormatXml: index 0 is
                // id, 30 is the children XML, so {8} is indName and {10} is objName. Inserting or
                // reordering an entry shifts every placeholder after it.
                return new string[]{
                                C_ID,
                                C_Pid,
                                C_Operation,
                                C_XML_Order,
                                C_XML_EstRowCount,
                                C_XML_EstLogicalIO,
                                C_XML_EstPhysicalIO,
                                C_XML_EstRowSize,
                                C_XML_IndexName,
                                C_XML_DBAlias,
                                C_XML_DBObjName,
                                C_XML_ScanOrder,
                                C_XML_ScanType,
                                C_XML_ScanPositioning,
                                C_XML_ScanCoverage,
                                C_XML_IdxIOSize,
                                C_XML_IdxBufReplStrategy,
                                C_PlanVersion,
                                C_PlanStatementNum,
                                C_LineNum,
                                C_TotalLogicalIO,
                                C_TotalPhysicalIO,
                                C_CPUCost,
                                C_NumberofThreads,
                                C_AuxiliaryScan,
                                C_OptTimeMS,
                                C_OptTimetoFirstPlanMS,
                                C_PlanEvaluated,
                                C_PlanValid,
                                C_ProcCacheByte,
                                C_ChildrenNodes
                                };
            }
        }

        #endregion
        #region 函式
        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Two steps are equal when their C_ID values match. LoadStep relies on this to find a
            // parent with fChildren.IndexOf on a probe that carries only an ID.
            bool result = false;
            BasePlanStepInfo aObj = obj as BasePlanStepInfo;
            // A null ID on the other object never matches, even if this step's ID is also null.
            if ((aObj != null) &&
                (aObj.GetValue(C_ID) != null) &&
                aObj.GetValue(C_ID).Equals(GetValue(C_ID)))
            {
                result = true;
            }

            return result;
        }
        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash does not follow Equals: two steps with the same ID can hash differently, so
            // hashed collections will not treat them as equal.
            return base.GetHashCode();
        }

        #endregion

        #region property
        /// <summary>
        /// Gets the plan format XML.
        /// </summary>
        /// <value>The plan format XML.</value>
        protected override string PlanFormatXml
        {
            get
            {
                // Placeholder numbers refer to positions in AllProperty, not to the order the
                // attributes appear here. {7} is rowSz and {6} is pio, for example. {30} receives
                // the already rendered XML of the child steps.
                string result = "<PlanElement id=\"{0}\" pid=\"{1}\" operation=\"{2}\" order=\"{3}\" " +
                                        "EstimateRowCount=\"{4}\" EstimateRowSize=\"{7}\"" +
                                        " EstimatePIO=\"{6}\" EstimateLIO=\"{5}\" ScanOrder=\"{11}\" " +
                                        "Positioning=\"{13}\" ScanCoverage=\"{14}\" IdxIOSizeKB=\"{15}\" " +
                                        "IdxReplStrategy=\"{16}\" ScanType=\"{12}\" " +
                                        "PlanVersion=\"{17}\" PlanStatementNum=\"{18}\" LineNum=\"{19}\" " +
                                        "TotalLogicalIO=\"{20}\" TotalPhysicalIO=\"{21}\" CPUCost=\"{22}\" " +
                                        "NumberofThreads=\"{23}\" AuxiliaryScan=\"{24}\" OptTimeMS=\"{25}\" " +
                                        "OptTimetoFirstPlanMS=\"{26}\" PlanEvaluated=\"{27}\" PlanValid=\"{28}\" " +
                                        "ProcCacheByte=\"{29}\" >\r\n" +
                                        "    <DBObj_h><![CDATA[{10}]]></DBObj_h>\r\n" +
                                        "    <IdxName_h><![CDATA[{8}]]></IdxName_h>\r\n" +
                                        "    <DBObjAlias_h><![CDATA[{9}]]></DBObjAlias_h>\r\n" +
                                        "\r\n{30}\r\n" +
                                        "</PlanElement>\r\n";
                // The three name values go into CDATA sections, so BeforeFormatXml has to make
                // them valid for CDATA before this template is filled.
                return result;
            }
        }

        /// <summary>
        /// Befores the format XML.
        /// </summary>
        protected override void BeforeFormatXml()
        {
            // Children are rendered first and stored as a property, so that {30} of the template
            // holds the nested child PlanElements.
            LoadSpecialProperty();

            //處理CDATA
            string[] cdate = new []
                             {
                                     C_XML_DBObjName,
                                     C_XML_IndexName,
                                     C_XML_DBAlias,
                             };

            // Only the object, index and alias names can contain free text, so only these three
            // are converted for CDATA.
            foreach (string item in cdate)
            {
                fPropertyList[item] = ConvertToValidCDATAValue(fPropertyList[item]);
            }
        }
        #endregion
        /// <summary>
        /// 載入子節點的計畫XML
        /// </summary>
        private void LoadSpecialProperty()
        {
            AddProperty(C_ChildrenNodes, Children.ToPlanXml());
        }
    }
}
