// Stand-in for the desktop host's publishing: one container (output table) of a dimensional view offered for publishing.
namespace Quest.Toad.Publishing
{
    public class DimContainer
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public int Position { get; set; }
        public bool Include { get; set; }
        public PublishingAction PublishAction { get; set; }
    }
}
