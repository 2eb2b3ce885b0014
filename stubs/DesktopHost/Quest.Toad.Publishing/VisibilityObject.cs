// Stand-in for the desktop host's publishing: a user or group an object is shared with.
namespace Quest.Toad.Publishing
{
    public class VisibilityObject
    {
        public string Name { get; set; }
        public bool IsGroup { get; set; }
        public override string ToString() { return Name; }
    }
}
