// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CodeInsight
{
    /// <summary>An entry offered by code completion: its image, object, kind and text.</summary>
    public class InsightItem : IInsightItem
    {
        public InsightItem(int imageIndex, ITrl trl, InsightItemTypeEnum itemType, ToadObjectType objectType, string text, IncludeInsight include)
        {
            ImageIndex = imageIndex; Trl = trl; ItemType = itemType; ObjectType = objectType; Text = text; Include = include;
        }

        public int ImageIndex { get; private set; }
        public ITrl Trl { get; private set; }
        public InsightItemTypeEnum ItemType { get; private set; }
        public ToadObjectType ObjectType { get; private set; }
        public string Text { get; private set; }
        public IncludeInsight Include { get; private set; }

        public override string ToString() { return Text; }
    }
}
