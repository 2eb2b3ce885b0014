/*
 * Exposes a package privilege's flags as bool properties for a globalized property grid. Each
 * privilege name is a key in GrantableList, and its entry holds the granted flag in slot 0 and the
 * grantable flag in slot 1. Every privilege therefore has a pair of properties, one per slot.
 * Getters report false for a missing key, while setters index the key with no such check.
 * ForceReadOnly makes some "_Grantable" rows read-only based on the granted flag of a derived key.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace Quest.Toad.SAPHana.Controls.Privilege
{
    public class PackagePrivilegeProperties : BasePrivilegeProperties
    {
        /// <summary>
        /// Every property reads and writes this instance's GrantableList, so edits made through the
        /// grid change this privilege's entries.
        /// </summary>
        private PackagePrivilege m_privilege;
        /// <summary>
        /// There is no null check here; a null privilege fails with NullReferenceException on the
        /// first property access.
        /// </summary>
        public PackagePrivilegeProperties(PackagePrivilege privilege)
        {
            m_privilege = privilege;
        }

        /// <summary>
        /// This pair has PropertyOrder 0 and no GlobalizedCategory, unlike the native and imported
        /// pairs below.
        /// </summary>
        [Quest.Toad.GlobalizedProperties.GlobalizedName("REPO.READ")]
        [Quest.Toad.GlobalizedProperties.PropertyOrder(0)]
        [Quest.Toad.GlobalizedProperties.GlobalizedDescription("REPO.READ")]
        public bool REPO_READ
        {
            get
            {
                // A missing key shows as an unchecked box instead of failing the lookup.
                if (!m_privilege.GrantableList.ContainsKey("REPO.READ"))
                    return false;
                
                // Slot 0 of the entry is the granted flag.
                return m_privilege.GrantableList["REPO.READ"][0];
            }

            // The setter has no ContainsKey guard, so it writes slot 0 of an existing entry and
            // relies on the key already being present.
            set { m_privilege.GrantableList["REPO.READ"][0] = value; }
        }

        /// <summary>
        /// The grantable row has the same PropertyOrder as its granted row, so order numbers group
        /// a pair rather than separate its two rows.
        /// </summary>
        [Quest.Toad.GlobalizedProperties.GlobalizedName("REPO.READ Grantable")]
        [Quest.Toad.GlobalizedProperties.PropertyOrder(0)]
        [Quest.Toad.GlobalizedProperties.GlobalizedDescription("REPO.READ Grantable")]
        public bool REPO_READ_Grantable
        {
            get
            {
                if (!m_privilege.GrantableList.ContainsKey("REPO.READ"))
                    return false;

                // Slot 1 of the same entry is the grantable flag.
                return m_privilege.GrantableList["REPO.READ"][1];
            }

            // Like the granted setter, this writes an existing entry without checking for the key.
            set { m_privilege.GrantableList["REPO.READ"][1] = value; }
        }

        /// <summary>
        /// Orders 1 to 3 share the native-packages category, and the category text starts with a
        /// space.
        /// </summary>
        [Quest.Toad.GlobalizedProperties.GlobalizedName("REPO.EDIT_NATIVE_OBJECTS")]
        [Quest.Toad.GlobalizedProperties.GlobalizedCategory(" Privileges for native packages")]
        [Quest.Toad.GlobalizedProperties.PropertyOrder(1)]
        [Quest.Toad.GlobalizedProperties.GlobalizedDescription("REPO.EDIT_NATIVE_OBJECTS")]
        public bool REPO_EDIT_NATIVE_OBJECTS
        {
            get
            {
                if (!m_privilege.GrantableList.ContainsKey("REPO.EDIT_NATIVE_OBJECTS"))
                    return false;

                // This pair follows the same scheme: slot 0 for granted, false when the key is
                // absent.
                return m_privilege.GrantableList["REPO.EDIT_NATIVE_OBJECTS"][0];
            }

            set { m_privilege.GrantableList["REPO.EDIT_NATIVE_OBJECTS"][0] = value; }
        }

        [Quest.Toad.GlobalizedProperties.GlobalizedName("REPO.EDIT_NATIVE_OBJECTS Grantable")]
        [Quest.Toad.GlobalizedProperties.GlobalizedCategory(" Privileges for native packages")]
        [Quest.Toad.GlobalizedProperties.PropertyOrder(1)]
        [Quest.Toad.GlobalizedProperties.GlobalizedDescription("REPO.EDIT_NATIVE_OBJECTS Grantable")]
        public bool REPO_EDIT_NATIVE_OBJECTS_Grantable
        {
            get
            {
                if (!m_privilege.GrantableList.ContainsKey("REPO.EDIT_NATIVE_OBJECTS"))
                    return false;

                // Slot 1 holds grantable; a missing key reads as false.
                return m_privilege.GrantableList["REPO.EDIT_NATIVE_OBJECTS"][1];
            }

            set { m_privilege.GrantableList["REPO.EDIT_NATIVE_OBJECTS"][1] = value; }
        }

        /// <summary>
        /// Order 2 in the native-packages category.
        /// </summary>
        [Quest.Toad.GlobalizedProperties.GlobalizedName("REPO.ACTIVATE_NATIVE_OBJECTS")]
        [Quest.Toad.GlobalizedProperties.GlobalizedCategory(" Privileges for native packages")]
        [Quest.Toad.GlobalizedProperties.PropertyOrder(2)]
        [Quest.Toad.GlobalizedProperties.GlobalizedDescription("REPO.ACTIVATE_NATIVE_OBJECTS")]
        public bool REPO_ACTIVATE_NATIVE_OBJECTS
        {
            get
            {
                if (!m_privilege.GrantableList.ContainsKey("REPO.ACTIVATE_NATIVE_OBJECTS"))
                    return false;

                return m_privilege.GrantableList["REPO.ACTIVATE_NATIVE_OBJECTS"][0];
            }

            set { m_privilege.GrantableList["REPO.ACTIVATE_NATIVE_OBJECTS"][0] = value; }
        }

        [Quest.Toad.GlobalizedProperties.GlobalizedName("REPO.ACTIVATE_NATIVE_OBJECTS Grantable")]
        [Quest.Toad.GlobalizedProperties.GlobalizedCategory(" Privileges for native packages")]
        [Quest.Toad.GlobalizedProperties.PropertyOrder(2)]
        [Quest.Toad.GlobalizedProperties.GlobalizedDescription("REPO.ACTIVATE_NATIVE_OBJECTS Grantable")]
        public bool REPO_ACTIVATE_NATIVE_OBJECTS_Grantable
        {
            get
            {
                if (!m_privilege.GrantableList.ContainsKey("REPO.ACTIVATE_NATIVE_OBJECTS"))
                    return false;

                return m_privilege.GrantableList["REPO.ACTIVATE_NATIVE_OBJECTS"][1];
            }

            set { m_privilege.GrantableList["REPO.ACTIVATE_NATIVE_OBJECTS"][1] = value; }
        }

        /// <summary>
        /// Order 3 is the last of the native-packages pairs.
        /// </summary>
        [Quest.Toad.GlobalizedProperties.GlobalizedName("REPO.MAINTAIN_NATIVE_PACKAGES")]
        [Quest.Toad.GlobalizedProperties.GlobalizedCategory(" Privileges for native packages")]
        [Quest.Toad.GlobalizedProperties.PropertyOrder(3)]
        [Quest.Toad.GlobalizedProperties.GlobalizedDescription("REPO.MAINTAIN_NATIVE_PACKAGES")]
        public bool REPO_MAINTAIN_NATIVE_PACKAGES
        {
            get
            {
                if (!m_privilege.GrantableList.ContainsKey("REPO.MAINTAIN_NATIVE_PACKAGES"))
                    return false;

                return m_privilege.GrantableList["REPO.MAINTAIN_NATIVE_PACKAGES"][0];
            }

            set { m_privilege.GrantableList["REPO.MAINTAIN_NATIVE_PACKAGES"][0] = value; }
        }

        [Quest.Toad.GlobalizedProperties.GlobalizedName("REPO.MAINTAIN_NATIVE_PACKAGES Grantable")]
        [Quest.Toad.GlobalizedProperties.GlobalizedCategory(" Privileges for native packages")]
        [Quest.Toad.GlobalizedProperties.PropertyOrder(3)]
        [Quest.Toad.GlobalizedProperties.GlobalizedDescription("REPO.MAINTAIN_NATIVE_PACKAGES Grantable")]
        public bool REPO_MAINTAIN_NATIVE_PACKAGES_Grantable
        {
            get
            {
                if (!m_privilege.GrantableList.ContainsKey("REPO.MAINTAIN_NATIVE_PACKAGES"))
                    return false;

                return m_privilege.GrantableList["REPO.MAINTAIN_NATIVE_PACKAGES"][1];
            }

            set { m_privilege.GrantableList["REPO.MAINTAIN_NATIVE_PACKAGES"][1] = value; }
        }

        /// <summary>
        /// Orders 4 to 6 form the imported-packages category, which also starts with a space.
        /// </summary>
        [Quest.Toad.GlobalizedProperties.GlobalizedName("REPO.EDIT_IMPORTED_OBJECTS")]
        [Quest.Toad.GlobalizedProperties.GlobalizedCategory(" Privileges for imported packages")]
        [Quest.Toad.GlobalizedProperties.PropertyOrder(4)]
        [Quest.Toad.GlobalizedProperties.GlobalizedDescription("REPO.EDIT_IMPORTED_OBJECTS")]
        public bool REPO_EDIT_IMPORTED_OBJECTS
        {
            get
            {
                if (!m_privilege.GrantableList.ContainsKey("REPO.EDIT_IMPORTED_OBJECTS"))
                    return false;

                return m_privilege.GrantableList["REPO.EDIT_IMPORTED_OBJECTS"][0];
            }

            set { m_privilege.GrantableList["REPO.EDIT_IMPORTED_OBJECTS"][0] = value; }
        }

        [Quest.Toad.GlobalizedProperties.GlobalizedName("REPO.EDIT_IMPORTED_OBJECTS Grantable")]
        [Quest.Toad.GlobalizedProperties.GlobalizedCategory(" Privileges for imported packages")]
        [Quest.Toad.GlobalizedProperties.PropertyOrder(4)]
        [Quest.Toad.GlobalizedProperties.GlobalizedDescription("REPO.EDIT_IMPORTED_OBJECTS Grantable")]
        public bool REPO_EDIT_IMPORTED_OBJECTS_Grantable
        {
            get
            {
                if (!m_privilege.GrantableList.ContainsKey("REPO.EDIT_IMPORTED_OBJECTS"))
                    return false;

                return m_privilege.GrantableList["REPO.EDIT_IMPORTED_OBJECTS"][1];
            }

            set { m_privilege.GrantableList["REPO.EDIT_IMPORTED_OBJECTS"][1] = value; }
        }

        /// <summary>
        /// Order 5 in the imported-packages category.
        /// </summary>
        [Quest.Toad.GlobalizedProperties.GlobalizedName("REPO.ACTIVATE_IMPORTED_OBJECTS")]
        [Quest.Toad.GlobalizedProperties.GlobalizedCategory(" Privileges for imported packages")]
        [Quest.Toad.GlobalizedProperties.PropertyOrder(5)]
        [Quest.Toad.GlobalizedProperties.GlobalizedDescription("REPO.ACTIVATE_IMPORTED_OBJECTS")]
        public bool REPO_ACTIVATE_IMPORTED_OBJECTS
        {
            get
            {
                if (!m_privilege.GrantableList.ContainsKey("REPO.ACTIVATE_IMPORTED_OBJECTS"))
                    return false;

                return m_privilege.GrantableList["REPO.ACTIVATE_IMPORTED_OBJECTS"][0];
            }

            set { m_privilege.GrantableList["REPO.ACTIVATE_IMPORTED_OBJECTS"][0] = value; }
        }

        [Quest.Toad.GlobalizedProperties.GlobalizedName("REPO.ACTIVATE_IMPORTED_OBJECTS Grantable")]
        [Quest.Toad.GlobalizedProperties.GlobalizedCategory(" Privileges for imported packages")]
        [Quest.Toad.GlobalizedProperties.PropertyOrder(5)]
        [Quest.Toad.GlobalizedProperties.GlobalizedDescription("REPO.ACTIVATE_IMPORTED_OBJECTS Grantable")]
        public bool REPO_ACTIVATE_IMPORTED_OBJECTS_Grantable
        {
            get
            {
                if (!m_privilege.GrantableList.ContainsKey("REPO.ACTIVATE_IMPORTED_OBJECTS"))
                    return false;

                return m_privilege.GrantableList["REPO.ACTIVATE_IMPORTED_OBJECTS"][1];
            }

            set { m_privilege.GrantableList["REPO.ACTIVATE_IMPORTED_OBJECTS"][1] = value; }
        }

        /// <summary>
        /// Order 6 is the last pair; it maps to the "REPO.MAINTAIN_IMPORTED_PACKAGES" key.
        /// </summary>
        [Quest.Toad.GlobalizedProperties.GlobalizedName("REPO.MAINTAIN_IMPORTED_PACKAGES")]
        [Quest.Toad.GlobalizedProperties.GlobalizedCategory(" Privileges for imported packages")]
        [Quest.Toad.GlobalizedProperties.PropertyOrder(6)]
        [Quest.Toad.GlobalizedProperties.GlobalizedDescription("REPO.MAINTAIN_IMPORTED_PACKAGES")]
        public bool REPO_MAINTAIN_IMPORTED_PACKAGES
        {
            get
            {
                if (!m_privilege.GrantableList.ContainsKey("REPO.MAINTAIN_IMPORTED_PACKAGES"))
                    return false;

                return m_privilege.GrantableList["REPO.MAINTAIN_IMPORTED_PACKAGES"][0];
            }

            set { m_privilege.GrantableList["REPO.MAINTAIN_IMPORTED_PACKAGES"][0] = value; }
        }

        [Quest.Toad.GlobalizedProperties.GlobalizedName("REPO.MAINTAIN_IMPORTED_PACKAGES Grantable")]
        [Quest.Toad.GlobalizedProperties.GlobalizedCategory(" Privileges for imported packages")]
        [Quest.Toad.GlobalizedProperties.PropertyOrder(6)]
        [Quest.Toad.GlobalizedProperties.GlobalizedDescription("REPO.MAINTAIN_IMPORTED_PACKAGES Grantable")]
        public bool REPO_MAINTAIN_IMPORTED_PACKAGES_Grantable
        {
            get
            {
                if (!m_privilege.GrantableList.ContainsKey("REPO.MAINTAIN_IMPORTED_PACKAGES"))
                    return false;

                // Slot 1 of the last entry; absent key gives false.
                return m_privilege.GrantableList["REPO.MAINTAIN_IMPORTED_PACKAGES"][1];
            }

            set { m_privilege.GrantableList["REPO.MAINTAIN_IMPORTED_PACKAGES"][1] = value; }
        }

        /// <summary>
        /// Decides per grid row whether to lock it. It works only on the row's DisplayName and
        /// tries two derived keys in turn. The first is the full name without the suffix. The
        /// second is built from at most the first two underscore-separated parts.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor oProp)
        {
            // Rows whose display name lacks "_Grantable" are never locked by this method.
            if (oProp.DisplayName.Contains("_Grantable"))
            { 
                // Removes the suffix, then turns underscores into spaces and upper-cases the
                // result. For example, "Abc_Def_Grantable" becomes "Abc_Def" and then the lookup
                // key "ABC DEF".
                var privilege = oProp.DisplayName.Replace("_Grantable", "");
                if (!m_privilege.GrantableList.ContainsKey(privilege.Replace('_',' ').ToUpper()))
                {
                    // Splits on every underscore, so the "Grantable" suffix is always the last
                    // part. "Abc_Grantable" gives two parts, and "Abc_Def_Grantable" gives three.
                    var privilegeParts = oProp.DisplayName.Split(new char[] {'_'});
                    // Two parts means a single-word name, so its key is just the first part
                    // upper-cased, e.g. "ABC". Otherwise only the first two parts form the key,
                    // joined by a space: "Abc_Def_Ghi_Grantable" looks up "ABC DEF".
                    var key = (privilegeParts.Length == 2 ? privilegeParts[0] : privilegeParts[0] + " " + privilegeParts[1]).ToUpper();
                    // The read-only result is the granted flag in slot 0, not the grantable
                    // flag. A key missing from the list leaves the row editable.
                    return m_privilege.GrantableList.ContainsKey(key) && m_privilege.GrantableList[key][0];
                }
                // When the first derived key is found, the row stays editable whatever its flags
                // say.
                return false;
            }
            return false;
        }

        /// <summary>
        /// Returns true for every descriptor, with no exclusion by name.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            return true;
        }
    }
}
