// Stand-in for the desktop host's edition check: the application title from its edition and loaded plug-ins.
namespace Quest.Toad.Map
{
    public static partial class MapValidation
    {
        public static string GenerateAppTitleFromInstalledPlugins(bool withVersion)
        {
            string title = "Toad Data Point";
            if (withVersion)
                title += " " + typeof(MapValidation).Assembly.GetName().Version;
            return title;
        }
    }
}
