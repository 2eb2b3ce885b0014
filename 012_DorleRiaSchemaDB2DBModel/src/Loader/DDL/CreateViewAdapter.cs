/*
 * Fills a DB2 UDB view node from a CREATE VIEW parse tree: body text and qualifier, columns or
 * typed-view column options, row movement, check option, row type and super view.
 * ProcessStatementImpl hands the adapter's Node to FillNode, which reads ParseInfo and
 * Context.CurrentSchema. Each COLUMN_SPEC is read according to whether MODE_DB2SQL and BASE_VIEW
 * are present. Plain views create columns, typed views without a base view take their first spec
 * as the OID column, and views with a base view record only column options. NameParser splits
 * dotted names into schema and name for scope, row type and super references.
 */
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using System;
using System.Linq;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
    using Quest.QP5;
    public class CreateViewAdapter : BaseStatementAdapter<CNS2View_UDB>
    {
        protected override void ProcessStatementImpl()
        {
            FillNode(this.Node);
        }

        protected void FillNode(CNS2View_UDB node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            /*
            View
                AddScriptCreateView ["CREATE VIEW " + UDB_DecorateIdentifierForSQL(oView.FullName, True)]
                {If oView.Type = clsDatabaseObj.CNSViewTypeTyped Then}
                        [oView.GenerateTypedView(sTerm)]
                End
                {If oView.Type = clsDatabaseObj.CNSViewTypeSubView Then}
                    [oView.GenerateSubView(sTerm)]
                {End}
                [" AS" & term]
                .Body
                ;
             *  View
             *      Node
             *          Body
             *          DBOBJECT             FILL
             *          Type                 FILL
             *          Super                FILL
             *          RowType              FILL
             *          Source
             *          ObjectPrivileges
             *          AttributePrivileges
             *          Recompile
             *          RowMovement
             *          RowMovementDefault
             *          CheckOption          FILL
             *          ReadOnly
             *          OidColumn            FILL
             *          OidUnchecked         FILL
             *          ColumnOptions        FILL
             *          Columns              FILL
             *          Expressions
             */
            // //VIEW/CREATE_AS/EXPR
            node.Body = ParseInfo.SelectSingleItem("//VIEW/CREATE_AS/EXPR").SqlText.WithDefault(string.Empty);
            // Qualifier (the schema the body's unqualified names are read in): the script's current schema, else the view's own
            node.Qualifier = Context.CurrentSchema ?? node.FullID.SchemaName;

            // Type
            // ALTER VIEW table1 ADD SCOPE scope;
            // ALTER VIEW table1 ADD SCOPE NULL;
            PiItem modeDB2SqlPi = this.ParseInfo.SelectSingleItem("//VIEW/MODE_DB2SQL");
            // Presence here, meaning a non-empty Name, selects the branch used for every
            // COLUMN_SPEC below.
            PiItem superPi = this.ParseInfo.SelectSingleItem("//VIEW/BASE_VIEW");
            // Zero-based position of each COLUMN_SPEC, passed to CreateColumn. It advances for
            // every spec, including those that become options or are skipped as duplicates.
            var i = 0;

            // Columns
            foreach (var columnSpecPi in this.ParseInfo.SelectItems("//VIEW/COLUMN_SPEC"))
            {
                string columnName = columnSpecPi.SelectSingleItem("QNAME/@value").Value;
                // Without MODE_DB2SQL the specs are plain column names, and a name already in
                // Columns is skipped. So (A, A, B) creates A at position 0 and B at position 2.
                if (string.IsNullOrEmpty(modeDB2SqlPi.Name))
                {
                    //Get columns from select
                    if (!node.Columns.Any(c => c.Name == columnName))
                    {
                        node.CreateColumn(columnName, i);
                    }
                }
                else if (string.IsNullOrEmpty(superPi.Name))
                {
                    //Get columns from typed columns definition
                    if (node.OidColumn == null)
                    {
                        // The first spec of a typed view without a base view becomes the OID
                        // column. OidUnchecked is true when that spec has
                        // USER_GENERATED/UNCHECKED. Later specs take the else branch and become
                        // column options.
                        node.OidColumn = (CNS2Column_UDB)node.CreateColumn(columnName, i);

                        // Process statement "OID NO [default] UNCHECKED"
                        PiItem uncheckedPi = columnSpecPi.SelectSingleItem("USER_GENERATED/UNCHECKED");
                        node.OidUnchecked = !string.IsNullOrEmpty(uncheckedPi.Name);
                    }
                    else
                    {
                        // Process readonly ref type
                        PiItem readOnlyPi = columnSpecPi.SelectSingleItem("WITH_READ_ONLY");
                        var readOnly = !string.IsNullOrEmpty(readOnlyPi.Name);
                        PiItem scopePi = columnSpecPi.SelectSingleItem("SCOPE/QNAME");
                        // The scope name is split at dots. SCOPE S.V gives schema S and name V,
                        // while a single part leaves SchemaName null.
                        var scope = new NameParser(scopePi.SqlText);
                        node.ColumnOptions.Add(new CNS2View_UDB.TypedViewColumnOptions(columnName, readOnly, scope.SchemaName, scope.Name));
                    }
                }
                else
                {
                    //Get sub-view column options
                    PiItem readOnlyPi = columnSpecPi.SelectSingleItem("WITH_READ_ONLY");
                    var readOnly = !string.IsNullOrEmpty(readOnlyPi.Name);
                    PiItem scopePi = columnSpecPi.SelectSingleItem("SCOPE/QNAME");
                    var scope = new NameParser(scopePi.SqlText);
                    node.ColumnOptions.Add(new CNS2View_UDB.TypedViewColumnOptions(columnName, readOnly, scope.SchemaName, scope.Name));
                }
                ++i;
            }

            // ROWMOVEMENT
            foreach (var rowMovementPi in ParseInfo.SelectItems("//VIEW/ROW_MOVEMENT"))
            {
                // Each ROW_MOVEMENT clause overwrites the flag, so the last one wins. Any text
                // other than WITH ROW MOVEMENT, compared in upper case, sets false.
                var stm = rowMovementPi.SqlText;
                if (stm.ToUpper().Equals("WITH ROW MOVEMENT"))
                {
                    node.RowMovement = true;
                }
                else
                {
                    // default is WITHOUT ROW MOVEMENT
                    node.RowMovement = false;
                }
            }

            // CHECKOPTION
            foreach (var withChkPi in ParseInfo.SelectItems("//VIEW/WITH_CHECK_OPTION"))
            {
                PiItem cascadePi = withChkPi.SelectSingleItem("CASCADED");
                PiItem localPi = withChkPi.SelectSingleItem("LOCAL");

                // CheckOption is reset to None for each WITH CHECK OPTION clause, and LOCAL
                // overrides CASCADED if both appear. A plain WITH CHECK OPTION with neither
                // keyword stays None.
                node.CheckOption = CNS2View.CheckOptionInd.None;
                if (cascadePi.Name == "CASCADED")
                {
                    node.CheckOption = CNS2View.CheckOptionInd.CASCADED;
                }
                if (localPi.Name == "LOCAL")
                {
                    node.CheckOption = CNS2View.CheckOptionInd.LOCAL;
                }
            }

            // ROW TYPE
            PiItem rowTypePi = ParseInfo.SelectSingleItem("//VIEW/TYPE");
            if (rowTypePi.ElementExists())
            {
                string rowTypeStr = rowTypePi.SelectSingleItem("QNAME/@value").Value;
                NameParser rowType = new NameParser(rowTypeStr);
                // A named row type marks the view Typed. OF S.T gives RowType (S, T) and OF T
                // gives (null, T). A name with three or more dotted parts leaves Name null, so
                // nothing is set.
                if (!string.IsNullOrEmpty(rowType.Name))
                {
                    node.Type = CNS2View_UDB.TypeInd.Typed;
                    node.RowType = new CNS2FullName(rowType.SchemaName, rowType.Name);
                }
            }

            // SUPER
            PiItem baseViewPi = ParseInfo.SelectSingleItem("//VIEW/BASE_VIEW");
            if (baseViewPi.ElementExists())
            {
                // BASE_VIEW also marks the view Typed and records the super view name by the same
                // parsing.
                string superStr = baseViewPi.SelectSingleItem("QNAME/@value").Value;
                NameParser super = new NameParser(superStr);
                if (!string.IsNullOrEmpty(super.Name))
                {
                    node.Type = CNS2View_UDB.TypeInd.Typed;
                    node.Super = new CNS2FullName(super.SchemaName, super.Name);
                }
            }

        }

        protected class NameParser
        {
            public string SchemaName { get; set; }
            public string Name { get; set; }

            /// <summary>
            /// Splits on '.': one part fills Name, two parts fill SchemaName and Name, and any
            /// other count leaves both null.
            /// </summary>
            public NameParser(string pWholeName)
            {
                string[] nameParts = pWholeName.Split('.');
                if (nameParts.Length == 1)
                {
                    this.Name = nameParts[0];
                }
                else if (nameParts.Length == 2)
                {
                    this.SchemaName = nameParts[0];
                    this.Name = nameParts[1];
                }
            }

        }
    }
}
