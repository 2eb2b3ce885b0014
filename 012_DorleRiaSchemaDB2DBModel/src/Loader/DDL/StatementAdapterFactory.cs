/*
 * Picks the adapter that will process a parsed DDL chunk, by chunk type and, for type definitions,
 * by the category attribute of the type spec. Each call returns a new adapter instance. Chunk
 * types not listed give null, so callers must handle a null result.
 */
using Quest.QP5;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
    public class StatementAdapterFactory
    {
        public static IStatementAdapter CreateAdapter(Quest.QP5.Chunk chunk)
        {
            // Stays null for a CreateStructType chunk whose category matches none of the checks
            // below, so such chunks also return null.
            IStatementAdapter adapter = null;
            switch (chunk.ChunkType)
            {
                case Quest.QP5.ChunkTypes.CreateTable:
                    adapter = new CreateTableAdapter();
                    break;
                case Quest.QP5.ChunkTypes.AlterTable:
                    adapter = new AlterTableAdapter();
                    break;
                case Quest.QP5.ChunkTypes.CreateTablespace:
                    adapter = new CreateTablespaceAdapter();
                    break;
                case Quest.QP5.ChunkTypes.CreateIndex:
                    adapter = new CreateIndexAdapter();
                    break;
                case Quest.QP5.ChunkTypes.CreateView:
                    adapter = new CreateViewAdapter();
                    break;
                // All type definitions share this one chunk type, so the category has to be read
                // from the parsed spec before an adapter can be chosen.
                case Quest.QP5.ChunkTypes.CreateStructType:
                    //structured
                    //row
                    //cursor variable
                    //associative array
                    //array
                    //subtype
                    string category = chunk.SelectSingleItem("//TYPE_SPEC/TYPE/@cat").Value.ToString();
                    // These are separate ifs on exact lowercase strings, and at most one can
                    // match. For example, "associative_array" and "array" both get
                    // CreateArrayTypeAdapter, while "subtype" gets CreateDistinctTypeAdapter.
                    if (category == "object")
                        adapter = new CreateStructuredTypeAdapter();
                    if (category == "row")
                        adapter = new CreateRowTypeAdapter();
                    if (category == "cursor_variable")
                        adapter = new CreateCursorTypeAdapter();
                    if (category == "associative_array")
                        adapter = new CreateArrayTypeAdapter();
                    if (category == "array")
                        adapter = new CreateArrayTypeAdapter();
                    if (category == "subtype")
                        adapter = new CreateDistinctTypeAdapter();

                    break;
                case Quest.QP5.ChunkTypes.CreateComment:
                    adapter = new CommentOnAdapter();
                    break;
                case Quest.QP5.ChunkTypes.Set:
                    adapter = new SetAdapter();
                    break;
                case Quest.QP5.ChunkTypes.DashComment:
                    adapter = new DashCommentAdapter();
                    break;
                case Quest.QP5.ChunkTypes.CreateTrigger:
                    adapter = new CreateTriggerAdapter();
                    break;
                case Quest.QP5.ChunkTypes.CreateSchema:
                    adapter = new CreateSchemaAdapter();
                    break;
                case Quest.QP5.ChunkTypes.CreateAlias:
                    adapter = new CreateAliasAdapter();
                    break;
                case Quest.QP5.ChunkTypes.CreateProcedure:
                    adapter = new CreateProcedureAdapter();
                    break;
                case Quest.QP5.ChunkTypes.CreateFunction:
                    adapter = new CreateFunctionAdapter();
                    break;
                // Any other chunk type has no adapter and returns null at once, skipping the
                // shared return below.
                default:
                    return null;
            }


            return adapter;
        }
    }
}
