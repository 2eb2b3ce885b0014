/*
 * Compares the two sides of a DB2 column mask and writes its DDL. ScriptAlter can only switch the
 * mask between ENABLE and DISABLE and reprint remarks. ScriptCreate builds a full CREATE MASK from
 * the target node and places each clause in a block named by a BlockInd member. Both methods pick
 * source and target from the builder's direction.
 */
using DorleRia.Schema.Common;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2PairMask : CNS2TopPair<CNS2Mask, CNS2PairSchema>
    {
        public override string ScriptAlter(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            if (NodeFirst.Enable != NodeSecond.Enable)
            {
                var targetMask = GetTarget(iSB.Direction);
                iSB.Append("ALTER MASK " + Quote(targetMask.FullID) + "\r\n  ");
                // The state of the target node for the direction is scripted, so the generated ALTER
                // moves the other side to match it.
                iSB.Append(targetMask.Enable ? "ENABLE" : "DISABLE");
                iSB.Append(StatementDelimiter);
            }

            // Append comments
            if (NodeFirst.Comments != NodeSecond.Comments)
            {
                iSB.Append(PrintComment(iSB));
            }

            return iSB.BuiltScript;
        }

        public override string ScriptCreate(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            var sourceMask = GetSource(iSB.Direction);
            var targetMask = GetTarget(iSB.Direction);

            if (targetMask == null)
            {
                return string.Empty;
            }
            // A pair flagged for both creation and dropping gets a leading SQL comment line asking
            // for manual review before the CREATE.
            if (WillCreated && WillDropped)
            {
                iSB.AppendLine("-- Warning: Mask create script may contain dropped or renamed columns and may require user modification");
            }

            iSB.AppendFormat(BlockInd.Header.ToString(), "CREATE MASK {0}", Quote(targetMask.FullID));
            iSB.AppendFormat(BlockInd.TargetTable.ToString(), " ON {0}", Quote(targetMask.Table));

            if (! string.IsNullOrEmpty(targetMask.Alias))
            {
                iSB.AppendFormat(BlockInd.Alias.ToString(), "\r\n  AS {0}", Quote(targetMask.Alias));
            }

            // The column is left unquoted when IsTargetUserDefined reports the target name as
            // user-defined relative to the source column; with no source mask, null is passed as
            // the source column.
            iSB.AppendFormat(BlockInd.ForColumn.ToString(), "\r\n  FOR COLUMN {0}", IsTargetUserDefined(sourceMask?.Column, targetMask.Column) ? targetMask.Column : Quote(targetMask.Column));
            // Trailing whitespace of the expression is trimmed so the ENABLE or DISABLE clause
            // follows directly on the next line.
            iSB.AppendFormat(BlockInd.Expression.ToString(), "\r\n  RETURN {0}", targetMask.Experession.TrimEnd());
            iSB.AppendFormat(BlockInd.Enable.ToString(), "\r\n  {0}", targetMask.Enable ? "ENABLE" : "DISABLE");

            iSB.Append(StatementDelimiter);
            iSB.Append(BlockInd.Comment.ToString(), PrintComment(iSB));

            return iSB.BuiltScript;
        }

        public override SQLObject ItemType
        {
            get
            {
                return SQLObject.Mask;
            }
        }

        /// <summary>
        /// Block keys for the create script; the ToString name of each member is passed as the
        /// first argument to Append or AppendFormat.
        /// </summary>
        enum BlockInd
        {
            SetSQLID, SetSchema,
            Header, TargetTable, Alias, ForColumn, Expression, Enable, Comment,
            ResetSQLID, ResetSchema
        }
    }
}
