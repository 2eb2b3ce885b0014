/*
 * Gives each SQLObject kind two pieces of display data through extension methods: a fixed number
 * from GetIcon and a localized group caption from GetGroupDisplayText. GetIcon is a chain of
 * comparisons with a fallback number. GetGroupDisplayText fills a static dictionary on its first
 * call by resolving each caption through Global.GetString, and answers every later call from that
 * dictionary. Kinds with no caption entry fall through to GlobalizedName instead of failing the
 * lookup.
 */
using System.Collections.Generic;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Common
{
    public static class SQLObjUtils
    {
        /// <summary>
        /// Caption cache keyed by object kind; it stays null until the first GetGroupDisplayText
        /// call builds it, and nothing in this class resets it afterwards.
        /// </summary>
        private static Dictionary<SQLObject, string> m_SQLObjectCaption;

        /// <summary>
        /// Tests the kind against each listed value in turn and returns the number paired with the
        /// first match; several kinds share a number, for example Alias and Synonym both give 109.
        /// </summary>
        public static int GetIcon(this SQLObject pSqlObj)
        {
            if (pSqlObj == SQLObject.Table) return 810;
            if (pSqlObj == SQLObject.Tablespace) return 112;
            if (pSqlObj == SQLObject.Alias) return 109;
            if (pSqlObj == SQLObject.Bufferpool) return 233;
            if (pSqlObj == SQLObject.Index) return 88;
            if (pSqlObj == SQLObject.Package) return 94;
            if (pSqlObj == SQLObject.Plan) return 721;
            if (pSqlObj == SQLObject.Procedure) return 96;
            if (pSqlObj == SQLObject.Synonym) return 109;
            if (pSqlObj == SQLObject.Trigger) return 113;
            if (pSqlObj == SQLObject.View) return 115;
            if (pSqlObj == SQLObject.Function) return 87;
            if (pSqlObj == SQLObject.DBPartitionGroup) return 489;
            if (pSqlObj == SQLObject.Sequence) return 106;
            if (pSqlObj == SQLObject.StructuredType) return 231;
            // The check, primary key, unique and foreign key constraint kinds all return 83, in
            // step with their shared Constraints caption.
            if (pSqlObj == SQLObject.CheckConstraint) return 83;
            if (pSqlObj == SQLObject.ConstraintPrimaryKey) return 83;
            if (pSqlObj == SQLObject.ConstraintUnique) return 83;
            if (pSqlObj == SQLObject.ConstraintForeignKey) return 83;
            if (pSqlObj == SQLObject.DistinctType) return 232;
            if (pSqlObj == SQLObject.Nickname) return 126;
            if (pSqlObj == SQLObject.Wrapper) return 522;
            if (pSqlObj == SQLObject.Server) return 126;
            if (pSqlObj == SQLObject.CursorType) return 231;
            if (pSqlObj == SQLObject.RowType) return 231;
            if (pSqlObj == SQLObject.Threshold) return 701;
            if (pSqlObj == SQLObject.Workload) return 675;
            if (pSqlObj == SQLObject.HistogramTemplate) return 699;
            if (pSqlObj == SQLObject.ServiceClass) return 698;
            if (pSqlObj == SQLObject.WorkClassSet) return 703;
            if (pSqlObj == SQLObject.WorkActionSet) return 702;
            if (pSqlObj == SQLObject.SecurityLabel) return 738;
            if (pSqlObj == SQLObject.SecurityPolicy) return 737;
            if (pSqlObj == SQLObject.GlobalVariable) return 751;
            if (pSqlObj == SQLObject.Module) return 756;
            if (pSqlObj == SQLObject.PlSqlPackage) return 755;
            if (pSqlObj == SQLObject.PackageBody) return 740;
            if (pSqlObj == SQLObject.Schema) return 80;
            if (pSqlObj == SQLObject.Role) return 480;
            if (pSqlObj == SQLObject.TrustedContext) return 234;
            if (pSqlObj == SQLObject.AuditPolicy) return 621;
            if (pSqlObj == SQLObject.Mask) return 754;
            if (pSqlObj == SQLObject.Module) return 94;
            if (pSqlObj == SQLObject.MQT) return 277;

            // Any kind without a test above lands here; 126 is also the value for Nickname and
            // Server, so a caller cannot tell those kinds from an unlisted one by the number
            // alone.
            return 126; // generic catchall
        }

        /// <summary>
        /// The first call pays for resolving every caption; each later call is only a dictionary
        /// lookup.
        /// </summary>
        public static string GetGroupDisplayText(this SQLObject pSqlObj)
        {
            // Captions are resolved once, while the cache is built, so each one is whatever
            // Global.GetString returned at that first call even if it would return something else
            // later.
            if (m_SQLObjectCaption == null)
            {
                m_SQLObjectCaption = new Dictionary<SQLObject, string>();
                // Dictionary.Add throws ArgumentException for a key already present, so each kind
                // may appear only once in this block or the first call would fail.
                m_SQLObjectCaption.Add(SQLObject.Table, Global.GetString("Tables"));
                m_SQLObjectCaption.Add(SQLObject.Tablespace, Global.GetString("Tablespaces"));
                m_SQLObjectCaption.Add(SQLObject.Alias, Global.GetString("Aliases"));
                m_SQLObjectCaption.Add(SQLObject.Bufferpool, Global.GetString("Bufferpools"));
                m_SQLObjectCaption.Add(SQLObject.Index, Global.GetString("Indexes"));
                m_SQLObjectCaption.Add(SQLObject.Package, Global.GetString("Packages"));
                m_SQLObjectCaption.Add(SQLObject.Plan, Global.GetString("Plans"));
                m_SQLObjectCaption.Add(SQLObject.Procedure, Global.GetString("Procedures"));
                m_SQLObjectCaption.Add(SQLObject.Synonym, Global.GetString("Synonyms"));
                m_SQLObjectCaption.Add(SQLObject.Trigger, Global.GetString("Triggers"));
                m_SQLObjectCaption.Add(SQLObject.View, Global.GetString("Views"));
                m_SQLObjectCaption.Add(SQLObject.Function, Global.GetString("Functions"));
                m_SQLObjectCaption.Add(SQLObject.DBPartitionGroup, Global.GetString("DB Partition Groups"));
                m_SQLObjectCaption.Add(SQLObject.Sequence, Global.GetString("Sequences"));
                m_SQLObjectCaption.Add(SQLObject.StructuredType, Global.GetString("Structured Types"));
                // Four constraint kinds share one caption, so they show as a single Constraints
                // group.
                m_SQLObjectCaption.Add(SQLObject.CheckConstraint, Global.GetString("Constraints"));
                m_SQLObjectCaption.Add(SQLObject.ConstraintPrimaryKey, Global.GetString("Constraints"));
                m_SQLObjectCaption.Add(SQLObject.ConstraintUnique, Global.GetString("Constraints"));
                m_SQLObjectCaption.Add(SQLObject.ConstraintForeignKey, Global.GetString("Constraints"));
                m_SQLObjectCaption.Add(SQLObject.DistinctType, Global.GetString("Distinct Types"));
                m_SQLObjectCaption.Add(SQLObject.Nickname, Global.GetString("Nicknames"));
                m_SQLObjectCaption.Add(SQLObject.Wrapper, Global.GetString("Wrappers"));
                m_SQLObjectCaption.Add(SQLObject.Schema, Global.GetString("Schemas"));
                m_SQLObjectCaption.Add(SQLObject.Server, Global.GetString("Server"));
                m_SQLObjectCaption.Add(SQLObject.CursorType, Global.GetString("Cursor Types"));
                m_SQLObjectCaption.Add(SQLObject.RowType, Global.GetString("Row Types"));
                m_SQLObjectCaption.Add(SQLObject.Threshold, Global.GetString("Threshhold Types"));
                m_SQLObjectCaption.Add(SQLObject.Workload, Global.GetString("Workload Types"));
                m_SQLObjectCaption.Add(SQLObject.HistogramTemplate, Global.GetString("Histogram Types"));
                m_SQLObjectCaption.Add(SQLObject.ServiceClass, Global.GetString("ServiceClass Types"));
                m_SQLObjectCaption.Add(SQLObject.WorkClassSet, Global.GetString("WorkClassSet Types"));
                m_SQLObjectCaption.Add(SQLObject.WorkActionSet, Global.GetString("WorkActionSet Types"));
                m_SQLObjectCaption.Add(SQLObject.SecurityLabel, Global.GetString("Security Label Types"));
                m_SQLObjectCaption.Add(SQLObject.SecurityPolicy, Global.GetString("Security Policy Types"));
                m_SQLObjectCaption.Add(SQLObject.GlobalVariable, Global.GetString("Variables"));
                m_SQLObjectCaption.Add(SQLObject.PlSqlPackage, Global.GetString("PL/SQL Package"));
                m_SQLObjectCaption.Add(SQLObject.MQT, Global.GetString("Materialized Views"));
                m_SQLObjectCaption.Add(SQLObject.Module, Global.GetString("Modules"));
                m_SQLObjectCaption.Add(SQLObject.Mask, Global.GetString("Masks"));
            }

            // Kinds with no entry, such as Role, TrustedContext, AuditPolicy or PackageBody, fall
            // back to GlobalizedName, so a kind handled by GetIcon does not necessarily have a
            // caption here.
            return m_SQLObjectCaption.ContainsKey(pSqlObj) ? m_SQLObjectCaption[pSqlObj] : pSqlObj.GlobalizedName();
        }
    }
}
