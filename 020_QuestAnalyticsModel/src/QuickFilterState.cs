/*
 * Records a quick filter's name and current view; Clone returns a member-wise copy carrying both
 * values.
 */
namespace Quest.Analytics.Model
{
    using Quest.Analytics.Model.Enums;
    using System;

    public class QuickFilterState : ICloneable
    {
        public string QFName { get; set; }

        public QuickFilterCurrentView QFView { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
