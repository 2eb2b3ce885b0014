/*
 * Loads one plan's catalog row from SYSIBM.SYSPLAN and prepares it for a property view. Init
 * registers three z/OS query variants on a shared static Sql. The constructor binds the plan name
 * from the trl as the single parameter, so Init has to have run first. When the query finishes,
 * Done sets captions for the catalog columns, rewrites coded values into readable text on z/OS
 * connections, and only then calls the base Done. The read-only properties pull single fields from
 * the first row for other code, such as the plan SQL view that receives this object from PlanTrl.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;

using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.Trl.Package;
using Quest.Toad.DB2.Types;
using Quest.Toad.Dov;
using Quest.Toad.Grid;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Plan
{
    /// <summary>
    /// Implements the standard show, extended show and help-topic interfaces; the explicit
    /// ITrlShow.Show simply forwards to Show(null).
    /// </summary>
    public sealed class PlanPropertyTrl : DB2BaseSqlTrl, ITrlShowExtended, ITrlShow, ITrlHelpTopic
    {
        #region Fields

        /// <summary>
        /// Shared by every instance and null until Init runs; each constructor copies it into Sql.
        /// </summary>
        private static Sql sqlPlanProperty;

        #endregion // Fields

        #region Constructor & Initialization

        /// <summary>
        /// Runs when the query completes. Captions are keyed by result column name, so a key takes
        /// effect only if it matches the name or alias the query produces.
        /// </summary>
        protected override void Done(object sender, EventArgs args)
        {
            SetColumnCaptions(new Dictionary<string, string>
            {
                { "NAME", DB2Captions.Name },
                { "CREATOR", DB2Captions.Creator },
                { "VALID", DB2Captions.Valid },
                { "OPERATIVE", DB2Captions.Operative },
                { "BOUNDBY", DB2Captions.BoundBy },
                { "BOUNDTS", DB2Captions.BindTime },
                { "GROUP_MEMBER", DB2Captions.DataSharingMemberName },
                { "QUALIFIER", DB2Captions.Qualifier },
                { "PATHSCHEMAS", DB2Captions.PathSchemas },
                { "PLSIZE", DB2Captions.PkSize },
                { "PLENTRIES", DB2Captions.PlEntries },
                { "AVGSIZE", DB2Captions.AvgSize },
                { "CACHESIZE", DB2Captions.CacheSize },
                { "VALIDATE", DB2Captions.Validate },
                { "ISOLATION", DB2Captions.Isolation },
                { "ACQUIRE", DB2Captions.ACQUIREBindOption },
                { "EXPREDICATE", DB2Captions.CURRENTDATABindOption },
                { "CURRENTSERVER", DB2Captions.CURRENTSERVERBindOption },
                { "DEFERPREPARE", DB2Captions.DEFERBindOption },
                { "DEGREE", DB2Captions.DEGREEBindOption },
                { "DISCONNECT", DB2Captions.DISCONNECTBindOption },
                { "DYNAMICRULES", DB2Captions.DYNAMICRULESBindOption },
                { "ENCODING_CCSID", DB2Captions.ENCODINGBindOption },
                { "EXPLAN", DB2Captions.EXPLAINBindOption },
                { "IMMEDWRITE", DB2Captions.IMMEDWRITEBindOption },
                { "KEEPDYNAMIC", DB2Captions.KEEPDYNAMICBindOption },
                { "OPTHINT", DB2Captions.OPTHINTBindOption },
                { "RELEASE", DB2Captions.RELEASEBindOption },
                { "REOPTVAR", DB2Captions.REOPTBindOption },
                { "SQLRULES", DB2Captions.SQLRULESBindOption },
                { "DBPROTOCOL", DB2Captions.DatabaseProtocol },
                { "RELBOUND", DB2Captions.DB2ReleaseAtBind },
                { "FUNCTIONTS", DB2Captions.FunctionResolved },
                { "IBMREQD", DB2Captions.IBMRequired },
                { "ROUNDING", DB2Captions.Rounding },
                { "SYSENTRIES", DB2Captions.RecordsInSYSPKSYSTEM },
                { "REMARKS", DB2Captions.Remarks },
                { "CONCUR_ACC_RES", DB2Captions.CONCURRENTACCESSRESOLUTIONBindOption }
            });

            // Translation happens before base.Done, so whatever the base does next already sees
            // display text rather than the one-letter catalog codes.
            replaceRowValue(FastTable);

            base.Done(sender, args);
        }

        /// <summary>
        /// Base query for z/OS 8.1. RTRIM strips the blank padding of the fixed-width name columns,
        /// and ENCODING_CCSID is cast to VARCHAR(10) so it arrives as text. 'for fetch only with
        /// UR' makes the read-only scan use uncommitted read, so it does not wait on locks held by
        /// other work.
        /// </summary>
        private static string strPlanProperty_ZOS = "select "
			+ "SYSIBM.RTRIM(NAME) as NAME, "
			+ "SYSIBM.RTRIM(CREATOR) AS CREATOR, "
			+ "VALID, "
			+ "OPERATIVE, "
			+ "SYSIBM.RTRIM(BOUNDBY) AS BOUNDBY,"
			+ "BOUNDTS, "
			+ "SYSIBM.RTRIM(GROUP_MEMBER) AS GROUP_MEMBER, "
			+ "SYSIBM.RTRIM(QUALIFIER) AS QUALIFIER, "
			+ "PATHSCHEMAS, "
			+ "PLSIZE, "
			+ "PLENTRIES, "
			+ "AVGSIZE, "
			+ "CACHESIZE, "
			+ "VALIDATE, "
			+ "ISOLATION, "
			+ "ACQUIRE, "
			+ "EXPREDICATE, "
			+ "SYSIBM.RTRIM(CURRENTSERVER) AS CURRENTSERVER, "
			+ "DEFERPREP, "
			+ "DEGREE, "
			+ "DISCONNECT, "
			+ "DYNAMICRULES, "
			+ "CAST(ENCODING_CCSID AS VARCHAR(10)) AS ENCODING_CCSID, "
			+ "EXPLAN, "
			+ "IMMEDWRITE, "
			+ "KEEPDYNAMIC, "
			+ "SYSIBM.RTRIM(OPTHINT) AS OPTHINT, "
			+ "RELEASE, "
			+ "REOPTVAR, "
			+ "SQLRULES, "
			+ "DBPROTOCOL, "
			+ "RELBOUND, "
			+ "FUNCTIONTS, "
			+ "IBMREQD, "
			+ "SYSENTRIES, "
			+ "SYSIBM.RTRIM(REMARKS) AS REMARKS "
			+ "from SYSIBM.SYSPLAN where NAME = ? for fetch only with UR";

        /// <summary>
        /// Same as the 8.1 query plus the ROUNDING column.
        /// </summary>
        private static string strPlanProperty_ZOSV9 = "select "
			+ "SYSIBM.RTRIM(NAME) as NAME, "
			+ "SYSIBM.RTRIM(CREATOR) AS CREATOR, "
			+ "VALID, "
			+ "OPERATIVE, "
			+ "SYSIBM.RTRIM(BOUNDBY) AS BOUNDBY,"
			+ "BOUNDTS, "
			+ "SYSIBM.RTRIM(GROUP_MEMBER) AS GROUP_MEMBER, "
			+ "SYSIBM.RTRIM(QUALIFIER) AS QUALIFIER, "
			+ "PATHSCHEMAS, "
			+ "PLSIZE, "
			+ "PLENTRIES, "
			+ "AVGSIZE, "
			+ "CACHESIZE, "
			+ "VALIDATE, "
			+ "ISOLATION, "
			+ "ACQUIRE, "
			+ "EXPREDICATE, "
			+ "SYSIBM.RTRIM(CURRENTSERVER) AS CURRENTSERVER, "
			+ "DEFERPREP, "
			+ "DEGREE, "
			+ "DISCONNECT, "
			+ "DYNAMICRULES, "
			+ "CAST(ENCODING_CCSID AS VARCHAR(10)) AS ENCODING_CCSID, "
			+ "EXPLAN, "
			+ "IMMEDWRITE, "
			+ "KEEPDYNAMIC, "
			+ "SYSIBM.RTRIM(OPTHINT) AS OPTHINT, "
			+ "RELEASE, "
			+ "REOPTVAR, "
			+ "SQLRULES, "
			+ "DBPROTOCOL, "
			+ "RELBOUND, "
			+ "FUNCTIONTS, "
			+ "IBMREQD, "
			+ "ROUNDING, "
			+ "SYSENTRIES, "
			+ "SYSIBM.RTRIM(REMARKS) AS REMARKS "
			+ "from SYSIBM.SYSPLAN where NAME = ? for fetch only with UR";

        /// <summary>
        /// Same as the 9.0 query plus the CONCUR_ACC_RES column.
        /// </summary>
        private static string strPlanProperty_ZOSV10 = "select "
			+ "SYSIBM.RTRIM(NAME) as NAME, "
			+ "SYSIBM.RTRIM(CREATOR) AS CREATOR, "
			+ "VALID, "
			+ "OPERATIVE, "
			+ "SYSIBM.RTRIM(BOUNDBY) AS BOUNDBY,"
			+ "BOUNDTS, "
			+ "SYSIBM.RTRIM(GROUP_MEMBER) AS GROUP_MEMBER, "
			+ "SYSIBM.RTRIM(QUALIFIER) AS QUALIFIER, "
			+ "PATHSCHEMAS, "
			+ "PLSIZE, "
			+ "PLENTRIES, "
			+ "AVGSIZE, "
			+ "CACHESIZE, "
			+ "VALIDATE, "
			+ "ISOLATION, "
			+ "ACQUIRE, "
			+ "EXPREDICATE, "
			+ "SYSIBM.RTRIM(CURRENTSERVER) AS CURRENTSERVER, "
			+ "DEFERPREP, "
			+ "DEGREE, "
			+ "DISCONNECT, "
			+ "DYNAMICRULES, "
			+ "CAST(ENCODING_CCSID AS VARCHAR(10)) AS ENCODING_CCSID, "
			+ "EXPLAN, "
			+ "IMMEDWRITE, "
			+ "KEEPDYNAMIC, "
			+ "SYSIBM.RTRIM(OPTHINT) AS OPTHINT, "
			+ "RELEASE, "
			+ "REOPTVAR, "
			+ "SQLRULES, "
			+ "DBPROTOCOL, "
			+ "RELBOUND, "
			+ "FUNCTIONTS, "
			+ "IBMREQD, "
			+ "ROUNDING, "
			+ "SYSENTRIES, "
			+ "CONCUR_ACC_RES, "
			+ "SYSIBM.RTRIM(REMARKS) AS REMARKS "
			+ "from SYSIBM.SYSPLAN where NAME = ? for fetch only with UR";

        /// <summary>
        /// Each ...Values array pairs by index with its ...Repl array: the code at position i is
        /// shown as the text at position i, so both arrays must keep the same length and order.
        /// </summary>
        private static readonly string[] yesnoValues = { "Y", "N" };
		private static readonly string[] yesnoRepl = { GlobalString.Yes, GlobalString.No };
		/// <summary>
		/// Example: an ACQUIRE value of 'U' sits at index 1, so it is shown as the localized 'At
		/// first use'; an empty value is index 2 and becomes 'Not specified'.
		/// </summary>
		private static readonly string[] acquireValues = { "A", "U", "" };
		private static readonly string[] acquireRepl = { Global.GetString("At plan allocation"), Global.GetString("At first use"), Global.GetString("Not specified") };
		private static readonly string[] expredicateValues = { "A", "B", "C", "" };
		private static readonly string[] expredicateRepl = { Global.GetString("Data currency required for all cursors"), Global.GetString("Data currency not required for ambiguous cursors"), Global.GetString("Data currency required for ambiguous cursors"), Global.GetString("Not specified") };
		/// <summary>
		/// An empty DISCONNECT code is shown as the localized 'EXPLICIT(migrated)' rather than 'Not
		/// specified'.
		/// </summary>
		private static readonly string[] disconnectValues = { "E", "A", "C", "" };
		private static readonly string[] disconnectRepl = { "EXPLICIT", "AUTOMATIC", "CONDITIONAL", Global.GetString("EXPLICIT(migrated)") };
		private static readonly string[] dynRulesValues = { "B", "" };
		private static readonly string[] dynRulesRepl = { "BIND", Global.GetString("Not specified") };


		private static readonly string[] SQLRulesValues = { "D", "S", "" };
		private static readonly string[] SQLRulesRepl = { "DB2", "STD", Global.GetString("Not specified") };



        /// <summary>
        /// Thin wrapper so the per-column calls below read uniformly; the actual matching and
        /// replacement are done by DBUtil.ReplaceRowValue.
        /// </summary>
        private void replaceRowValue(FastRow row, string rowName, string[] originals, string[] substitutions) 
		{
			DBUtil.ReplaceRowValue(row, rowName, originals, substitutions);
		}

		/// <summary>
		/// Each row is rewritten in place, one column at a time. Codes shared with packages use the
		/// tables in PackagePropertyTrl, and the plan-only codes use the arrays in this class.
		/// </summary>
		private void replaceRowValue(FastTable table)
		{
			//Only replace value for zOS.
			if (this.Connection.Type != DB2ObjectTypeInfo.DB2ZOS)
				return;

			foreach (FastRow row in table.Rows)
			{
				replaceRowValue(row, "VALID", PackagePropertyTrl.validValuesZOS, PackagePropertyTrl.validReplZOS);
				replaceRowValue(row, "OPERATIVE", PackagePropertyTrl.operativeValuesZOS, PackagePropertyTrl.operativeReplZOS);
				replaceRowValue(row, "VALIDATE", PackagePropertyTrl.validateValuesZOS, PackagePropertyTrl.validateReplZOS);
				replaceRowValue(row, "ISOLATION", PackagePropertyTrl.isolationValuesZOS, PackagePropertyTrl.isolationReplZOS);
				replaceRowValue(row, "ACQUIRE", acquireValues, acquireRepl);
				replaceRowValue(row, "EXPREDICATE", expredicateValues, expredicateRepl);
				replaceRowValue(row, "DEFERPREP", PackagePropertyTrl.deferPrepareValuesZOS, PackagePropertyTrl.deferPrepareReplZOS);
				replaceRowValue(row, "DEGREE", PackagePropertyTrl.degreeValuesZOS, PackagePropertyTrl.degreeReplZOS);
				replaceRowValue(row, "DISCONNECT", disconnectValues, disconnectRepl);
				replaceRowValue(row, "DYNAMICRULES", dynRulesValues, dynRulesRepl);
				replaceRowValue(row, "ENCODING_CCSID", PackagePropertyTrl.encodingValuesZOS, PackagePropertyTrl.encodingReplZOS);
				replaceRowValue(row, "EXPLAN", yesnoValues, yesnoRepl);
				replaceRowValue(row, "IMMEDWRITE", PackagePropertyTrl.immedWriteValuesZOS, PackagePropertyTrl.immedWriteReplZOS);
				replaceRowValue(row, "KEEPDYNAMIC", yesnoValues, yesnoRepl);
				replaceRowValue(row, "RELEASE", PackagePropertyTrl.releaseValuesZOS, PackagePropertyTrl.releaseReplZOS);
				replaceRowValue(row, "REOPTVAR", PackagePropertyTrl.reoptValuesZOS, PackagePropertyTrl.reoptReplZOS);
				replaceRowValue(row, "SQLRULES", SQLRulesValues, SQLRulesRepl);
				replaceRowValue(row, "DBPROTOCOL", PackagePropertyTrl.DBProtValuesZOS, PackagePropertyTrl.DBProtReplZOS);
				replaceRowValue(row, "RELBOUND", PackagePropertyTrl.relboundValuesZOS, PackagePropertyTrl.relboundReplZOS);
				// ROUNDING is selected only by the 9.0 and 10.0 queries, and CONCUR_ACC_RES only
				// by the 10.0 query.
				replaceRowValue(row, "ROUNDING", PackagePropertyTrl.roundingValuesZOS, PackagePropertyTrl.roundingReplZOS);
				replaceRowValue(row, "IBMREQD", PackagePropertyTrl.IBMReqdValuesZOS, PackagePropertyTrl.IBMReqdReplZOS);
				replaceRowValue(row, "CONCUR_ACC_RES", PackagePropertyTrl.concurrentAccessResolutionValuesZOS, PackagePropertyTrl.concurrentAccessResolutionReplZOS);
			}
		}

        /// <summary>
        /// Must run before any PlanPropertyTrl is constructed. The 8.1 text is the base entry, and
        /// the 9.0 and 10.0 texts are added to the same Sql for z/OS, each tagged with its version.
        /// </summary>
        public static void Init()
        {
            sqlPlanProperty = new Sql(typeof(PlanPropertyTrl), "ShowPlanProperties", "Show Plan Properties", strPlanProperty_ZOS, DB2ObjectTypeInfo.DB2ZOS, "8.1");
			sqlPlanProperty.Add(strPlanProperty_ZOSV9, DB2ObjectTypeInfo.DB2ZOS, "9.0");
			sqlPlanProperty.Add(strPlanProperty_ZOSV10, DB2ObjectTypeInfo.DB2ZOS, "10.0");
        }

        /// <summary>
        /// PlanPropertyTrl constructor.
        /// </summary>
        public PlanPropertyTrl(string trl, IConnection conn) : base(trl, conn)
		{
			// The parsed DatabaseObject is the plan name that is bound to the one '?' in the
			// query.
			TrlParser parser = new TrlParser(trl);
			Sql = sqlPlanProperty;
			Name = GlobalString.Properties;
            Parameters = new object[] { parser.DatabaseObject };
        }
		#endregion

		#region Trl Members
        /// <summary>
        /// Return the show control associated to this trl.
        /// </summary>
        /// <param name="previous"> Previous control to cleanuup before showing, or null.</param>
        /// <returns>The result of the show.</returns>
        public override Control Show(Control previous)
        {
            // CheckControl receives the previous control, which may be null, and returns the view
            // to use; this trl is attached to it before it is returned.
            BasePropertyViewControl result = BasePropertyViewControl.CheckControl(this, previous);
            result.Trl = this;
            return result;
        }

        Control ITrlShow.Show()
        {
            return Show(null);
        }

		public string HelpTopic
		{
			get
			{
				return "1003";
			}
		}

		public string HelpFile
		{
			get
			{
				return "Toad.chm";
			}
		}

		#endregion

		#region Properties

		public DateTime LastBindTime
		{
			get
			{
				// These getters all read row 0 of FastTable, so they assume the query has produced
				// the plan's row. BOUNDTS is cast first to DB2ToadTimeStamp and then converted to
				// DateTime.
				return (DateTime)((DB2ToadTimeStamp)FastTable.Rows[0]["BOUNDTS"]);
			}
		}

		public string Requester
		{
			get
			{
				return FastTable.Rows[0]["BOUNDBY"].ToString();
			}
		}

        public bool Explain
		{
			get
			{
				// By the time this is read, Done may have replaced 'Y'/'N' with localized text, so
				// both the raw code and that text are accepted.
				string explain = FastTable.Rows[0]["EXPLAN"].ToString();
				// Trailing blanks are trimmed only for the raw-code comparison; the localized text
				// is compared as is.
				return explain.TrimEnd() == "Y" || explain == GlobalString.Yes;
			}
		}

		public string ExplainSchema
		{
			get
			{
				// Returned without further trimming, because the query has already applied RTRIM
				// to CREATOR.
				return FastTable.Rows[0]["CREATOR"].ToString();
			}
		}

        public string PlanSchema
		{
			get
			{
				// QUALIFIER, also right-trimmed by the query, is returned as the plan schema.
				return FastTable.Rows[0]["QUALIFIER"].ToString();
			}
		}

		public string PlanName
		{
			get
			{
				return FastTable.Rows[0]["NAME"].ToString();
			}
		}

		public string PlanVersion
		{
			get
			{
				//No version.
				return "";
			}
		}

		#endregion
	}
}
