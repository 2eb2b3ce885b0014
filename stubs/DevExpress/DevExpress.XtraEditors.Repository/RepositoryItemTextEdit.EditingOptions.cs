// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemTextEdit
    {
        public bool AllowFocused { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public bool HideSelection { get; set; } = true;
        public bool ValidateOnEnterKey { get; set; }
    }
}
