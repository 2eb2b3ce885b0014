/*
 * Fills a DB2 distinct type node from a parsed distinct type definition: its base data type with
 * size, scale and bit-data subtype, and its type rules. Weak typing also brings nullability and a
 * constraint expression. Input without DISTINCT followed by TYPE is rejected with an exception
 * before anything is set.
 */
using System;
using DorleRia.Schema.Common.PlInterfaces;
using System.Linq;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
	public class CreateDistinctTypeAdapter : BaseStatementAdapter<CNS2DistinctType_UDB> 
	{
		public override SQLObject ReadSQLObjectType()
		{
			return SQLObject.DB2_UDT;
		}

        protected override void ProcessStatementImpl()
        {
            FillNode(Node);
        }

        private void FillNode(CNS2DistinctType_UDB node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            if (!ParseInfo.SelectSingleItem("//TYPE_SPEC[TOKEN[@value='DISTINCT' and following-sibling::TOKEN[@value='TYPE']]]").ElementExists())
            {
                throw new Exception("this is not Distinct Type");
            }

            // Base type details are read only when a named base type exists.
            if (ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TYPE/QNAME").ElementExists())
            {
                string type = ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TYPE/QNAME/IDENTIFIER/@dbvalue").Value.ToString();
                // The identifier is matched case-insensitively against DataTypeInd names; with no
                // match, FirstOrDefault yields the enum's default value. The lines below then map
                // specific abbreviated or long spellings, such as "INT" or "BINARY LARGE OBJECT",
                // to fixed members.
                node.BaseType.TypeInd = Enum.GetValues(typeof(DataTypeInd)).Cast<DataTypeInd>().ToList().FirstOrDefault(x => x.ToString().Equals(type, StringComparison.InvariantCultureIgnoreCase));
                if (type == "INT") { node.BaseType.TypeInd = DataTypeInd.DTYPUDINT; }
                if (type == "DEC") { node.BaseType.TypeInd = DataTypeInd.DTYPUDDEC; }
                if (type == "NUM") { node.BaseType.TypeInd = DataTypeInd.DTYPUDNUM; }
                if (type == "CHARACTER VARYING" || type == "CHAR VARYING") { node.BaseType.TypeInd = DataTypeInd.DTYPUDVAR; }
                if (type == "BINARY LARGE OBJECT") { node.BaseType.TypeInd = DataTypeInd.DTYPUDBLOB; }

                if (ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TYPE/SIZE").ElementExists())
                {
                    // This uses the same prefix scaling as array types: SIZE 10 with M gives
                    // 10485760, and a result past int.MaxValue is clamped.
                    long mul = 1;
                    string p = ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TYPE/SIZE/PREFIX/TOKEN/@value").Value.ToString();
                    if (p.ToUpper() == "M") { mul *= 1048576;/*1024*1024*/ }
                    if (p.ToUpper() == "K") { mul *= 1024; }
                    if (p.ToUpper() == "G") { mul *= 1073741824;/*1024*1024*1024*/ }
                    node.BaseType.Precision = (int)Math.Min(int.MaxValue, mul * ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TYPE/SIZE/@value").Value.ToInt());
                }

                if (ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TYPE/SCALE").ElementExists())
                {
                    node.BaseType.Scale = ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TYPE/SCALE/@value").Value.ToInt();
                }

                if (ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TYPE[TOKEN[@value='FOR' and following-sibling::TOKEN[@value='BIT'] and following-sibling::TOKEN[@value='DATA']]]").ElementExists())
                {
                    node.BaseType.Subtype = CNS2Datatype.SubtypeInd.BIT;
                }

            }

            if (ParseInfo.SelectSingleItem("//TYPE_SPEC/WITH_TYPE_RULES").ElementExists())
            {
                // If both STRONG and WEAK are present, WEAK is checked last and wins.
                if (ParseInfo.SelectSingleItem("//TYPE_SPEC/WITH_TYPE_RULES/STRONG").ElementExists())
                {
                    node.TypeRules = CNS2DistinctType_UDB.TypeRulesInd.StrongTyping;
                }
                if (ParseInfo.SelectSingleItem("//TYPE_SPEC/WITH_TYPE_RULES/WEAK").ElementExists())
                {
                    node.TypeRules = CNS2DistinctType_UDB.TypeRulesInd.WeakTyping;
                    // NOT NULL inside the type rule constraint sets Nulls to false; any other
                    // constraint, or none, sets it to true.
                    if (ParseInfo.SelectSingleItem("//TYPE_SPEC/WITH_TYPE_RULES/CONSTRAINT[TOKEN[@value='NOT' and following-sibling::TOKEN[@value='NULL']]]").ElementExists())
                    {
                        node.Nulls = false;
                    }
                    else 
                    {
                        node.Nulls = true;
                    }
                    // The constraint expression text is read with an empty string passed as its
                    // default.
                    node.ConstrainText = ParseInfo.SelectSingleItem("//TYPE_SPEC/WITH_TYPE_RULES/CONSTRAINT/EXPR").SqlText.WithDefault(string.Empty);
                }
            }
        }
	}
}
