// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public partial class TrlParser
    {
        /// <summary>The schema segment of a TRL whose object has no schema.</summary>
        public const string QUEST_SCHEMA_PLACE_HOLDER = "QUEST_SCHEMA_PLACE_HOLDER";

        /// <summary>Whether the path has segments after the object (e.g. /COLUMNS).</summary>
        public bool HasExtra()
        {
            return Extra != null && Extra.Length > 0;
        }

        /// <summary>The extra segment at the index, or null when there is none or it is empty.</summary>
        public string TryGetNotEmptyExtra(int index)
        {
            if (Extra == null || index < 0 || index >= Extra.Length || string.IsNullOrEmpty(Extra[index]))
                return null;
            return Extra[index];
        }

        /// <summary>The node path the parser was made from.</summary>
        public string Path
        {
            get { return Trl; }
        }
    }
}
