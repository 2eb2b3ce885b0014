using Quest.Toad.Db;

namespace Quest.WorkflowUI.Common
{
    /// <summary>
    /// What the workbook view shows for a connection of a workflow: its name, icon, whether it is
    /// unavailable, and its description (mediator). Two infos are equal when they show the same thing.
    /// </summary>
    public class ConnectionInfo
    {
        public string Name { get; set; }

        public int ImageIndex { get; set; }

        public bool Disabled { get; set; }

        public IConnectMediator Mediator { get; set; }

        public override bool Equals(object obj)
        {
            ConnectionInfo other = obj as ConnectionInfo;
            if (other == null)
                return false;
            return Name == other.Name && ImageIndex == other.ImageIndex && Disabled == other.Disabled
                && (Mediator == null ? other.Mediator == null : other.Mediator != null && Mediator.Xml == other.Mediator.Xml);
        }

        public override int GetHashCode()
        {
            return (Name ?? string.Empty).GetHashCode() ^ ImageIndex ^ (Disabled ? 1 : 0);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
