// Own code: the line and character diff the compare view's editors mark their differences by; it hands on to
// the desktop program's diff.
namespace my.utils
{
    public class Diff
    {
        public struct Item
        {
            public int StartA;
            public int StartB;
            public int deletedA;
            public int insertedB;
        }

        public static Item[] DiffText(string textA, string textB)
        {
            return Convert(Quest.Toad.Diff.Diff.DiffText(textA, textB, false, false, false));
        }

        public static Item[] DiffChars(string textA, string textB, bool ignoreCase)
        {
            return Convert(Quest.Toad.Diff.Diff.DiffChars(textA, textB, ignoreCase));
        }

        private static Item[] Convert(Quest.Toad.Diff.Diff.Item[] items)
        {
            Item[] res = new Item[items.Length];
            for (int i = 0; i < items.Length; i++)
                res[i] = new Item { StartA = items[i].StartA, StartB = items[i].StartB, deletedA = items[i].deletedA, insertedB = items[i].insertedB };
            return res;
        }
    }
}
