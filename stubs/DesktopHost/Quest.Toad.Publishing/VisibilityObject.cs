// Stand-in for the desktop host's publishing: a user or group an object is shared with.
namespace Quest.Toad.Publishing
{
    public class VisibilityObject
    {
        public VisibilityObject() { }

        /// <summary>A user or group an object is shared with, and its rights.</summary>
        public VisibilityObject(string name, string fullName, string email, bool canManage, string kind, bool canPublish)
        {
            Name = name;
            FullName = fullName;
            Email = email;
            CanManage = canManage;
            Kind = kind;
            CanPublish = canPublish;
            IsGroup = kind != null && kind.EndsWith("Group");
        }

        public string FullName { get; set; }
        public string Email { get; set; }
        public bool CanManage { get; set; }
        public bool CanPublish { get; set; }
        /// <summary>What the entry is ("Active Directory Group", "Intelligence Central Group", a user kind).</summary>
        public string Kind { get; set; }
        public string Name { get; set; }
        public bool IsGroup { get; set; }
        public override string ToString() { return Name; }
    }
}
