namespace Quest.DataCompare.PL.Progress
{
    /// <summary>Progress of a long command (loading a schema): where it is, what it does, and whether to stop.</summary>
    public interface ICommandProgress
    {
        int CurrentIndex { get; set; }
        int CurrentStep { get; set; }
        bool IsCancellationRequested { get; }
        void SetCaption(string caption);
    }
}
