/*
 * Holds the per-object general copy options: the copy type, a change-limit range and a report-only
 * flag. PropertyFilter chains their visibility, so CopyMode decides whether CopyType shows, and
 * CopyType decides whether the change-limit fields and ReportOnly show. CopyTo moves these four
 * values onto another instance.
 */
using System;
using System.Linq;
using System.ComponentModel;

using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Copy
{
    public sealed class CopyObjGeneralPropZOS : DB2BaseUtilObject
    {
        /// <summary>
        /// Copies the property values to the TargetObj
        /// </summary>
        /// <param name="TargetObj">The target obj.</param>
        internal void CopyTo(CopyObjGeneralPropZOS TargetObj)
        {
            // Only these four properties are copied, and any other state on the target is left as
            // it was.
            TargetObj.CopyType = this.CopyType;
            TargetObj.ChangeLimitFrom = this.ChangeLimitFrom;
            TargetObj.ChangeLimitTo = this.ChangeLimitTo;
            TargetObj.ReportOnly = this.ReportOnly;
        }

        protected override bool PropertyFilter(PropertyDescriptor oProperty)
        {
            switch (oProperty.Name)
            {
                case "CopyType":
                    // In Index mode the copy type is hidden, along with its dependent fields if
                    // CopyType is already set to another value.
                    if (CopyMode == CopyModeEnum.Index) return false;
                    break;
                case "ChangeLimitFrom":
                case "ChangeLimitTo":
                    // Both bounds appear only for ChangeLimit, so ChangeLimitAny hides them but
                    // still shows ReportOnly.
                    if (this.CopyType != CopyObjCopyTypeEnum.ChangeLimit) return false;
                    break;
                case "ReportOnly":
                    // ReportOnly is shown for either change-limit variant and hidden for every
                    // other copy type.
                    if (this.CopyType != CopyObjCopyTypeEnum.ChangeLimit &&
                        this.CopyType != CopyObjCopyTypeEnum.ChangeLimitAny) return false;
                    break;
            }
            return true;
        }

        [GlobalizedCategory("\t General"), GlobalizedName("Full copy"), GlobalizedDescription("Keyword: FULL"), DefaultValue(CopyObjCopyTypeEnum.Yes)]
        [PropertyChange(true), PropertyOrder(0)]
        public CopyObjCopyTypeEnum CopyType { get; set; }

        /// <summary>
        /// Defaults are 1 here and 10 for the upper bound, and no check enforces that the lower
        /// value stays at or below the upper one.
        /// </summary>
        [GlobalizedCategory("\t General"), GlobalizedName("\t Change limit from"), GlobalizedDescription("Keyword: CHANGELIMIT"), DefaultValue(1)]
        [PropertyChange(true), PropertyOrder(1)]
        public int ChangeLimitFrom { get; set; }

        [GlobalizedCategory("\t General"), GlobalizedName("\t Change limit to"), GlobalizedDescription("Keyword: CHANGELIMIT"), DefaultValue(10)]
        [PropertyChange(true), PropertyOrder(2)]
        public int ChangeLimitTo { get; set; }

        [GlobalizedCategory("\t General"), GlobalizedName("\t Report only"), GlobalizedDescription("Keyword: REPORTONLY"), DefaultValue(false)]
        [PropertyChange(true), PropertyOrder(3)]
        public bool ReportOnly { get; set; }
    }
}
