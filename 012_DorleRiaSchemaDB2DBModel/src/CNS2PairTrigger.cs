using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.General.Sys;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2PairTrigger : CNS2TopPair<CNS2Trigger, CNS2PairSchema>
    {
        /// <summary>
        /// Optional converter applied to the last piece of the built CREATE script; when it is
        /// null, the script is returned as built.
        /// </summary>
        public override Converter<string, string> ChangeBody { get; set; }

        public override string ScriptCreate(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            CNS2Trigger target = GetTarget(iSB.Direction);
            if (target == null)
            {
                return string.Empty;
            }

            ScriptCreateSpecification(iSB);
            if (target.Body != null)
            {
                iSB.AppendFormat(BlockInd.Body.ToString(), "\r\n" + CNSTextHelper.TrimBlanks(target.Body));
            }
            iSB.AppendFormat(BlockInd.End.ToString(), StatementDelimiter);

            // The checkpoint is taken after the delimiter and before the comment script is
            // appended.
            iSB.Checkpoint();
            iSB.Append(BlockInd.Comment.ToString(), PrintComment(iSB));

            // The built pieces are copied into an array, the last one is passed through
            // ChangeBody, and the builder is refilled with a checkpoint after each piece. With
            // three pieces, only index 2 is converted.
            if (ChangeBody != null)
            {
                string[] scripts = new string[iSB.BuiltScriptList.Count];
                int i = 0;
                foreach (var s in iSB.BuiltScriptList)
                {
                    scripts[i] = s;
                    i++;
                }
                int lastIndex = i -= 1;
                scripts[lastIndex] = ChangeBody(scripts[lastIndex]);
                iSB.InitBuilder();
                foreach (var script in scripts)
                {
                    iSB.Append(script);
                    iSB.Checkpoint();
                }
            }

            return iSB.BuiltScript;
        }

        private bool m_bBodiesEqual;
        /// <summary>
        /// Alters only the SECURED flag, and only when the two nodes differ in it; remark changes
        /// add the comment script. Both NodeFirst and NodeSecond are read, and this method does not
        /// call InitBuilder.
        /// </summary>
        public override string ScriptAlter(IScriptBuilder iSB)
        {
            if (NodeFirst.Secured != NodeSecond.Secured)
            {
                iSB.Append(String.Format("ALTER TRIGGER {0}\r\n", Quote(GetTarget(iSB.Direction).FullID)));
                iSB.Append(GetTarget(iSB.Direction).Secured ? "  SECURED" : "  NOT SECURED");
                iSB.Append(StatementDelimiter);
            }
            if (NonEqualRemarks())
            {
                iSB.Append(PrintComment(iSB));
            }

            return iSB.BuiltScript;
        }

        /// <summary>
        /// Writes the CREATE TRIGGER specification up to the WHEN condition; ScriptCreate appends
        /// the body, delimiter and comment afterwards. Nothing is written when there is no target.
        /// </summary>
        private void ScriptCreateSpecification(IScriptBuilder iSB)
        {
            CNS2Trigger target = GetTarget(iSB.Direction);
            if (target == null)
            {
                return;
            }
            string sHeader = "CREATE TRIGGER {0}";

            // CREATE OR REPLACE is used whenever MeetsRequirementsForUsingCreateOrReplace allows
            // it for this builder.
            if (MeetsRequirementsForUsingCreateOrReplace(iSB))
            {
                sHeader = "CREATE OR REPLACE TRIGGER {0}";
            }
            iSB.AppendFormat(BlockInd.Header.ToString(), sHeader, Quote(target.FullID));
            // BEFORE timing gets a NO CASCADE prefix, and underscores in the timing name become
            // spaces. Events are joined with OR, so two events A and B give "A OR B". An empty
            // event list gives an empty string.
            iSB.AppendFormat(BlockInd.Parms.ToString(), "\r\n  {0}{1} {2}", target.Timing == CNS2Trigger.TimingInd.BEFORE ? "NO CASCADE " : string.Empty, target.Timing.ToString().Replace('_', ' '), target.Events.Count == 0 ? string.Empty : (target.Events.Select(e => e.ToString()).Aggregate((e1, e2) => e1 + " OR " + e2)));


            // Sorts the target's own update-column list in place, then lists the columns after OF,
            // comma-separated, with a line break after every fifth column. With 7 columns, i = 4
            // appends the fifth column, its comma, and then the break.
            if (target.ColumnsUpdate.Count > 0)
            {
                target.ColumnsUpdate.Sort();
                StringBuilder columns = new StringBuilder();
                for (int i = 0; i < target.ColumnsUpdate.Count; i++)
                {
                    columns.Append(Quote(target.ColumnsUpdate[i]));
                    if (i < target.ColumnsUpdate.Count - 1)
                    {
                        columns.Append(", ");
                    }
                    if ((i + 1) % 5 == 0)
                    {
                        columns.Append("\r\n    ");
                    }
                }
                iSB.AppendFormat(BlockInd.UpdCols.ToString(), " OF {0}", columns.ToString());
            }


            iSB.AppendFormat(BlockInd.Table.ToString(), "\r\n  ON {0}", Quote(target.Table));

            // The REFERENCING header is written only when at least one alias is set, and each
            // alias that is set goes on its own line.
            if (!string.IsNullOrEmpty(target.RefOldAs) || !string.IsNullOrEmpty(target.RefNewAs) || !string.IsNullOrEmpty(target.RefOldTableAs) || !string.IsNullOrEmpty(target.RefNewTableAs))
            {
                iSB.Append(BlockInd.Referencing.ToString(), "\r\n  REFERENCING ");
                if (!string.IsNullOrEmpty(target.RefOldAs))
                {
                    iSB.AppendFormat(BlockInd.OldAs.ToString(), "\r\n    OLD AS {0}", Quote(target.RefOldAs));
                }
                if (!string.IsNullOrEmpty(target.RefNewAs))
                {
                    iSB.AppendFormat(BlockInd.NewAs.ToString(), "\r\n    NEW AS {0}", Quote(target.RefNewAs));
                }
                if (!string.IsNullOrEmpty(target.RefOldTableAs))
                {
                    iSB.AppendFormat(BlockInd.OldTableAs.ToString(), "\r\n    OLD_TABLE AS {0}", Quote(target.RefOldTableAs));
                }
                if (!string.IsNullOrEmpty(target.RefNewTableAs))
                {
                    iSB.AppendFormat(BlockInd.NewTableAs.ToString(), "\r\n    NEW_TABLE AS {0}", Quote(target.RefNewTableAs));
                }

            }
            iSB.AppendFormat(BlockInd.ForEach.ToString(), "\r\n  FOR EACH {0}", target.ForEachStatement ? "STATEMENT" : "ROW");

            // MODE DB2SQL is added only for CNS2Trigger_ZOS targets.
            if (target is CNS2Trigger_ZOS)
            {
                iSB.Append(BlockInd.ModeDB2SQL.ToString(), "\r\n  MODE DB2SQL ");
            }

            var targetVersion = ActualTargetServerVersion(iSB);

            // SECURED is written for CNS2Trigger_UDB targets, or for other targets when the actual
            // target server's major version is 10 or higher.
            if (targetVersion.Major >= 10 || target is CNS2Trigger_UDB)
            {
                if (target.Secured)
                {
                    iSB.Append(BlockInd.Secured.ToString(), "\r\n  SECURED ");
                }
            }
            string mySearch = target.SearchCondition;
            if (!string.IsNullOrEmpty(mySearch))
            {
                iSB.AppendFormat(BlockInd.SearchCondition.ToString(), "\r\n  WHEN ({0}) ", mySearch);
            }

        }
        /// <summary>
        /// Block names under which the builder stores each section of the trigger script.
        /// </summary>
        enum BlockInd
        {
            SetSQLID,
            SetSchema,
            SetPath,
            Header,
            Parms,
            UpdCols,
            Table,
            Referencing,
            OldAs,
            NewAs,
            OldTableAs,
            NewTableAs,
            ForEach,
            SearchCondition,
            ModeDB2SQL,
            Secured,
            Body,
            End,
            Comment,
            ResetSQLID,
            ResetSchema,
        }

        /// <summary>
        /// Any compare status other than Equal makes the trigger be recreated rather than altered.
        /// </summary>
        public override bool RecreateNeedToAlter(bool bDirection)
        {
            var status = GetCompareStatusCurrentOnly();
            return status != CompareStatus.Equal;
        }

        public override ICNSItemsList GetItems()
        {
            var tableInd = base.GetItems();
            ((IList)tableInd).Add(ReferencesTo);
            ((IList)tableInd).Add(ReferencedBy);

            return tableInd;
        }

        /// <summary>
        /// After the base fill, m_bBodiesEqual is false when either node is missing; otherwise
        /// TextsCompare on the two bodies decides. Both sides' update-column lists are then sorted
        /// in place.
        /// </summary>
        public override void Fill()
        {
            base.Fill();

            var bodyFirst = NodeFirst;
            var bodySecond = NodeSecond;
            string sBodyFirst = null;
            string sBodySecond = null;
            if (bodyFirst != null)
            {
                sBodyFirst = bodyFirst.Body;
            }
            if (bodySecond != null)
            {
                sBodySecond = bodySecond.Body;
            }
            if (!(bodyFirst == null || bodySecond == null))
            {
                if (sBodyFirst == null || sBodySecond == null)
                {
                    m_bBodiesEqual = false;
                }

                m_bBodiesEqual = TextsCompare(sBodyFirst, sBodySecond);
            }
            else
            {
                m_bBodiesEqual = false;
            }

            if (bodyFirst != null)
            {
                bodyFirst.ColumnsUpdate.Sort();
            }
            if (bodySecond != null)
            {
                bodySecond.ColumnsUpdate.Sort();
            }
        }

        public override SQLObject ItemType
        {
            get { return SQLObject.Trigger; }
        }

        /// <summary>
        /// Adds the invalid-object and reference-to-other-schema sync messages after the base
        /// messages.
        /// </summary>
        protected override void AddSyncMessages(bool bDirection, System.Collections.Generic.List<ICNSSyncMessage> lMessages)
        {
            base.AddSyncMessages(bDirection, lMessages);
            AddSyncMsg(bDirection, DB2SyncMsgId.Object_Invalid, ref lMessages);
            AddSyncMsg(bDirection, DB2SyncMsgId.RefToOtherSchema, ref lMessages);
        }
    }
}
