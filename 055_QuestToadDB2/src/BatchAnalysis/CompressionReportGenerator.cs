/*
 * Loads per-table compression figures for one schema and keeps the tables that match the
 * compressed/uncompressed selection. It converts them to report items and saves them either as a
 * report file or as an ALTER TABLE script. Prepare must run first, because it fills Items, and
 * both save methods throw while Items is still null. The script step keeps only items whose
 * estimated adaptive or static page saving is over 50 percent, and CompressionScriptGenerator
 * writes one statement per line for each of them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Toad.DB2.SpaceAdmin;
using Quest.Toad.Db;
using NodeId = DorleRia.Schema.Common.PlInterfaces.NodeId;

namespace Quest.Toad.DB2.BatchAnalysis
{
    
    ///<summary>
    ///    Report generator for DB2 table compression tool
    ///</summary>
    public class CompressionReportGenerator
    {
        private IConnection connection;
        
        public bool IsCompressed { get; set; }
        
        public bool IsUnCompressed { get; set; }

        public IEnumerable<CompressionTableReportItem> Items { get; internal set; }

        ///<summary>
        ///    Report generator for DB2 table compression tool
        ///</summary>
        public CompressionReportGenerator(IConnection connection, bool isCompressed, bool isUncompressed)
        {
            this.connection = connection;
            IsCompressed = isCompressed;
            IsUnCompressed = isUncompressed;
        }
        
        public void Prepare(string schema, bool isReportIssuesOnly)
        {
            // Traced by the flag pair (IsCompressed, IsUnCompressed): (true, false) keeps only
            // compressed tables and (false, true) keeps only uncompressed ones. Both (true, true)
            // and (false, false) keep every table, because the two tests then cover both values of
            // Compressed.
            IEnumerable<CompressionInfoTable> rawItems = new CompressionAnalysisService(connection, schema).FindCompressionInfoForTables()
                .Where(ci => ci.Compressed == IsCompressed || ci.Compressed == !IsUnCompressed);
            
            // The converter builds a List, so the database query runs here. The issues-only filter
            // stays deferred and is evaluated again over that list each time Items is enumerated.
            Items = CompressionTableReportItemConverter
                .ToCompressionTableReportItems(rawItems)
                .Where( i=> isReportIssuesOnly ? i.HasWarning : true);
        }
        
        public void SaveReport(string outputReportFileName)
        {
            if(Items == null)
                throw new ArgumentNullException("Items", "Fill items by calling Prepare method before Saving report!");
            
            CompressionAnalysisTableXtraReport xtraReport = new CompressionAnalysisTableXtraReport(Items);
            
            xtraReport.Save(outputReportFileName);
        }

        ///<summary>
        ///    Save compression script for tables, that shoud be compressed
        ///</summary>
        public void SaveScript(string outputScriptFileName)
        {
            if(Items == null)
                throw new ArgumentNullException("Items", "Fill items by calling Prepare method before Saving report!");
            
            // Whatever isReportIssuesOnly was, only items with HasWarning get a statement; if none
            // qualify, the file is written with an empty string.
            IEnumerable<CompressionTableReportItem> filteredItems = Items.Where(item => item.HasWarning);
            IEnumerable<NodeId> tableIds = filteredItems.Select(item => NodeId.Create(item.TableSchema, SQLObject.Table, item.TableName, SQLObject.Column));
            
            CompressionScriptGenerator scriptGenerator = new CompressionScriptGenerator();
            string script = scriptGenerator.GetCompressTableStatements(tableIds);
            
            File.WriteAllText(outputScriptFileName, script);
        }
        
    
    }

    
    ///<summary>
    ///    DB2 table compression script generator
    ///</summary>
    public class CompressionScriptGenerator
    {

        public string GetCompressTableStatements(IEnumerable<NodeId> items)
        {
            StringBuilder sb = new StringBuilder();
            foreach (NodeId nodeId in items)
            {
                sb.AppendLine(GetCompressTableStatement(nodeId));
            }
            return sb.ToString();
        }
        
        public string GetCompressTableStatement(NodeId nodeId)
        {
            // Schema S and table T give ALTER TABLE S.T COMPRESS YES; the names are inserted as
            // they are, without quoting.
            return $"ALTER TABLE {nodeId.SchemaName}.{nodeId.Name} COMPRESS YES;";
        }
        
        
    }
}
