/*
 * Teradata table model that keeps foreign-key and trigger lists as well as the index list from its
 * base. It scripts the Teradata statements that drop and re-add foreign keys, drop and re-add
 * primary keys, and disable or enable triggers. Each Script method walks one collection and
 * returns one statement per matching entry, each ending in a semicolon and a newline. Constraints
 * whose names start with noNameFK_ or noNamePK_ are scripted by their columns or as an unnamed key
 * instead of by name. The collections exist only after OnCreated has run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quest.DataCompare.PL;

namespace Quest.DataCompare.PLTeraData
{
    public class TeraDataTable : TeraDataObjectWithColumns
    {
        //----------------------------- attributes and properties -------------------------------
        private DictionaryList m_itreecollForeignKeys;
        private DictionaryList m_itreecollTriggers;

        public DictionaryList ForeignKeys => m_itreecollForeignKeys;

        public DictionaryList Triggers => m_itreecollTriggers;
        
        //---------------------------------------------------------------------------------------
        public override Enumerators.SQLObject ItemType => Enumerators.SQLObject.Table;

        /// <summary>
        /// Creates the foreign-key and trigger lists before the base creates the index list, so all
        /// three exist once OnCreated returns.
        /// </summary>
        public override void OnCreated()
        {
            m_itreecollForeignKeys = new DictionaryList(Enumerators.SQLObject.ForeignKey);
            m_itreecollTriggers = new DictionaryList(Enumerators.SQLObject.Trigger);
            base.OnCreated();
        }

        /// <summary>
        /// Produces one ALTER TABLE ... DROP statement per foreign key, addressed to the
        /// referencing table.
        /// </summary>
        public override List<string> ScriptDisableForeignKeys()
        {
            List<string> scriptTextList = new List<string>();
            foreach (TeraDataForeignKey currentFK in ForeignKeys)
            {
                StringBuilder scriptText = new StringBuilder();
                scriptText.Append("ALTER TABLE ");
                scriptText.Append(currentFK.ReferencingDatabaseName + "." + currentFK.ReferencingTableName);

                // Keys with a noNameFK_ name are dropped by their column lists; e.g. columns a,b
                // referencing db2.cust (x,y) give ALTER TABLE db.orders DROP FOREIGN KEY (a,b)
                // REFERENCES db2.cust (x,y) ;
                if (currentFK.Name.StartsWith("noNameFK_"))
                {
                    string referencingColumnsString = String.Empty;
                    foreach (string referencingColumns in currentFK.ReferencingColumns)
                    {
                        referencingColumnsString += referencingColumns + ",";
                    }
                    referencingColumnsString = referencingColumnsString.TrimEnd(new char[] { ',' }); //REMOVE LAST COMMA

                    string referencedColumnsString = String.Empty;
                    foreach (string referencedColumns in currentFK.ReferencedColumns)
                    {
                        referencedColumnsString += referencedColumns + ",";
                    }
                    referencedColumnsString = referencedColumnsString.TrimEnd(new char[] { ',' });

                    scriptText.Append(" DROP FOREIGN KEY (");
                    scriptText.Append(referencingColumnsString);
                    scriptText.Append(") REFERENCES ");
                    scriptText.Append(currentFK.ReferencedDatabaseName + "." + currentFK.ReferencedTableName);
                    scriptText.Append(" (");
                    scriptText.Append(referencedColumnsString);
                    scriptText.Append(") ");
                }
                else
                {
                    // Named keys are dropped by their full name.
                    scriptText.Append(" DROP CONSTRAINT ");
                    scriptText.Append(currentFK.FullName);
                }

                scriptText.Append(";");
                scriptText.Append(Environment.NewLine);
                scriptTextList.Add(scriptText.ToString());
            }

            return scriptTextList;
        }

        /// <summary>
        /// Rebuilds each foreign key as ADD FOREIGN KEY or as ADD CONSTRAINT name FOREIGN KEY, with
        /// both column lists written out.
        /// </summary>
        public override List<string> ScriptEnableForeignKeys()
        {
            List<string> scriptTextList = new List<string>();
            foreach (TeraDataForeignKey currentFK in ForeignKeys)
            {
                StringBuilder scriptText = new StringBuilder();
                scriptText.Append("ALTER TABLE ");
                scriptText.Append(currentFK.ReferencingDatabaseName + "." + currentFK.ReferencingTableName);

                // Unnamed keys are added without a name, matching the way they are dropped above.
                if (currentFK.Name.StartsWith("noNameFK_"))
                {
                    scriptText.Append(" ADD FOREIGN KEY ");
                }
                else
                {
                    scriptText.Append(" ADD CONSTRAINT ");
                    scriptText.Append(currentFK.NameQuoted);
                    scriptText.Append(" FOREIGN KEY ");
                }

                scriptText.Append(" (");
                foreach (string sourceColumn in currentFK.ReferencingColumns)
                {
                    scriptText.Append(sourceColumn);
                    scriptText.Append(", ");
                }
                // Removes the trailing ", " after the last column, so "a, b, " becomes "a, b".
                scriptText.Remove(scriptText.Length - 2, 2);
                scriptText.Append(")");
                scriptText.Append(Environment.NewLine);

                scriptText.Append(" REFERENCES ");
                scriptText.Append(currentFK.ReferencedDatabaseName + "." + currentFK.ReferencedTableName);
                scriptText.Append(" (");
                foreach (string referenceColumn in currentFK.ReferencedColumns)
                {
                    scriptText.Append(referenceColumn);
                    scriptText.Append(", ");
                }

                scriptText.Remove(scriptText.Length - 2, 2);
                scriptText.Append(");");
                scriptText.Append(Environment.NewLine);
                scriptTextList.Add(scriptText.ToString());
            }

            return scriptTextList;
        }

        /// <summary>
        /// Only indexes flagged OnPrimaryKey produce a statement; all other indexes are skipped.
        /// </summary>
        public override List<string> ScriptDropPrimaryKeyIndexes()
        {
            List<string> scriptTextList = new List<string>();
            foreach (TeraDataIndex currentIndex in Indexes)
            {
                if (currentIndex.OnPrimaryKey)
                {
                    StringBuilder scriptText = new StringBuilder();
                    scriptText.Append("ALTER TABLE ");
                    scriptText.Append(FullName);
                    // An unnamed primary key is dropped without a name; a named one is dropped by
                    // its quoted constraint name.
                    if (currentIndex.Name.StartsWith("noNamePK_"))
                    {
                        scriptText.Append(" drop primary key ");
                    }
                    else
                    {
                        scriptText.Append(String.Format(" DROP CONSTRAINT {0} ", currentIndex.NameQuoted));
                    }
                    scriptText.Append(";");
                    scriptText.Append(Environment.NewLine);
                    scriptTextList.Add(scriptText.ToString());
                }

            }
            return scriptTextList;
        }

        /// <summary>
        /// Re-adds each primary key from its indexed columns as an unnamed key, e.g. ALTER TABLE
        /// &lt;table&gt; ADD primary key (id, line);
        /// </summary>
        public override List<string> ScriptCreatePrimaryKeyIndexes()
        {
            List<string> scriptTextList = new List<string>();
            foreach (TeraDataIndex currentIndex in Indexes)
            {

                if (currentIndex.OnPrimaryKey)
                {
                    StringBuilder scriptText = new StringBuilder();
                    scriptText.Append("ALTER TABLE ");
                    scriptText.Append(FullName);
                    scriptText.Append(" ADD primary key ");
                    scriptText.Append("(");
                    // Column names are written unquoted, in the order that IndexedColumns.Values
                    // returns them.
                    foreach (TeraDataColumn indexedColumns in currentIndex.IndexedColumns.Values)
                    {
                        scriptText.Append(indexedColumns.Name);
                        scriptText.Append(", ");
                    }

                    scriptText.Remove(scriptText.Length - 2, 2);
                    scriptText.Append(")");
                    scriptText.Append(";");
                    scriptText.Append(Environment.NewLine);

                    scriptTextList.Add(scriptText.ToString());
                }

            }
            return scriptTextList;
        }

        public override List<string> ScriptDisableTriggers()
        {
            return scriptTriggers(false);
        }

        public override List<string> ScriptEnableTriggers()
        {
            return scriptTriggers(true);
        }

        /// <summary>
        /// Shared by the enable and disable paths; the flag only switches between the ENABLED and
        /// DISABLED keywords.
        /// </summary>
        private List<string> scriptTriggers(bool enable)
        {
            List<string> scriptTextList = new List<string>();
            foreach (TeraDataTrigger currentTrigger in Triggers.Values)
            {
                StringBuilder scriptText = new StringBuilder();
                scriptText.Append("ALTER TRIGGER ");
                // The trigger is named by its DatabaseName, then a dot, then its FullName.
                scriptText.Append(String.Format("{0}.{1} ", currentTrigger.DatabaseName, currentTrigger.FullName));
                if (enable)
                {
                    scriptText.Append(" ENABLED ");
                }
                else
                {
                    scriptText.Append(" DISABLED ");
                }
                scriptText.Append(";");
                scriptText.Append(Environment.NewLine);

                scriptTextList.Add(scriptText.ToString());
            }

            return scriptTextList;
        }
    }
}
