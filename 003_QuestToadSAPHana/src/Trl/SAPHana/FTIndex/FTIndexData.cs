/*
 * Holds the per-index values that FTIndexListTrl.CreateTrl reads from one listing row and hands to
 * FTIndexTrl, which exposes them as ExtraData.
 */
using Quest.Toad.SAPHana.Doe.Common.Enums;
using Quest.Toad.SAPHana.Doe.SAPHana.FTIndex;

namespace Quest.Toad.SAPHana.Trl.SAPHana.FTIndex
{
    public class FTIndexData
    {
        public string TableSchema { get; set; }
        public string TableName { get; set; }
        public string TableOwner { get; set; }
        public EnumOnOff FuzzySearch { get; set; }
        public float PhraseRatio { get; set; }
        public EnumQueueCommand QueueCommand { get; set; }
        public EnumOnOff TextMining { get; set; }
        public string TextMiningConfiguration { get; set; }
        public string TextMiningConfigurationOverlay { get; set; }
        /// <summary>
        /// Set to true when FLUSH_EVERY_MINUTES is present and is not "-1".
        /// </summary>
        public bool IsSyn { get; set; }
    }
}
