namespace Quest.DataCompare.PL.Progress
{
    /// <summary>A progress that only records where the command is and can be asked to stop.</summary>
    public class CommandProgress : ICommandProgress
    {
        public int CurrentIndex { get; set; }
        public int CurrentStep { get; set; }
        public string Caption { get; private set; }
        public bool IsCancellationRequested { get; set; }
        public void SetCaption(string caption) { Caption = caption; }
    }
}
