// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
namespace Quest.QP5
{
    /// <summary>The DDL chunk kinds as one group (ChunkTypes.Ddl.TableDef ...): table and column definitions and alterations.</summary>
    public sealed class DdlChunkTypes
    {
        internal static readonly DdlChunkTypes Instance = new DdlChunkTypes();
        public ChunkTypes TableDef { get { return ChunkTypes.CreateTable; } }
        public ChunkTypes TableAlterDef { get { return ChunkTypes.AlterTable; } }
        public ChunkTypes ColumnDef { get { return ChunkTypes.CreateTable; } }
        public ChunkTypes ColumnAlterDef { get { return ChunkTypes.AlterTable; } }
    }
}
