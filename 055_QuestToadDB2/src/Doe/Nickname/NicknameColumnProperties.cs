/*
 * Holds one nickname column for a property grid. The globalized attributes give each shown
 * property its caption and a position from 1 to 12. Browsable(false) hides the connection, schema,
 * mode flags, LOB unit and option collection from the grid while keeping them available to code.
 * The constructor fixes that context, and the editable values start at their type defaults.
 */
using System.ComponentModel;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.Nickname
{
    /// <summary>
    /// A nickname column in the nickname editor: its local name and type, the remote column's
    /// name and type it maps, and its column options.
    /// </summary>
    public sealed class NicknameColumnProperties : GlobalizedObject
    {
        public NicknameColumnProperties(IConnection connection, string schemaName, bool isAlter, bool isNew)
        {
            Connection = connection;
            SchemaName = schemaName;
            IsAlter = isAlter;
            IsNew = isNew;
            // The options collection starts empty and its reference never changes; callers fill
            // its contents.
            Options = new NicknameOptionsPropertiesCollection();
        }

        [Browsable(false)]
        public IConnection Connection { get; private set; }

        [Browsable(false)]
        public string SchemaName { get; private set; }

        /// <summary>
        /// IsAlter and IsNew are fixed at construction.
        /// </summary>
        [Browsable(false)]
        public bool IsAlter { get; private set; }

        [Browsable(false)]
        public bool IsNew { get; private set; }

        /// <summary>
        /// PropertyOrder puts the local name, remote name and data type first, then the lengths,
        /// scales and remote details, and the comment last.
        /// </summary>
        [GlobalizedName("Name"), PropertyOrder(1)]
        public string Name { get; set; }

        /// <summary>The remote column's name (REMOTE_COLUMN_NAME), or the name when loaded.</summary>
        [GlobalizedName("Remote name"), PropertyOrder(2)]
        public string OriginalName { get; set; }

        [GlobalizedName("Data type"), PropertyOrder(3)]
        public string DataType { get; set; }

        /// <summary>
        /// Length and Scale start at 0, as do RemoteLength and RemoteScale.
        /// </summary>
        [GlobalizedName("Length"), PropertyOrder(4)]
        public int Length { get; set; }

        [GlobalizedName("Scale"), PropertyOrder(5)]
        public int Scale { get; set; }

        [GlobalizedName("Not null"), PropertyOrder(6)]
        public bool IsNotNulls { get; set; }

        [GlobalizedName("For bit data"), PropertyOrder(7)]
        public bool IsForBitData { get; set; }

        [Browsable(false)]
        public SelectTypeControl.LOBUnits LobUnit { get; set; }

        [GlobalizedName("Remote type"), PropertyOrder(8)]
        public string RemoteDataType { get; set; }

        [GlobalizedName("Remote type schema"), PropertyOrder(9)]
        public string RemoteTypeSchema { get; set; }

        [GlobalizedName("Remote length"), PropertyOrder(10)]
        public int RemoteLength { get; set; }

        [GlobalizedName("Remote scale"), PropertyOrder(11)]
        public int RemoteScale { get; set; }

        [GlobalizedName("Comment"), PropertyOrder(12)]
        public string Comment { get; set; }

        [Browsable(false)]
        public NicknameOptionsPropertiesCollection Options { get; private set; }
    }
}
