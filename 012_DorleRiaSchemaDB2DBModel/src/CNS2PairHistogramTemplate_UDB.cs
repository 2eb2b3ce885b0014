/*
 * Generates DB2 histogram template DDL for a compared pair. Creation writes CREATE HISTOGRAM
 * TEMPLATE with the target's high bin value, plus COMMIT and the remark comment when remarks
 * exist. Alteration is produced only for UDB: either drop and recreate through a merged build
 * mode, or, on servers from version 9.5 on, an ALTER of the high bin value and a changed comment.
 * Other database types yield an empty script.
 */
using System;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Statistical Histogram template pair.
    /// </summary>
    public class CNS2PairHistogramTemplate_UDB : CNS2TopPair<CNS2HistogramTemplate_UDB, CNS2PairDatabase>
    {
        /// <summary>
        /// Member names are passed to the builder as block names for the parts of the script.
        /// </summary>
        private enum BlockInd
        {
            SetSQLID = 0,
            SetSchema,
            HIGH_BIN_VALUE,
            Comment,
            ResetSQLID,
            ResetSchema,
        }

        protected override string ScriptCreate_UDB(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            CNS2HistogramTemplate_UDB oHT = GetTarget(iSB.Direction);
            if(oHT == null)
                return String.Empty;
            
            string sSchema = oHT.FullID.SchemaName;
            iSB.AppendFormat(BlockInd.HIGH_BIN_VALUE.ToString(),
                "CREATE HISTOGRAM TEMPLATE {0}\r\n  HIGH BIN VALUE {1}{2}",
                oHT.ScriptFullName(sSchema), oHT.HighBinValue, StatementDelimiter);

            // Script remarks.
            if (!string.IsNullOrEmpty(oHT.Comments))
            {
                // COMMIT separates the create statement from the comment statement, and both are
                // emitted only when the template has remarks.
                iSB.Append("\r\n \r\nCOMMIT" + StatementDelimiter);

                iSB.Append(BlockInd.Comment.ToString(),
                    PrintComment(iSB));
            }

            return iSB.BuiltScript;
        }
        
        /// <summary>
        /// Script alter.
        /// </summary>
        /// <param name="iSB"></param>
        /// <returns></returns>
        public override string ScriptAlter(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            if (GetTarget(iSB.Direction) == null)
                return string.Empty;

            switch (RootManager.DBType)
            {
                case DBInd.UDB:
                    if (RecreateNeedToAlter(iSB.Direction))
                    {
                        return ScriptAlterThroughRecreation(iSB);
                    }
                    return ScriptAlter_UDB(iSB);
                case DBInd.Informix:
                    return string.Empty;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Script alter by drop/create.
        /// </summary>
        /// <returns></returns>
        protected override string ScriptAlterThroughRecreation(IScriptBuilder iSB)
        {
            string sRet;
            // Recreation applies only to pairs compared as different; otherwise nothing is
            // returned and the builder is left untouched.
            if (GetCompareStatus() != CompareStatus.DISIDENTICAL)
            {
                return string.Empty;
            }
            iSB.InitBuilder();
            iSB.SetModifier(ScriptModifier.AlterThroughReenerate);
            iSB.SetNewBuildMode(ScriptBuildMode.MergeIntoOneStatementAndCommit);
            try
            {
                // Drop precedes create only in Recreate manage mode, and the checkpoint is set
                // between the two parts.
                if (RootManager.ManageMode == ManageModeInd.Recreate)
                {
                    ScriptDrop(iSB);
                }
                iSB.Checkpoint();
                ScriptCreate(iSB);
                sRet = iSB.BuiltScript;
            }
            finally
            {
                // Build mode and modifier are restored even if scripting throws, so the shared
                // builder returns to its prior state for later calls.
                iSB.RestoreOldBuildMode();
                iSB.ClearModifier(ScriptModifier.AlterThroughReenerate);
            }
            return sRet;
        }

        private string ScriptAlter_UDB(IScriptBuilder iSB)
        {
            if (RecreateNeedToAlter(iSB.Direction))
            {
                return base.ScriptAlter(iSB);
            }

            iSB.InitBuilder();

            if (NodeFirst == null && NodeSecond == null)
                return string.Empty;

            CNS2HistogramTemplate_UDB oHTs = GetSource(iSB.Direction);
            CNS2HistogramTemplate_UDB oHTt = GetTarget(iSB.Direction);

            CNSVersion verToEnableNickname = new CNSVersion(9, 5);
            bool bCommited = false;
            // Servers below version 9.5 get no alter statement, e.g. a source at 9.1 adds nothing
            // to the builder.
            if (GetSourceServerVersion(iSB.SchemaDirection) >= verToEnableNickname)
            {
                if (oHTt.HighBinValue != oHTs.HighBinValue)
                {
                    bCommited = true;
                    // The statement names the source template but carries the target's high bin
                    // value, bringing the source in line with the target.
                    iSB.Append(string.Format("ALTER HISTOGRAM TEMPLATE {0}\r\n HIGH BIN VALUE {1}{2}{3}",
                        oHTs.ScriptFullName(), oHTt.HighBinValue, StatementDelimiter, Environment.NewLine));
                }
                if (NonEqualRemarks())
                {
                    // A COMMIT is placed before the comment only when an ALTER was written just
                    // above.
                    iSB.AppendFormat("remarks", "{0}{1}" + PrintComment(iSB),
                        bCommited ? "COMMIT" + StatementDelimiter : string.Empty, Environment.NewLine);
                }
            }
            return iSB.BuiltScript;
        }

        /// <summary>
        /// Pair type.
        /// </summary>
        public override SQLObject ItemType
        {
            get { return SQLObject.StatisticalHistogramTemplate; }
        }
    }
}
