namespace Quest.Analytics.Model
{
    /// <summary>
    /// One slide of a presentation, the subject of a SlideEventHandler.
    /// </summary>
    public class PresentationSlide
    {
        public string Name { get; set; }
    }
}
