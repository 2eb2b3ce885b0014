namespace Quest.Analytics.Model
{
    /// <summary>
    /// New DataSource Wizard Interface
    /// </summary>
    public interface IDataSourceWizard : IStepWizard 
    {
        string pageRangeText { get; set; }
        string pageRangeDescriptionText { get; set; }
    }
}
