/*
 * Holds two string constants naming the text-search match modes.
 */
namespace Quest.Toad.SAP.Dov.SA.TextIndex {
    public class SearchAction {
        public const string StartsWith = "Starts With";
        public const string Contains = "Contains";
    }
}
