/*
 * Holds the data sources and settings that expression functions need and hands them out.
 * GetFunction builds a row-level function from this instance's FunctionGenerator and stamps it
 * with the current context, name and row. GetAggregateFunction builds an aggregate through the
 * static generator and passes it the data it will later scan.
 */
using System.Collections.Generic;
using System.Data;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.FastData;

namespace Quest.Talsaro.IMDDB.Expressions
{
    public class Context
    {
        public DataTable AllData;
        public FastTable FastTable;
        public IIMDBInterface IMDDB;
        public DataSetFact datasetfact;

        public FunctionGenerator functionGenerator = new FunctionGenerator();

        public ExpressionContext context { get; set; }

        internal Function GetFunction(string FunctionName, DataRowView dr)
        {
            if (!string.IsNullOrEmpty(FunctionName))
            {
                // Trimming makes the lookup and the stored FunctionName use the bare name; a null
                // or empty name reaches the generator unchanged.
                FunctionName = FunctionName.Trim();
            }
            var func = functionGenerator.GetFunction(FunctionName);
            func.context = this.context;
            func.FunctionName = FunctionName;
            func.dr = dr;
            return func;
        }

        /// <summary>
        /// Called from AggregationEvaluator
        /// </summary>
        /// <param name="FunctionName"></param>
        /// <returns></returns>
        internal AggregateFunction GetAggregateFunction(string FunctionName, IEnumerable<DataSetFact> allDatasets)
        {
            // The aggregate reads AllData when that table is set; otherwise useFastTable switches
            // it to FastTable.
            var func = FunctionGenerator.GetAggFunction(FunctionName);
            //Pass all data to later evaluation functions
            if (AllData != null)
            {
                func.AllData = AllData;
            }
            else
            {
                func.useFastTable = true;
                func.FastTable = FastTable;
            }
            func.IMDDB = IMDDB;
            func.FunctionName = FunctionName;
            //This will be required when Aggregations are over a global aggregation.
            func.PrimaryDS = datasetfact;
            func.AllDatasetsInDataSheet = allDatasets;
            return func;
        }
    }
}
