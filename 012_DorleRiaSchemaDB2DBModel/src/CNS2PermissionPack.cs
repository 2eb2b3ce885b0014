/*
 * Holds the privileges one grantee has on one object as two bitmasks: one for granted privileges
 * and one for those held with grant option. Each DB2PermissionType maps to the bit 2 to the power
 * of its byte value. GrantPermission and RevokePermission set or clear that bit, and the Has
 * methods test it. NeedAlterTo, Equals and CopyTo work on both masks, and Equals and GetHashCode
 * also include grantor, grantee, grantee type and target object.
 */
using System;
using System.Collections.Generic;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common;
using DorleRia.General.SysInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2PermissionPack : CNS2Access
    {
        #region methods
         /// <summary>
         /// Base checks come first. The cast throws if newState is not a permission pack, and the
         /// private overload then compares both masks.
         /// </summary>
         public override bool NeedAlterTo(ICNSNode newState)
        {
             if (base.NeedAlterTo(newState))
                 return true;
            CNS2PermissionPack oTarget = (CNS2PermissionPack) newState;
            return NeedAlterTo(oTarget);
        }
        private bool NeedAlterTo(CNS2PermissionPack oTarget)
        {
            if (PermissionsInd != oTarget.PermissionsInd || PermissionsGrantOptionInd != oTarget.PermissionsGrantOptionInd)
                return true;
            return false;
        }
        #endregion

        #region setters and getters

        internal long PermissionsInd
        {
            get => m_nPermissions;
            set => m_nPermissions = value;
        }
        internal long PermissionsGrantOptionInd
        {
            get => m_nPermissionsGrantOption;
            set => m_nPermissionsGrantOption = value;
        }
        #endregion
        #region methods
        public void GrantPermission(DB2PermissionType PrivilegeType, bool WithGrantOption)
        {
            // Example: a type with byte value 3 gives 8, which is ORed into the permission mask
            // and, with grant option, into the grant-option mask. Without grant option, 8 ^
            // long.MaxValue has bit 3 cleared, so the AND removes only that grant-option bit while
            // the permission stays granted.
            long wNewPermission = (long)Math.Pow(2, (Byte)PrivilegeType);
            m_nPermissions |= wNewPermission;
            if (WithGrantOption)
                m_nPermissionsGrantOption |= wNewPermission;
            else
                m_nPermissionsGrantOption &= wNewPermission ^ long.MaxValue;
        }
        /// <summary>
        /// Clears the bit in both masks with the same inverted mask, so a revoked privilege also
        /// loses its grant option.
        /// </summary>
        public void RevokePermission(DB2PermissionType PrivilegeType)
        {
            long wIndex = (long)Math.Pow(2, (Byte)PrivilegeType);
            m_nPermissions &= wIndex ^ long.MaxValue;
            m_nPermissionsGrantOption &= wIndex ^ long.MaxValue;
        }
        public bool HasPermission(DB2PermissionType PrivilegeType)
        {
            if (PrivilegeType == DB2PermissionType.Undefined)// for testing - Undefined = 0 means NoPermissions
                return m_nPermissions == 0;
            // Tests the single bit. Example: mask 12 and a type of value 2 give 12 & 4 = 4, so the
            // result is true.
            return (m_nPermissions & (long)Math.Pow(2, (Byte)PrivilegeType)) == (long)Math.Pow(2, (Byte)PrivilegeType);
        }
        public bool HasGrantOption(DB2PermissionType PrivilegeType)
        {
            if (PrivilegeType == DB2PermissionType.Undefined)// for testing - Undefined = 0 means NoPermissions
                return false;
            return (m_nPermissionsGrantOption & (long)Math.Pow(2, (Byte)PrivilegeType)) == (long)Math.Pow(2, (Byte)PrivilegeType);
        }
        #endregion
        #region methods

        public override SQLObject ItemType => SQLObject.Permission;

        /// <summary>
        /// XOR makes the result independent of combination order; a null target object adds
        /// nothing.
        /// </summary>
        public override int GetHashCode()
        {
            int nHashCode = 0;
            if (TargetObject != null)
                nHashCode ^= TargetObject.GetHashCode();
            nHashCode ^= Grantor.GetHashCode();
            nHashCode ^= Grantee.GetHashCode();
            nHashCode ^= GranteeType.GetHashCode();
            nHashCode ^= m_nPermissions.GetHashCode();
            nHashCode ^= m_nPermissionsGrantOption.GetHashCode();
            return nHashCode;
        }
        public override bool Equals(object obj)
        {
            if (!(obj is CNS2PermissionPack oSecond))
                return false;

            if (oSecond.Grantor != Grantor ||
                oSecond.Grantee != Grantee ||
                oSecond.GranteeType != GranteeType ||
                oSecond.m_nPermissions != m_nPermissions ||
                oSecond.m_nPermissionsGrantOption != m_nPermissionsGrantOption)
                return false;

            // The target object is compared only when both sides have one, so a pack without a
            // target matches any target.
            if (oSecond.TargetObject != null && TargetObject != null && !oSecond.TargetObject.Equals(TargetObject))
                return false;

            return true;
        }

        #endregion

        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            if (!(iNodeTarget is CNS2PermissionPack oTo))
                return;
            oTo.m_nPermissions = m_nPermissions;
            oTo.m_nPermissionsGrantOption = m_nPermissionsGrantOption;
        }

        private long m_nPermissions;
        private long m_nPermissionsGrantOption;
    }
}
