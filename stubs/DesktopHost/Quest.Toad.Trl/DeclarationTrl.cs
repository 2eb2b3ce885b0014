// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.Trl
{
    /// <summary>A parameter (or variable) of a routine: its data type, description and direction.</summary>
    public partial class DeclarationTrl : BaseTrl, ITrlImages
    {
        private string _description;

        public DeclarationTrl(string location, IConnection conn, string datatype, string description, ParameterDirection direction)
            : base(location, conn)
        {
            Datatype = datatype;
            _description = description;
            Direction = direction;
            ImageIndex = -1;
        }

        public string Datatype { get; set; }
        public ParameterDirection Direction { get; set; }
        public override string Description { get { return _description ?? Name; } set { _description = value; } }

        public int ImageIndex { get; set; }
        public int SelectedImageIndex { get { return ImageIndex; } }
        public int StateImageIndex { get { return -1; } }
    }
}
