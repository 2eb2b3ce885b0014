/*
 * Fills a DB2 UDB trigger node from the statement's parse tree: timing, events and update columns,
 * the target table or view, REFERENCING aliases, row or statement granularity, the SECURED flag,
 * the WHEN condition and the body text. ProcessStatementImpl passes the adapter's Node to
 * FillNode, which reads everything through path queries on ParseInfo. When a clause is missing
 * from the tree, the matching property keeps its previous value. Events, ColumnsUpdate and Secured
 * are the exceptions: they are rewritten on every call.
 */
using System;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
    public class CreateTriggerAdapter : BaseStatementAdapter<CNS2Trigger_UDB>
    {
        protected override void ProcessStatementImpl()
        {
            // All work goes through FillNode on the adapter's Node, so a null Node ends in
            // ArgumentNullException.
            FillNode(this.Node);
        }

        /// <summary>
        /// Reports that this adapter produces trigger objects.
        /// </summary>
        public override SQLObject ReadSQLObjectType()
        {
            return SQLObject.Trigger;
        }

        protected void FillNode(CNS2Trigger_UDB node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            /*
                TIMING TOKEN 'AFTER'
                TIMING TOKEN 'BEFORE'
                TIMING TOKEN 'INSTEAD'    

             */
            var timingsPi = ParseInfo.SelectItems("//TRIGGER_BODY/TIMING/TOKEN");
            // Each TIMING token is checked in turn. If several match, the last one wins, and an
            // unrecognised value leaves Timing unchanged. For INSTEAD OF, the INSTEAD token alone
            // is enough to give INSTEAD_OF.
            foreach (var timingItem in timingsPi)
            {
                var timingStr = timingItem.SelectSingleItem("@value").Value.ToString();
                if (timingStr == "AFTER")
                {
                    node.Timing = CNS2Trigger.TimingInd.AFTER;
                }
                if (timingStr == "BEFORE")
                {
                    node.Timing = CNS2Trigger.TimingInd.BEFORE;
                }
                if (timingStr == "INSTEAD")
                {
                    node.Timing = CNS2Trigger.TimingInd.INSTEAD_OF;
                }
            }
            var eventsPi = ParseInfo.SelectItems("//TRIGGER_BODY/EVENTS");
            // Cleared first so that loading the statement again (the same node) rebuilds the lists instead of adding to them.
            node.Events.Clear();
            node.ColumnsUpdate.Clear();
            // The list order follows the INSERT, DELETE, UPDATE checks, not the order in the
            // statement. So both INSERT OR UPDATE and UPDATE OR INSERT give [INSERT, UPDATE].
            foreach (var eventItem in eventsPi)
            {
                if (eventItem.SelectSingleItem("EVENT[TOKEN/@value='INSERT']").ElementExists())
                {
                    node.Events.Add(CNS2Trigger.EventInd.INSERT);
                }
                if (eventItem.SelectSingleItem("EVENT[TOKEN/@value='DELETE']").ElementExists())
                {
                    node.Events.Add(CNS2Trigger.EventInd.DELETE);
                }
                if (eventItem.SelectSingleItem("EVENT[TOKEN/@value='UPDATE']").ElementExists())
                {
                    node.Events.Add(CNS2Trigger.EventInd.UPDATE);
                }
            }
            // Column names come from every COLUMN_LIST under any EVENT and are stored by their
            // @dbvalue in tree order. For example, UPDATE OF A, B adds A and then B.
            if (ParseInfo.SelectSingleItem("//TRIGGER_BODY/EVENTS/EVENT/COLUMN_LIST").ElementExists())
            {
                var colsPi = ParseInfo.SelectItems("//TRIGGER_BODY/EVENTS/EVENT/COLUMN_LIST/COLUMN");
                foreach (var colItem in colsPi)
                {
                    node.ColumnsUpdate.Add(colItem.SelectSingleItem("QNAME/IDENTIFIER/@dbvalue").Value.ToString());
                }
            }

            //TRIGGERON
            //  TRIGGER_BODY
            //      TRIGGER_ON
            //          QNAME
            //              IDENTIFIER
            //                  @dbvalue
            if (ParseInfo.SelectSingleItem("//TRIGGER_BODY/TRIGGER_ON").ElementExists())
            {
                // The @object attribute decides how the QNAME is resolved: as a Table id or a View
                // id, both stored in node.Table. For a three-part name, the middle part is typed
                // Table either way, and S.T gives schema S with object T. Any other @object value
                // leaves Table unset.
                string triggerOn = ParseInfo.SelectSingleItem("//TRIGGER_BODY/TRIGGER_ON/@object").Value.ToString();
                if (triggerOn == "table")
                {
                    node.Table = ParseInfo.SelectSingleItem("//TRIGGER_BODY/TRIGGER_ON/QNAME").ReadNodeId(SQLObject.Table, null, SQLObject.Table);
                }
                if (triggerOn == "view")
                {
                    node.Table = ParseInfo.SelectSingleItem("//TRIGGER_BODY/TRIGGER_ON/QNAME").ReadNodeId(SQLObject.View, null, SQLObject.Table);
                }
            }

            //REFERENCING
            if (ParseInfo.SelectSingleItem("//TRIGGER_BODY/REFERENCING").ElementExists())
            {
                //«TRANSITION_VAR»TRANSITION_VAR 
                //  TOKEN 'NEW' 
                //  ALIAS 
                //      TOKEN 'AS' 
                //      QNAME=1 
                //          IDENTIFIER[dbvalue='T'] 
                if (ParseInfo.SelectSingleItem("//TRIGGER_BODY/REFERENCING/NEW_ROW[TOKEN[@value='NEW']]").ElementExists())
                {
                    // The NEW row alias is read only when its ALIAS carries an AS token, so an
                    // alias written without AS is not recorded.
                    if (ParseInfo.SelectSingleItem("//TRIGGER_BODY/REFERENCING/NEW_ROW/ALIAS[TOKEN[@value='AS']]").ElementExists())
                    {
                        node.RefNewAs = ParseInfo.SelectSingleItem("//TRIGGER_BODY/REFERENCING/NEW_ROW/ALIAS/QNAME/IDENTIFIER/@dbvalue").Value.ToString();
                    }
                }

                //«TRANSITION_VAR»TRANSITION_VAR 'OLD' 
                //«ALIAS»ALIAS 'AS' 
                //«QNAME»QNAME 
                //«IDENTIFIER»IDENTIFIER(O) 
                if (ParseInfo.SelectSingleItem("//TRIGGER_BODY/REFERENCING/OLD_ROW/TOKEN[@value='OLD']").ElementExists())
                {
                    // OLD row follows the same rule: only an alias introduced by AS sets RefOldAs.
                    if (ParseInfo.SelectSingleItem("//TRIGGER_BODY/REFERENCING/OLD_ROW/ALIAS/TOKEN[@value='AS']").ElementExists())
                    {
                        node.RefOldAs = ParseInfo.SelectSingleItem("//TRIGGER_BODY/REFERENCING/OLD_ROW/ALIAS/QNAME/IDENTIFIER/@dbvalue").Value.ToString();
                    }
                }

                //«TRANSITION_TAB»TRANSITION_TAB('NEW_TABLE') 
                //«ALIAS»ALIAS 
                //  TOKEN 'AS' 
                //  QNAME 
                //      IDENTIFIER[dbvalue='ND'] 
                if (ParseInfo.SelectSingleItem("//TRIGGER_BODY/REFERENCING/NEW_TABLE/TOKEN[@value='NEW_TABLE']").ElementExists())
                {
                    // Transition tables need no AS check; the alias identifier is read whenever
                    // the NEW_TABLE token is present.
                    node.RefNewTableAs = ParseInfo.SelectSingleItem("//TRIGGER_BODY/REFERENCING/NEW_TABLE/ALIAS/QNAME/IDENTIFIER/@dbvalue").Value.ToString();
                }

                //«TRANSITION_TAB»TRANSITION_TAB('OLD_TABLE') 
                //«ALIAS»ALIAS 
                //  TOKEN 'AS' 
                //  QNAME 
                //      IDENTIFIER[dbvalue='OD'] 
                if (ParseInfo.SelectSingleItem("//TRIGGER_BODY/REFERENCING/OLD_TABLE/TOKEN[@value='OLD_TABLE']").ElementExists())
                {
                    node.RefOldTableAs = ParseInfo.SelectSingleItem("//TRIGGER_BODY/REFERENCING/OLD_TABLE/ALIAS/QNAME/IDENTIFIER/@dbvalue").Value.ToString();
                }
            }
            //FOREACHROW
            //  TRIGGER_BODY
            //      TRIGGER_TYPE
            //          TOKEN FOR
            //          TOKEN EACH
            //          TOKEN ROW
            if (ParseInfo.SelectSingleItem("//TRIGGER_BODY/TRIGGER_TYPE[TOKEN[@value='FOR' and following-sibling::TOKEN[@value='EACH'] and following-sibling::TOKEN[@value='ROW']]]").ElementExists())
            {
                // FOR EACH ROW clears ForEachStatement. If neither granularity clause appears, the
                // node keeps whatever value it already had.
                node.ForEachStatement = false;
            }

            //FOREACHSTATEMENT
            //  TRIGGER_BODY
            //      TRIGGER_TYPE
            //          TOKEN FOR
            //          TOKEN EACH
            //          TOKEN STATEMENT
            if (ParseInfo.SelectSingleItem("//TRIGGER_BODY/TRIGGER_TYPE[TOKEN[@value='FOR' and following-sibling::TOKEN[@value='EACH'] and following-sibling::TOKEN[@value='STATEMENT']]]").ElementExists())
            {
                node.ForEachStatement = true;
            }

            //SECURED
            //DEFAULT
            //  TRIGGER_BODY
            //SECURED
            //      TOKEN SECURED
            node.Secured = ParseInfo.SelectSingleItem("//TRIGGER_BODY/TOKEN[@value='SECURED']").ElementExists();
            //NOTSECURED
            //  TRIGGER_BODY
            //      TOKEN NOT
            //      TOKEN SECURED

            // If this element exists then the condition is FALSE
            node.Secured = node.Secured && !ParseInfo.SelectSingleItem("//TRIGGER_BODY/TOKEN[@value='NOT']").ElementExists();

            //SearchCondition
            //  TRIGGER_BODY
            //  TRIGGER_WHEN
            //  EXPR
            if (ParseInfo.SelectSingleItem("//TRIGGER_BODY/TRIGGER_WHEN").ElementExists())
            {
                // The WHEN condition is stored as the SQL text of its EXPR node, not as a parsed
                // structure.
                node.SearchCondition = ParseInfo.SelectSingleItem("//TRIGGER_BODY/TRIGGER_WHEN/EXPR").SqlText.ToString();
            }
            //Body
            //  TRIGGER_BODY
            //      STMT
            if (ParseInfo.SelectSingleItem("//TRIGGER_BODY/STMT").ElementExists())
            {
                // Body is the SQL text of the STMT node. Without a STMT, Body is left as it was.
                node.Body = ParseInfo.SelectSingleItem("//TRIGGER_BODY/STMT").SqlText.ToString();
            }
        }
    }
}
