/*
 * Base type for aggregate functions: a subclass implements Evaluate to turn its arguments into an
 * Accumulator. It can draw rows from AllData or FastTable and context from IMDDB, PrimaryDS and
 * AllDatasetsInDataSheet, which callers set beforehand.
 */
using Quest.Analytics.Model;
using Quest.FastData;
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Analytics.Utils;
using Quest.Talsaro.IMDDB.BaseManagers;
using Quest.Talsaro.IMDDB.Extensions;

namespace Quest.Talsaro.IMDDB.Expressions
{
    public abstract class AggregateFunction
    {
        public System.Data.DataTable AllData { get; set; }
        public Quest.FastData.FastTable FastTable { get; set; }
        protected Quest.Analytics.Model.DataSetFact _primaryDS;
        public string FunctionName;
        public bool useFastTable = false;
        public Quest.Analytics.Model.IIMDBInterface IMDDB { get; set; }

        public Quest.Analytics.Model.DataSetFact PrimaryDS
        {
            get { return _primaryDS; }
            set { _primaryDS = value; }
        }

        public IEnumerable<DataSetFact> AllDatasetsInDataSheet;
        public abstract Accumulator Evaluate(params Object[] args);
    }
}
