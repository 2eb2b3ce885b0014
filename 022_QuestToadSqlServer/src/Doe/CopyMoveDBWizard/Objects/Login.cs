namespace Quest.Toad.SqlServer.Doe.CopyMoveDBWizard.Objects
{
    /// <summary>A login that has a user in the copied database (moved with it as a CREATE LOGIN script).</summary>
    internal sealed class Login
    {
        public Login(string name, bool isNTUser, bool isNTGroup, byte[] sid)
        {
            Name = name;
            IsNTUser = isNTUser;
            IsNTGroup = isNTGroup;
            Sid = sid;
        }

        public string Name { get; private set; }
        public bool IsNTUser { get; private set; }
        public bool IsNTGroup { get; private set; }
        public byte[] Sid { get; private set; }
    }
}
