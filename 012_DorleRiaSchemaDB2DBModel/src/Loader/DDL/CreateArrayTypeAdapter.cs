/*
 * Fills a DB2 array type node from its TYPE_SPEC. It reads the element base type with its size,
 * scale and bit-data subtype, an optional fixed length, and an optional index type. Nothing is set
 * unless the outer TYPE has the category array or associative_array.
 */
using System;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
	public class CreateArrayTypeAdapter : BaseStatementAdapter<CNS2ArrayType_UDB>
	{
        protected override void ProcessStatementImpl()
        {
            FillNode(Node);
        }

        private void FillNode(CNS2ArrayType_UDB node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // Both tests are boolean XPath expressions on the cat attribute, read through ToBool.
            if(ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/@cat='array'").Value.ToBool()||ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/@cat='associative_array'").Value.ToBool())
            {
                string basedatatype = ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TYPE/QNAME/IDENTIFIER/@dbvalue").Value.ToString();
                node.BaseType.TypeInd = ColumnDatatypeReaderExtensions.ToDataType(basedatatype);

                if (ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TYPE/SIZE").ElementExists())
                {
                    // A size prefix scales the size value: K by 1024, M by 1048576, G by
                    // 1073741824, so 2K gives 2048. The product is computed as a long and clamped,
                    // so 4G (4294967296) is stored as int.MaxValue.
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

                // The length comes from the SIZE directly under the outer TYPE, which is a
                // different element from the element type's SIZE read above.
                if (ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE[TOKEN[@value='ARRAY' and following-sibling::TOKEN[@value='[']]]").ElementExists())
                {
                    node.ARRAY_LENGTH = ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/SIZE/@value").Value.ToInt();
                }
                
                if (ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/INDEX").ElementExists())
                {
                    // The index type's TypeInd and BaseTypeInd are both converted from the same
                    // identifier.
                    node.ArrayIndexType.TypeInd = ColumnDatatypeReaderExtensions.ToDataType(ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/INDEX/TYPE/QNAME/IDENTIFIER/@dbvalue").Value.ToString());
                    node.ArrayIndexType.BaseTypeInd = ColumnDatatypeReaderExtensions.ToDataType(ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/INDEX/TYPE/QNAME/IDENTIFIER/@dbvalue").Value.ToString());
                    node.ArrayIndexType.Precision = ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/INDEX/TYPE/SIZE/@value").Value.ToInt();
                    node.ArrayIndexType.Scale = ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/INDEX/TYPE/SCALE/@value").Value.ToInt();

                }
            }
        }

        public override SQLObject ReadSQLObjectType()
		{
			return SQLObject.DB2_ARRAY_TYPE;
		}
	}
}
