/*
 * Lists adapters by running InitSql.ListAdapters and turning each result row into an AdapterTrl.
 * CreateTrl reads ADAPTER_NAME, PROPERTIES, CONFIGURATION and IS_SYSTEM_ADAPTER only when the
 * column exists and is non-null. Otherwise it keeps defaults of empty strings and false. The
 * parsed values are attached to the new trl as its AdapterData.
 */
using System;
using System.Text.RegularExpressions;
using Quest.Toad.Cache;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Db;
using Quest.FastData;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Adapter
{
    public class AdapterListTrl : BaseSAPHanaSqlTrl
    {
        /// <summary>
        /// The trl string carries only the type and the connection, with no schema or object name.
        /// </summary>
        public AdapterListTrl(IConnection conn) 
            : base(TrlStrings.CreateNewStringTrl(typeof(AdapterListTrl), null, null, null, null, conn), conn)
        {
            Sql = InitSql.ListAdapters;
        }

        public override string Description
        {
            get { return Global.GetString("List of Adapters"); }
        }

        public override string Name
        {
            get { return Global.GetString("Adapters"); }
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            string adapterName = string.Empty;
            string displayName = string.Empty;
            string configurationXml = string.Empty;
            bool isSystemAdapter = false;

            if (row.Table.Columns.Contains("ADAPTER_NAME") && row["ADAPTER_NAME"] != null)
            {
                adapterName = row["ADAPTER_NAME"].ToString();
            }
            
            if (row.Table.Columns.Contains("PROPERTIES") && row["PROPERTIES"] != null)
            {
                // PROPERTIES Field is as follows
                // PROPERTIES,"DisplayName
                // =ADAPTER_DISPLAY
                // _NAME;"
                // PROPERTIES,"ConfigurationTypeName=ADAPTER_NAME(e.g. Google.BigQuery);"
                var properties = row["PROPERTIES"].ToString();
                // The pattern is greedy and captures everything from the first '=' to the last
                // ';', so "DisplayName=My Adapter;" gives "My Adapter"; with no match, displayName
                // stays empty.
                var displayExpression = new Regex("=(.*);");
                var displayMatch = displayExpression.Match(properties);

                if (displayMatch.Success && displayMatch.Groups.Count > 1)
                {
                    displayName = displayMatch.Groups[1].Value;
                }
            }

            if (row.Table.Columns.Contains("CONFIGURATION") && row["CONFIGURATION"] != null)
            {
                configurationXml = row["CONFIGURATION"].ToString();
            }

            if (row.Table.Columns.Contains("IS_SYSTEM_ADAPTER") && row["IS_SYSTEM_ADAPTER"] != null)
            {
                // TryParse ignores case and leaves isSystemAdapter false for any text other than
                // "true" or "false".
                Boolean.TryParse(row["IS_SYSTEM_ADAPTER"].ToString(), out isSystemAdapter);
            }

            var data = new AdapterData
            {
                DisplayName = displayName,
                ConfigurationXml = configurationXml,
                IsSystemAdapter = isSystemAdapter
            };

            // The adapter name becomes the trl's object name; AdapterTrl.DisplayName shows the
            // parsed display name instead whenever that name is non-empty.
            return new AdapterTrl(adapterName, Connection) { AdapterData = data };
        }
    }
}
