using Quest.Toad.GlobalizedProperties;

namespace DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions
{
    internal enum ExportFileType
    {
        DelType,
        IxfType
    }
    /// <summary>
    /// A struct, so each copy carries its own flags. All flags start false.
    /// </summary>
    public struct TableColumnsOptions
    {
        /// <summary>
        /// LOB Display Column
        /// </summary>
        public bool IsLobColumn;

        /// <summary>
        /// XML Display Column
        /// </summary>
        public bool IsXmlColumn;

        /// <summary>
        /// Indentity Column
        /// </summary>
        public bool IsIdentityColumn;

        /// <summary>
        /// Always generated column
        /// </summary>
        public bool IsAlwGeneratedColumn;

        /// <summary>
        /// Is column implicity hidden like XMLObjectColumn
        /// </summary>
        public bool IsHiddenColumn;

        /// <summary>
        /// Generated column
        /// </summary>
        public bool IsGeneratedColumn;
    }
}
