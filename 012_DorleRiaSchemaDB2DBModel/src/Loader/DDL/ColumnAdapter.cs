/*
 * Fills a DB2 column node from its parsed DDL item, then adds a constraint node for each
 * constraint item that is not a not-null constraint. Each property is read from the parse tree.
 * Where the clause is absent, the value already on the node is kept, so a statement only overrides
 * what it mentions. The datatype is read first because default-value normalisation and the
 * identity sequence both depend on it. An identity clause builds or updates the column's sequence,
 * with range and cache defaults derived from the sequence's direction and the column's type.
 */
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.QP5;
using System;
using System.Linq;
using Datatype = DorleRia.Schema.Common.PlInterfaces.DataTypeInd;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
    public class ColumnAdapter : BaseStatementAdapter<CNS2Column_UDB>
    {
        /// <summary>
        /// The reader has no fields, so one instance can serve every read.
        /// </summary>
        private ColumnDatatypeReader _datatypeReader = new ColumnDatatypeReader();

        /// <summary>
        /// The parent id is stored on the base adapter and is the parent of the column node this
        /// adapter produces.
        /// </summary>
        public ColumnAdapter(NodeId parentNodeId)
        {
            this.ParentNodeId = parentNodeId;
        }

        public void SetDefaults(CNS2Column_UDB node)
        {
        }

        protected override void OnAfterNodeCreated(CNS2Column_UDB node)
        {
            this.SetDefaults(node);
        }

        /// <summary>
        /// Throws ArgumentNullException for a null node; any other missing clause leaves the
        /// matching property as it was.
        /// </summary>
        protected void FillNode(CNS2Column_UDB node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // With no TYPE item the reader returns null, so the existing datatype survives.
            node.Datatype = this._datatypeReader.Read(ParseInfo.SelectSingleItem("TYPE")) ?? node.Datatype;

            //DB2 specific properties:
            node.Hidden = ParseInfo.SelectSingleItem("IMPLICITLY_HIDDEN").ElementExists() ||
                          (!ParseInfo.SelectSingleItem("NOT_HIDDEN").ElementExists() && node.Hidden);
            // SecLabel falls back to the existing label when the clause is absent.
            node.SecLabel = ParseInfo.SelectSingleItem("SECURITY_LABEL/QNAME/@value").Value.WithDefault(node.SecLabel);

            // True if a SYSTEM_DEFAULT clause or the token run COMPRESS SYSTEM DEFAULT is present.
            // Otherwise an OFF clause forces false, and with neither the old value is kept. For
            // example, OFF alone gives false, and OFF together with SYSTEM_DEFAULT gives true.
            node.Compressed = ParseInfo.SelectSingleItem("COMPRESSION/SYSTEM_DEFAULT").ElementExists() ||
                              (!ParseInfo.SelectSingleItem("COMPRESSION/OFF").ElementExists() &&
                               (ParseInfo
                                    .SelectSingleItem(
                                        "TOKEN[@value='COMPRESS']/following-sibling::TOKEN[@value='SYSTEM']/following-sibling::TOKEN[@value='DEFAULT']")
                                    .ElementExists() || node.Compressed));

            // InlineLength, Logged and Compact each fall back to the node's current value when
            // their clause is missing.
            node.InlineLength = ParseInfo.SelectSingleItem("INLINE_LENGTH/SIZE/@value").Value.ToInt(node.InlineLength);
            node.Logged = ParseInfo.SelectSingleItem("LOGGED/@value").Value.ToBool(node.Logged);
            node.Compact = ParseInfo.SelectSingleItem("COMPACT/@value").Value.ToBool(node.Compact);

            // A bare DEFAULT with no child expression sets an empty default. Without any DEFAULT
            // clause the existing default is left untouched and is not normalised.
            if (ParseInfo.SelectSingleItem("DEFAULT").ElementExists())
            {
                node.DataDefault = ParseInfo.SelectSingleItem("DEFAULT/*").ElementExists()
                    ? ParseInfo.SelectSingleItem("DEFAULT/*").SqlText.WithDefault(node.DataDefault)
                    : String.Empty;

                //DB2 specific: Converts zeros, to empty string, this way we don't create unnecessary diff operations.
                node.DataDefault = this.ZeroDataDefaultToEmpty(node, node.DataDefault);
            }

            // Unlike most properties, Identity is reset to false when the statement has no
            // IDENTITY clause.
            node.Identity = ParseInfo.SelectSingleItem("IDENTITY").ElementExists();
            if (node.Identity)
            {
                // ALWAYS gives true and BY_DEFAULT gives false; with neither, the existing flag is
                // kept.
                node.GeneratedAlways = ParseInfo.SelectSingleItem("IDENTITY/ALWAYS").ElementExists() ||
                                       (!ParseInfo.SelectSingleItem("IDENTITY/BY_DEFAULT").ElementExists() && node.GeneratedAlways);

                // The sequence is created or updated only when the identity clause has a SEQUENCE
                // part.
                this.ReadIdentitySequence(ParseInfo.SelectSingleItem("IDENTITY/SEQUENCE"), ref node);
            }

            // A GENERATED clause applies the same ALWAYS/BY_DEFAULT rule, so it overrides any
            // value set by the identity branch above.
            if (ParseInfo.SelectSingleItem("GENERATED").ElementExists())
            {
                node.GeneratedAlways = ParseInfo.SelectSingleItem("GENERATED/ALWAYS").ElementExists() ||
                                       (!ParseInfo.SelectSingleItem("GENERATED/BY_DEFAULT").ElementExists() && node.GeneratedAlways);

                // The clauses are tested in this order and the first present one wins. If none is
                // present, the existing generate type is kept.
                node.GenerateType =
                    (CNS2Column.GenerateTypeInd)(ParseInfo.SelectSingleItem("GENERATED/FOR_EACH_ROW_ON_UPDATE_AS_ROW_CHANGE_TIMESTAMP").ElementExists()
                        ? (int)CNS2Column.GenerateTypeInd.AsRowChangeTimestamp
                        : ParseInfo.SelectSingleItem("GENERATED/AS_ROW_BEGIN").ElementExists()
                            ? (int)CNS2Column.GenerateTypeInd.AsRowBegin
                            : ParseInfo.SelectSingleItem("GENERATED/AS_ROW_END").ElementExists()
                                ? (int)CNS2Column.GenerateTypeInd.AsRowEnd
                                : ParseInfo.SelectSingleItem("GENERATED/AS_TRANSACTION_START_ID").ElementExists()
                                    ? (int)CNS2Column.GenerateTypeInd.AsTransactionId
                                    : (int)node.GenerateType);

                // When there is no expression text, the null result lets the existing generation
                // expression stand.
                node.GenerationExpression = ParseInfo.SelectSingleItem("GENERATED/EXPR").SqlText.WithDefault(null) ?? node.GenerationExpression;
            }

            //For colum, not null can only appear as a constraint.
            node.NotNullable = ParseInfo.SelectSingleItem("CONSTRAINT[@type='not_null']").ElementExists() || node.NotNullable;
        }

        /// <summary>
        /// Maps the value that matches the type's implicit default to an empty string by exact,
        /// case-sensitive text match. For example, Int with "0" gives "", but Decimal with "0"
        /// stays "0" because only "0.0" matches there. A null node or a null datatype returns null,
        /// which then becomes the column default.
        /// </summary>
        private string ZeroDataDefaultToEmpty(CNS2Column_UDB node, string dataDefault)
        {
            //DB2 specific: Converts zeros, to empty string, this way we don't create unnecessary diff operations.
            if (node == null || node.Datatype == null)
            {
                return null;
            }

            switch (node.Datatype.TypeInd)
            {
                case Datatype.Int:
                case Datatype.SmallInt:
                case Datatype.BigInt:
                    return dataDefault != "0" ? dataDefault : string.Empty;

                case Datatype.Real:
                case Datatype.Float:
                case Datatype.Decimal:
                case Datatype.Decfloat:
                    return dataDefault != "0.0" ? dataDefault : string.Empty;

                case Datatype.Date:
                    return dataDefault != "CURRENT DATE" ? dataDefault : string.Empty;

                case Datatype.Time:
                    return dataDefault != "CURRENT TIME" ? dataDefault : string.Empty;

                case Datatype.TimeStamp:
                    return dataDefault != "CURRENT TIMESTAMP" ? dataDefault : string.Empty;

                case Datatype.Char:
                    return dataDefault != "' '" ? dataDefault : string.Empty;

                case Datatype.VarChar:
                case Datatype.BinVarChar:
                    return dataDefault != "''" ? dataDefault : string.Empty;

                default:
                    return dataDefault;
            }
        }

        /// <summary>
        /// Uses the same precedence as the Hidden assignment in FillNode: IMPLICITLY_HIDDEN wins
        /// over NOT_HIDDEN, and otherwise defaultValue is returned.
        /// </summary>
        private bool ReadImlicitlyHidden(PiItem piColumn, bool defaultValue = false)
        {
            if (piColumn.SelectSingleItem("IMPLICITLY_HIDDEN").ElementExists())
            {
                return true;
            }
            else if (piColumn.SelectSingleItem("NOT_HIDDEN").ElementExists())
            {
                return false;
            }

            return defaultValue;
        }

        /// <summary>
        /// Does nothing without a SEQUENCE item. A column with no sequence gets one starting at 1
        /// with increment 1, and sequenceEmpty is set so the range and cache use the defaults
        /// computed here rather than the sequence's unset values.
        /// </summary>
        private void ReadIdentitySequence(PiItem sequencePi, ref CNS2Column_UDB column)
        {
            if (!sequencePi.ElementExists())
            {
                return;
            }

            bool sequenceEmpty = false;

            if (column.IdSequence == null)
            {
                column.IdSequence = new CNS2Sequence_UDB()
                                                {
                                                    Increment = "1",
                                                    Start = "1",
                                                    Cycled = false,
                                                    Ordered = false
                                                };
                sequenceEmpty = true;
            }

            CNS2Sequence sequence = column.IdSequence;
            // The sequence shares the column's datatype, so the type bounds below come from the
            // column.
            sequence.Datatype = column.Datatype;
            sequence.Increment = sequencePi.SelectSingleItem("INCREMENT").ReadExprQnameLiteral(sequence.Increment);
            // Direction comes from the sign of the increment text, so "-5" makes the sequence
            // descending.
            bool isSequenceIncrementing = !sequence.Increment.StartsWith("-");

            sequence.Start =  sequencePi.SelectSingleItem("START/LITERAL/@value").Value.WithDefault(sequence.Start);

            // An ascending sequence runs from its start (or "1") up to the type maximum. A
            // descending one runs from the type minimum up to its start (or "-1"). For example,
            // increment "-1" with start "100" gives min = type minimum and max = "100".
            string minRange = isSequenceIncrementing ? sequence.Start ?? "1" : CNS2SequenceExtensions.MinValue(column.Datatype);
            string maxRange = !isSequenceIncrementing ? sequence.Start ?? "-1" : CNS2SequenceExtensions.MaxValue(column.Datatype);

            // An explicit "no minimum" picks the computed bound and a literal is used as given.
            // Otherwise a new sequence takes the computed bound and an existing one keeps its
            // MinValue; MaxValue follows the same rule.
            sequence.MinValue = sequencePi.SelectSingleItem("MINVALUE[@value='false']").ElementExists()
                                ? minRange
                                : sequencePi.SelectSingleItem("MINVALUE/LITERAL/@value").Value
                                            .WithDefault(sequenceEmpty ? minRange : sequence.MinValue);

            sequence.MaxValue = sequencePi.SelectSingleItem("MAXVALUE[@value='false']").ElementExists()
                ? maxRange
                : sequencePi.SelectSingleItem("MAXVALUE/LITERAL/@value").Value.WithDefault(sequenceEmpty ? maxRange : sequence.MaxValue);

            // Start is still null only if it was null before and the statement has no START
            // literal. It then begins at the range end that matches the direction.
            sequence.Start = sequence.Start ?? (isSequenceIncrementing ? sequence.MinValue : sequence.MaxValue);
            sequence.Cycled = sequencePi.SelectSingleItem("CYCLE/@value").Value.ToBool(sequence.Cycled);

            PiItem cachePi = sequencePi.SelectSingleItem("CACHE");

            // Without a CACHE clause the cache is left unchanged. A CACHE clause whose value is
            // false sets 0. Otherwise the literal is used, defaulting to 20 for a new sequence or
            // to the current cache.
            if (cachePi.ElementExists())
            {
                bool cached = sequencePi.SelectSingleItem("CACHE/@value").Value.ToBool(true);
                if (cached)
                {
                    sequence.Cache = sequencePi.SelectSingleItem("CACHE/LITERAL/@value").Value.ToInt(sequenceEmpty ? 20 : sequence.Cache);
                }
                else
                {
                    //Optional cache is not turned ON.
                    sequence.Cache = 0;
                }
            }
            
            // Order keeps its current value when the clause is missing.
            sequence.Ordered = sequencePi.SelectSingleItem("ORDER/@value").Value.ToBool(sequence.Ordered);
        }

        //Note, constraints do not exist in ADD COLUMN statement, instead they are listed
        //after the add column statement, this is different from IBMDB2 catalog.
        //As such, they are not accessible from AddColumn statement as children.
        protected void AddConstraints()
        {
            // Not-null constraints are skipped here because FillNode already folds them into
            // NotNullable.
            foreach (PiItem item in ParseInfo.SelectItems("./CONSTRAINT[not(@type='not_null')]"))
            {
                this.AddConstraint(item);
            }
        }

        protected void AddConstraint(PiItem constraintPi)
        {
            if (!constraintPi.ElementExists())
            {
                return;
            }

            // The child adapter shares this context and uses the column's id as its parent. Its
            // node is registered in the context only after it has been processed.
            ConstraintAdapter constraintAdapter = new ConstraintAdapter(this.NodeId)
            {
                Context = this.Context,
                ParseInfo = constraintPi
            };
            constraintAdapter.ProcessStatement();
            this.Context.AddDatabaseObject(constraintAdapter.Node);
        }

        /// <summary>
        /// The column is filled before its constraints are added.
        /// </summary>
        protected override void ProcessStatementImpl()
        {
            this.FillNode(this.Node);
            this.AddConstraints();
        }
    }
}
