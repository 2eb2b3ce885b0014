// Stand-in for the desktop host's application settings (Quest.Toad.Properties.Settings): members are added by the parts that read them.
namespace Quest.Toad.Properties
{
    public sealed partial class Settings
    {
        private static readonly Settings instance = new Settings();

        public static Settings Instance
        {
            get { return instance; }
        }
    }
}
