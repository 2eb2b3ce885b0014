/*
 * Contracts for a dataset configuration page: it holds the raw and configured DataSetFact, an ODBC
 * connection and connection details, a shared object and edit state, and exposes connection and
 * source-type checks, refresh and connection closing. The event-aware variant adds page lifecycle
 * hooks, where OnPageExit, OnNextClick and OnBackClick return a bool to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using Quest.Analytics.Model.Enums;

namespace Quest.Analytics.Model

{
    public interface IDataSetConfig
    {
        DataSetFact RawDataSetFact { get; set; }
        OdbcConnection _connection { get; set; }
        DataSetFact ConfiguredDataSetFact { get; set; }
        List<String> ObjectList { get; set; }
        List<String> ConnetionInfo { get; set; }
        object SharedObject { get; set; }
        bool IsHeadingContainChanged { get; set; }
        EV_EditDataSetFactConfig EditSteps { get; set; }
        Quest.Analytics.Model.Enums.DataSetState State { set; get; }
        void RefreshControl(RefreshType arg);

        void CloseConnection();

        bool ValidateConnection();
        
        bool ValidateDataSourceType();
    }

    public interface IDataSetConfigWithEvents : IDataSetConfig
    {
        void OnPageEnter(object sender);
        void OnLoad(object sender);
        bool OnPageExit(object sender);
        bool OnNextClick(object sender);
        bool OnBackClick(object sender);
        void OnShown(object sender);
    }
}
