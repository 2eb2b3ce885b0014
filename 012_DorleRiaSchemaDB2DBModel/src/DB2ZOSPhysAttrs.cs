/*
 * Holds the physical storage settings of a DB2 for z/OS object and turns them into DDL text. Print
 * renders the full clause set, and PrintAlter renders only the clauses whose values differ from a
 * desired copy. Both use GetMappedStorageGroup to translate storage group names through an
 * optional mapper. IsEquals decides whether PrintAlter has anything to emit, and it reads a root
 * manager option that leaves the space quantities out of the comparison. NeedReorgTo reports
 * whether the free space settings differ between two copies.
 */
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// The type converter lets property grids expand this object into its fields. The
    /// SimplyComparable mark makes BasicModelComparer recurse into a value of this type, held by a
    /// property marked PropertyCompareCompound, through GetBasicDifferences, which then compares
    /// the properties here that carry PropertyCompare.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SimplyComparable]
    public class DB2ZOSPhysAttrs : ICloneable, ICNSComparable
    {
        /// <summary>
        /// The member name is written as is after GBPCACHE by Print and PrintAlter, so renaming a
        /// member changes the generated DDL.
        /// </summary>
        public enum GBPCacheTypeInd { CHANGED, ALL, SYSTEM, NONE }

        /// <summary>
        /// Set only by the one-argument constructor; it stays null after Clone and the
        /// parameterless constructor. When null, IsEquals gets no fallback mapper and reads the
        /// space option only from a passed source tablespace, and PrintAlter always prints the
        /// target quantities.
        /// </summary>
        private ICNSRootManager rootManager;

        /// <summary>
        /// Chooses between the storage group form (StorageGroup, quantities, erase rule) and the
        /// VCAT form (Catalog) in both printers and in IsEquals. It carries no PropertyCompare
        /// mark, so the reflective comparer does not report it.
        /// </summary>
        private bool m_bStorageGroupUsed;
        public bool StorageGroupUsed
        {
            get { return m_bStorageGroupUsed; }
            set { m_bStorageGroupUsed = value; }
        }

        private string m_sCatalog;
        [PropertyCompare]
        public string Catalog
        {
            get { return m_sCatalog; }
            set { m_sCatalog = value; }
        }
        private string m_sStorageGroup;
        [PropertyCompare]
        public string StorageGroup
        {
            get { return m_sStorageGroup; }
            set { m_sStorageGroup = value; }
        }
        /// <summary>
        /// Printed as PRIQTY. IsEquals skips it, together with SecondarySpaceQty, when the
        /// ignore-space option is on.
        /// </summary>
        private int m_nPrimarySpaceQty;
        [PropertyCompare]
        public int PrimarySpaceQty
        {
            get { return m_nPrimarySpaceQty; }
            set { m_nPrimarySpaceQty = value; }
        }
        private int m_nSecondarySpaceQty;
        [PropertyCompare]
        public int SecondarySpaceQty
        {
            get { return m_nSecondarySpaceQty; }
            set { m_nSecondarySpaceQty = value; }
        }
        private bool m_bEraseRule;
        [PropertyCompare]
        public bool EraseRule
        {
            get { return m_bEraseRule; }
            set { m_bEraseRule = value; }
        }
        private short m_nFreePage;
        [PropertyCompare]
        public short FreePage
        {
            get { return m_nFreePage; }
            set { m_nFreePage = value; }
        }
        private short m_nPCTFree;
        [PropertyCompare]
        public short PCTFree
        {
            get { return m_nPCTFree; }
            set { m_nPCTFree = value; }
        }
        private short m_nPCTUpdate;
        [PropertyCompare]
        public short PCTUpdate
        {
            get { return m_nPCTUpdate; }
            set { m_nPCTUpdate = value; }
        }
        /// <summary>
        /// When true, Print and PrintAlter leave out the FOR UPDATE line. IsEquals does not compare
        /// it.
        /// </summary>
        private bool m_bDefaultPCTUpdate;
        [PropertyCompare]
        public bool DefaultPCTUpdate
        {
            get { return m_bDefaultPCTUpdate; }
            set { m_bDefaultPCTUpdate = value; }
        }
        private GBPCacheTypeInd m_indGBPCacheType;
        [PropertyCompare]
        public GBPCacheTypeInd GBPCache
        {
            get { return m_indGBPCacheType; }
            set { m_indGBPCacheType = value; }
        }

        public DB2ZOSPhysAttrs(ICNSRootManager rm)
        {
            rootManager = rm;
        }

        public DB2ZOSPhysAttrs()
        {
        }

        #region ICloneable
        /// <summary>
        /// Copies every field except rootManager, so the copy compares and prints without the root
        /// manager's mapper or options unless callers pass them explicitly.
        /// </summary>
        public DB2ZOSPhysAttrs Clone()
        {
            DB2ZOSPhysAttrs o = new DB2ZOSPhysAttrs(null);

            o.m_bStorageGroupUsed = this.m_bStorageGroupUsed;
            o.m_sCatalog = this.m_sCatalog;
            o.m_sStorageGroup = this.m_sStorageGroup;
            o.m_nPrimarySpaceQty = this.m_nPrimarySpaceQty;
            o.m_nSecondarySpaceQty = this.m_nSecondarySpaceQty;
            o.m_bEraseRule = m_bEraseRule;
            o.m_nFreePage = m_nFreePage;
            o.m_nPCTFree = m_nPCTFree;
            o.m_nPCTUpdate = m_nPCTUpdate;
            o.m_bDefaultPCTUpdate = m_bDefaultPCTUpdate;
            o.m_indGBPCacheType = m_indGBPCacheType;

            return o;
        }

        object ICloneable.Clone()
        {
            return this.Clone();
        }
        #endregion

        /// <summary>
        /// Renders every clause with no mapper and no tablespace, so no FOR UPDATE line is
        /// produced.
        /// </summary>
        internal string Print(int nIndentation, QuotingTypeInd indQuoting)
        {
            return Print(nIndentation, indQuoting, false, false);
        }

        internal string Print(int nIndentation, QuotingTypeInd indQuoting, bool bHideFreePage, bool bHidePCTFree)
        {
            return Print(nIndentation, indQuoting, bHideFreePage, bHidePCTFree, null, false, null, false);
        }

        /// <summary>
        /// Returns the input name unchanged when there is no mapper, or when no tablespace is given
        /// and the mapper does not map storage groups. With both a mapper and a tablespace, an
        /// explicit mapping wins and GetMappedOrEqual is the fallback; for example, with SG1 mapped
        /// to SG2, SG1 yields SG2.
        /// </summary>
        internal static string GetMappedStorageGroup(string sTargetStorageGroup, ICNSMapper iMapper, bool bMapDirection, CNS2Tablespace_ZOS oTblspcTarget)
        {
            if (iMapper != null && oTblspcTarget != null)
            {
                NodeId oStoGroupID = NodeId.Create(sTargetStorageGroup, SQLObject.STOGROUP, null);
                NodeId oNewStoGroupID = iMapper.GetMapped(oStoGroupID, null) ?? iMapper.GetMappedOrEqual(oStoGroupID, null);
                return oNewStoGroupID.Name;
            }
            else if (iMapper != null && iMapper.TypeMapped(SQLObject.STOGROUP))
            {
                NodeId oStoGroupID = NodeId.Create(sTargetStorageGroup, SQLObject.STOGROUP, null);
                return iMapper.GetMappedOrEqual(oStoGroupID, null).Name;
            }

            return sTargetStorageGroup;
        }

        /// <summary>
        /// When primQty and secQty are given, they replace the stored quantities. Example with
        /// indentation 2, storage group used, PRIQTY 720, SECQTY 48, EraseRule false, FreePage 0,
        /// PCTFree 10, GBPCache CHANGED and nothing hidden: the lines are USING STOGROUP, PRIQTY
        /// 720 tab SECQTY 48 tab ERASE NO, FREEPAGE 0, PCTFREE 10 and GBPCACHE CHANGED. Each line
        /// is led by two spaces, except the quantity line, which is led by four.
        /// </summary>
        internal string Print(int nIndentation, QuotingTypeInd indQuoting, bool bHideFreePage, bool bHidePCTFree,
            ICNSMapper iMapper, bool bMapDirection, CNS2Tablespace_ZOS oTblspcTarget, bool bHidePCTUpdate = false, int? primQty = null, int? secQty = null)
        {
            string sSpaces = new string(' ', nIndentation);

            StringBuilder sbRet = new StringBuilder();


            if (this.StorageGroupUsed)
            {
                string sTargetStorageGroup = GetMappedStorageGroup(this.StorageGroup, iMapper, bMapDirection, oTblspcTarget);

                // An empty mapped name drops the whole storage group block, quantities and erase
                // rule included.
                if (!string.IsNullOrEmpty(sTargetStorageGroup))
                {
                    sbRet.AppendFormat(
                        "{0}USING STOGROUP {1}\r\n" +
                        "{0}  PRIQTY {2}\tSECQTY {3}\tERASE {4}",
                        sSpaces, CNSTextHelper.Quote(sTargetStorageGroup, indQuoting == QuotingTypeInd.CNQT_TOADQUOTE ? true : false),
                        primQty.HasValue ? primQty.Value : this.PrimarySpaceQty, //QA31513: Workaround to configure primary qty
                          //QA32751: Workaround to configure secondary qty
                        secQty.HasValue ? secQty : this.SecondarySpaceQty,
                        this.EraseRule ? "YES" : "NO");
                }
            }
            else
            {
                // In the VCAT form, an empty catalog produces no USING clause at all.
                if (!string.IsNullOrEmpty(this.Catalog))
                {
                    sbRet.AppendFormat("{0}USING VCAT {1}", sSpaces, CNS2Node.QuoteName(this.Catalog, indQuoting));
                }
            }

            if (!bHideFreePage)
            {
                if (sbRet.Length > 0) sbRet.Append("\r\n");
                sbRet.AppendFormat("{0}FREEPAGE {1}", sSpaces, this.FreePage);
            }
            if (!bHidePCTFree)
            {
                sbRet.AppendFormat("\r\n{0}PCTFREE {1}", sSpaces, this.PCTFree);
                // FOR UPDATE appears only when PCTFREE is shown, a target tablespace on server
                // major version 11 or higher is given, and DefaultPCTUpdate is false.
                if (!bHidePCTUpdate && oTblspcTarget != null && oTblspcTarget.Connection.ServerVersion.Major >= 11 && !this.DefaultPCTUpdate)
                {
                    if (sbRet.Length > 0) sbRet.Append("\r\n");
                    sbRet.AppendFormat("{0}FOR UPDATE {1}", sSpaces, this.PCTUpdate);
                }
            }
            // GBPCACHE is printed in every case, using the enum member's name.
            sbRet.AppendFormat("\r\n{0}GBPCACHE {1}", sSpaces, this.GBPCache);

            return sbRet.ToString();
        }

        /// <summary>
        /// this is the current state and oTarget the desired one. Clauses carry the target values,
        /// appear only for fields that differ, and each sits on its own line. A null target, or one
        /// that IsEquals finds equal, yields an empty string.
        /// </summary>
        internal string PrintAlter(DB2ZOSPhysAttrs oTarget, int nIndentation, QuotingTypeInd indQuoting, ICNSMapper iMapper, bool bMapDirection, CNS2Tablespace_ZOS oTblspcSource)
        {
            if (oTarget == null) return "";  //In some error cases oTarget might be null
            if (this.IsEquals(oTarget, iMapper, bMapDirection, oTblspcSource)) return string.Empty;

            string sSpaces = new string(' ', nIndentation);

            StringBuilder sbRet = new StringBuilder();

            if (oTarget.StorageGroupUsed)
            {
                // Only the target name is mapped before it is compared with the current raw name.
                // This is the reverse of IsEquals, which maps this object's name.
                string sTargetStorageGroup = GetMappedStorageGroup(oTarget.StorageGroup, iMapper, bMapDirection, oTblspcSource);
                if (oTarget.StorageGroupUsed != this.StorageGroupUsed || sTargetStorageGroup != this.StorageGroup)
                {
                    sbRet.AppendFormat("{0}USING STOGROUP {1}", sSpaces, CNS2Node.QuoteName(sTargetStorageGroup, indQuoting));
                }

                // With the ignore-space option on, a differing quantity still produces its line
                // but keeps the current value. Example: with current PRIQTY 720 and target 1440,
                // the option off prints PRIQTY 1440 and the option on prints PRIQTY 720.
                bool useOptionsValue = false;
                if (rootManager != null)
                {
                    useOptionsValue = rootManager.PLSettings.GetBoolean(PlOptionIdx.CNOPT_DB2_IGNORE_STORGROUP_SPACES_ERASE);
                }
                if (oTarget.PrimarySpaceQty != this.PrimarySpaceQty)
                {
                    if (sbRet.Length > 0) sbRet.Append("\r\n");
                    sbRet.AppendFormat("{0}  PRIQTY {1}", sSpaces, useOptionsValue ? this.PrimarySpaceQty : oTarget.PrimarySpaceQty);
                }
                if (oTarget.SecondarySpaceQty != this.SecondarySpaceQty)
                {
                    if (sbRet.Length > 0) sbRet.Append("\r\n");
                    sbRet.AppendFormat("{0}  SECQTY {1}", sSpaces, useOptionsValue ? this.SecondarySpaceQty : oTarget.SecondarySpaceQty);
                }
                if (oTarget.EraseRule != this.EraseRule)
                {
                    if (sbRet.Length > 0) sbRet.Append("\r\n");
                    sbRet.AppendFormat("{0}  ERASE {1}", sSpaces, oTarget.EraseRule ? "YES" : "NO");
                }
            }
            else
            {
                // Switching to VCAT, or a changed catalog, prints the target catalog; StorageGroup
                // is not compared in this form.
                if (oTarget.StorageGroupUsed != this.StorageGroupUsed || oTarget.Catalog != this.Catalog)
                {
                    sbRet.AppendFormat("{0}USING VCAT {1}", sSpaces, CNS2Node.QuoteName(oTarget.Catalog, indQuoting));
                }
            }
            if (oTarget.FreePage != this.FreePage)
            {
                if (sbRet.Length > 0) sbRet.Append("\r\n");
                sbRet.AppendFormat("{0}FREEPAGE {1}", sSpaces, oTarget.FreePage);
            }
            // A change to either percentage reprints PCTFREE. FOR UPDATE follows under the same
            // version and DefaultPCTUpdate conditions as in Print.
            if (oTarget.PCTFree != this.PCTFree || oTarget.PCTUpdate != this.PCTUpdate)
            {
                if (sbRet.Length > 0) sbRet.Append("\r\n");
                sbRet.AppendFormat("{0}PCTFREE {1}", sSpaces, oTarget.PCTFree);
                if (oTblspcSource != null && oTblspcSource.Connection.ServerVersion.Major >= 11 && !oTarget.DefaultPCTUpdate)
                {
                    if (sbRet.Length > 0) sbRet.Append("\r\n");
                    sbRet.AppendFormat("{0}FOR UPDATE {1}", sSpaces, oTarget.PCTUpdate);
                }
            }
            if (oTarget.GBPCache != this.GBPCache)
            {
                if (sbRet.Length > 0) sbRet.Append("\r\n");
                sbRet.AppendFormat("{0}GBPCACHE {1}", sSpaces, oTarget.GBPCache);
            }

            return sbRet.ToString();
        }

        
        #region IsEquals
        /// <summary>
        /// Delegates with no mapper and no tablespace, so both the mapper and the space option come
        /// from rootManager when it is set.
        /// </summary>
        public bool IsEquals(object oTarget, ICNSPLSettings plSettings = null)
        {
            return this.IsEquals(oTarget, null, true, null);
        }
        /// <summary>
        /// Throws ArgumentException when oTarget is null or of another type. An explicitly passed
        /// mapper takes precedence over the root manager's.
        /// </summary>
        public bool IsEquals(object oTarget, ICNSMapper iMapper, bool bMapDirection, CNS2Tablespace_ZOS oTblspcSource)
        {
            DB2ZOSPhysAttrs oTargetPhysAttrs = oTarget as DB2ZOSPhysAttrs;
            if (iMapper == null && rootManager != null)
            {
                iMapper = rootManager.Mapper;
            }
            if (oTargetPhysAttrs == null)
            {
                throw new ArgumentException("Wrong type", nameof(oTarget));
            }

            // The two objects must agree on the form first; after that, only the name field of
            // that form is compared, and the mapped name of this object is checked against the
            // target's raw name.
            if (oTargetPhysAttrs.m_bStorageGroupUsed != this.m_bStorageGroupUsed) return false;

            if (oTargetPhysAttrs.StorageGroupUsed)
            {
                if (iMapper != null)
                {
                    string sTargetStorageGroup = GetMappedStorageGroup(this.StorageGroup, iMapper, bMapDirection, oTblspcSource);
                    if (oTargetPhysAttrs.StorageGroup != sTargetStorageGroup) return false;
                }
                else if (oTargetPhysAttrs.m_sStorageGroup != this.m_sStorageGroup) return false;
            }
            else
            {
                if (oTargetPhysAttrs.m_sCatalog != this.m_sCatalog) return false;
            }
            // The ignore-space option is read from the source tablespace's root manager first and
            // from this object's otherwise. When it is on, only the two quantities are left out of
            // the comparison.
            bool useDbOptions = false;
            if (oTblspcSource != null)
            {
                useDbOptions = oTblspcSource.RootManager.PLSettings.GetBoolean(PlOptionIdx.CNOPT_DB2_IGNORE_STORGROUP_SPACES_ERASE);
            }
            else if (rootManager != null)
            {
                useDbOptions = rootManager.PLSettings.GetBoolean(PlOptionIdx.CNOPT_DB2_IGNORE_STORGROUP_SPACES_ERASE);
            }
            if (useDbOptions)
            {
                if (oTargetPhysAttrs.m_bEraseRule != this.m_bEraseRule ||
                    oTargetPhysAttrs.m_nFreePage != this.m_nFreePage ||
                    oTargetPhysAttrs.m_nPCTFree != this.m_nPCTFree ||
                    oTargetPhysAttrs.m_nPCTUpdate != this.m_nPCTUpdate ||
                    oTargetPhysAttrs.m_indGBPCacheType != this.m_indGBPCacheType) return false;
            }
            else
            {
                if (oTargetPhysAttrs.m_nPrimarySpaceQty != this.m_nPrimarySpaceQty ||
                    oTargetPhysAttrs.m_nSecondarySpaceQty != this.m_nSecondarySpaceQty ||
                    oTargetPhysAttrs.m_bEraseRule != this.m_bEraseRule ||
                    oTargetPhysAttrs.m_nFreePage != this.m_nFreePage ||
                    oTargetPhysAttrs.m_nPCTFree != this.m_nPCTFree ||
                    oTargetPhysAttrs.m_nPCTUpdate != this.m_nPCTUpdate ||
                    oTargetPhysAttrs.m_indGBPCacheType != this.m_indGBPCacheType) return false;
            }
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Reports whether going from first to second changes FreePage, PCTFree or PCTUpdate; storage,
    /// erase and cache settings never count. A null on one side only counts as a change, while two
    /// nulls do not. Example: FreePage 0 against 0 with PCTFree 10 against 20 yields true.
    /// </summary>
    public static class DB2ZOSPhysAttrsNeedReorg
    {
        public static bool NeedReorgTo(this DB2ZOSPhysAttrs first, DB2ZOSPhysAttrs second)
        {
            if (first == null && second == null)
            {
                return false;
            }
            if ((first == null) ^ (second == null))
            {
                return true;
            }

            return first.FreePage != second.FreePage
                || first.PCTFree != second.PCTFree
                || first.PCTUpdate != second.PCTUpdate;
        }
    }
}
