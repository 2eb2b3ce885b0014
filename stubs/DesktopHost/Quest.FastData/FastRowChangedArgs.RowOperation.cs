// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.FastData
{
    public partial class FastRowChangedArgs
    {
        public enum RowOperation { Add, Change, Delete }

        public FastRowChangedArgs(RowOperation operation, FastRow oldRow, FastRow newRow) : this(newRow ?? oldRow)
        {
            Operation = operation; OldRow = oldRow; NewRow = newRow;
        }

        public RowOperation Operation { get; private set; }
        public FastRow OldRow { get; private set; }
        public FastRow NewRow { get; private set; }
    }
}
