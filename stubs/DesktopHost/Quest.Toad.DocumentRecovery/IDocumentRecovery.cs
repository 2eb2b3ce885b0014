// Stand-in for the desktop host's document auto-recovery: a document that saves and reloads recovery copies.
namespace Quest.Toad.DocumentRecovery
{
    public interface IDocumentRecovery
    {
        bool Recyclable { get; }
        string PreferredExtension { get; }
        string SuggestedFileName { get; }
        string AutoRecoveryFileName { get; set; }
        void SaveAutoRecoveryFile(string file);
        void LoadAutoRecoveryFile(string file);
    }
}
