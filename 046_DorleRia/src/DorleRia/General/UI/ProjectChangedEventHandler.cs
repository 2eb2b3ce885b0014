namespace DorleRia.General.UI
{
    /// <summary>
    /// An event handler delegate for the ProjectChanged event.
    /// </summary>
    public delegate void ProjectChangedEventHandler( object sender, ProjectChangedEventArgs args );
}
