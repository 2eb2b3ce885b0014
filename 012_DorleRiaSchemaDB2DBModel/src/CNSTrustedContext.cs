/*
 * Models DB2 trusted contexts for schema comparison: an abstract base holds the authorization
 * name, default role and enable flag, and two subclasses add the LUW and z/OS settings with their
 * own user and attribute types. Each comparison defers to its base class and then adds checks at
 * its own level. A change in the shared fields or in the user or attribute lists means the context
 * can be altered, while on z/OS a change in whether the first attribute is JOBNAME means it must
 * be recreated. CopyTo follows the same chain, each level copying its own fields and throwing
 * ArgumentException for a target of the wrong type. Fields marked DataMember are the ones the data
 * contract serializer writes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Shared part of both platforms; its three fields decide NeedAlterTo and the alter flag at
    /// this level, and it never requests recreation itself.
    /// </summary>
    [DataContract]
    public abstract class CNS2TrustedContext : CNS2NodeWithParentLink
    {
        [DataMember]
            protected string m_sAuthorizationName = null;

        [DataMember]
            protected bool m_bEnable = false;

        [DataMember]
            protected string m_DefaultRole;
        #region comparison
        /// <summary>
        /// Base node first; then a cast to this type, which throws InvalidCastException for a node
        /// of another type, followed by a comparison of the three shared fields.
        /// </summary>
        public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState)) return true;
            return this.NeedAlterTo((CNS2TrustedContext)newState);
        }
        private bool NeedAlterTo(CNS2TrustedContext target)
        {
            // Strings are compared ordinally, so a null name or role differs from an empty one.
            if (target.m_sAuthorizationName != this.m_sAuthorizationName
                || target.m_DefaultRole != this.m_DefaultRole
                || target.m_bEnable != this.m_bEnable)
                return true;
            return false;
        }
        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState)) return true;
            return NeedRecreateTo((CNS2TrustedContext)newState);
        }
        /// <summary>
        /// Always false, so at this level NeedRecreateTo returns whatever the base node decides;
        /// the z/OS subclass adds its own rule.
        /// </summary>
        private bool NeedRecreateTo(CNS2TrustedContext oTarget)
        {
            return false;
        }
        #endregion comparison 

        public string AuthorizationName
        {
            get
            {
                return m_sAuthorizationName;
            }
            set
            {
                m_sAuthorizationName = value;
            }
        }

        public string DefaultRole
        {
            get
            {
                return m_DefaultRole;
            }
            set
            {
                m_DefaultRole = value;
            }
        }

        public bool Enable
        {
            get
            {
                return m_bEnable;
            }
            set
            {
                m_bEnable = value;
            }
        }

        /// <summary>
        /// Takes the base node result first, then ORs NonEqual_AlterNeeds into it when any of the
        /// three shared fields differs, keeping whatever flags the base reported.
        /// </summary>
        protected override CNSNode.InnerCompareStatusInd CompareProperties(ICNSNode iNodeTarget, CNSNode.InnerCompareModifierInd indCompareModifier)
        {
            var tc = iNodeTarget as CNS2TrustedContext;

            if (tc == null)
                throw new ArgumentException("Wrong type.", "iNodeTarget");

            CNSNode.InnerCompareStatusInd iResult = base.CompareProperties(iNodeTarget, indCompareModifier);

            if (
                tc.m_sAuthorizationName != m_sAuthorizationName
                || tc.m_DefaultRole != m_DefaultRole
                || tc.m_bEnable != m_bEnable
                )
                iResult |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;

            return iResult;
        }

        public override SQLObject ItemType
        {
            get { return SQLObject.Authentication; }
        }

        /// <summary>
        /// Copies the base node state before the type check, so a wrong-typed target already holds
        /// that copy when ArgumentException is thrown.
        /// </summary>
        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            CNS2TrustedContext ItemTarget = iNodeTarget as CNS2TrustedContext;

            if (ItemTarget == null)
                throw new ArgumentException("Wrong type.", "iNodeTarget");
            ItemTarget.Enable = m_bEnable;
            ItemTarget.DefaultRole = m_DefaultRole;
            ItemTarget.AuthorizationName = m_sAuthorizationName;
        }
    }

    /// <summary>
    /// LUW variant: users and attributes are structs, so list copies duplicate them and
    /// List.Contains compares them field by field through default struct equality.
    /// </summary>
    [DataContract]
    [KnownType(typeof(CNS2TrustedContextAttribute))]
    [KnownType(typeof(CNS2TrustedContectUser))]
            public class CNS2TrustedContext_LUW : CNS2TrustedContext
            {
                /// <summary>
                /// Replaced wholesale by the Users setter and by CopyTo, so code holding the old
                /// list reference will not see later changes.
                /// </summary>
                [DataMember]
                private List<CNS2TrustedContectUser> m_Users=new List<CNS2TrustedContectUser>();
                [DataMember]
                private List<CNS2TrustedContextAttribute> m_Attributes=new List<CNS2TrustedContextAttribute>();
                #region comparison
                public override bool NeedAlterTo(ICNSNode newState)
                {
                    if (base.NeedAlterTo(newState)) return true;
                    return this.NeedAlterTo((CNS2TrustedContext_LUW)newState);
                }
                /// <summary>
                /// Treats the lists as unordered: equal counts plus every target item found in this
                /// list means no alter. Example: this [A,B] against target [B,A] gives false;
                /// against target [A,C] it gives true once C is not found.
                /// </summary>
                private bool NeedAlterTo(CNS2TrustedContext_LUW oNodeTarget)
                {
                    if (oNodeTarget.m_Users.Count != this.m_Users.Count
                        || oNodeTarget.m_Attributes.Count != this.m_Attributes.Count)
                        return true;
                    foreach (var attr in oNodeTarget.m_Attributes)
                        if(!this.m_Attributes.Contains(attr)) return true;
                    foreach (var user in oNodeTarget.m_Users)
                        if (!this.m_Users.Contains(user)) return true;
                    return false;
                }
                #endregion comparison
                public List<CNS2TrustedContectUser> Users
                {
                    get
                    {
                        return m_Users;
                    }
                    set
                    {
                        m_Users = value;
                    }
                }

                public List<CNS2TrustedContextAttribute> Attributes
                {
                    get
                    {
                        return m_Attributes;
                    }
                    set
                    {
                        m_Attributes = value;
                    }
                }

                public override DBInd DBType
                {
                    get { return DBInd.LUW; }
                }

                /// <summary>
                /// Both contexts must have at least one attribute: the product of the counts is
                /// zero when either list is empty, e.g. 3 × 0 = 0, and ArgumentNullException is
                /// then thrown before any comparison. The rest mirrors NeedAlterTo but ORs
                /// NonEqual_AlterNeeds into the base result instead of returning early.
                /// </summary>
                protected override CNSNode.InnerCompareStatusInd CompareProperties(ICNSNode iNodeTarget, CNSNode.InnerCompareModifierInd indCompareModifier)
                {
                    var cube = iNodeTarget as CNS2TrustedContext_LUW;

                    if (cube == null)
                        throw new ArgumentException("Wrong type.", "iNodeTarget");

                    if ((cube.m_Attributes.Count * this.m_Attributes.Count)==0)
                        throw new ArgumentNullException(GetType().FullName, "TrustedContext must consist one or more attributes.");

                    CNSNode.InnerCompareStatusInd iResult = base.CompareProperties(iNodeTarget, indCompareModifier);

                    if (cube.m_Users.Count != this.m_Users.Count 
                        || cube.m_Attributes.Count != this.m_Attributes.Count)
                        iResult |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;

                    foreach (var attr in cube.m_Attributes)
                        if (!this.m_Attributes.Contains(attr)) iResult |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;

                    foreach (var user in cube.m_Users)
                        if (!this.m_Users.Contains(user)) iResult |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;

                    return iResult;
                }

                /// <summary>
                /// Gives the target new lists filled from this one; because the elements are
                /// structs, the target gets its own copies of every user and attribute.
                /// </summary>
                public override void CopyTo(ICNSNode iNodeTarget)
                {
                    base.CopyTo(iNodeTarget);
                    var TrCont = iNodeTarget as CNS2TrustedContext_LUW;

                    if (TrCont == null)
                        throw new ArgumentException("Wrong type.", "iNodeTarget");
                    TrCont.m_Users = new List<CNS2TrustedContectUser>();
                    TrCont.m_Users.AddRange(this.m_Users);
                    TrCont.Attributes = new List<CNS2TrustedContextAttribute>();
                    TrCont.Attributes.AddRange(this.m_Attributes);
                }


                /// <summary>
                /// Name, value and authentication setting of one attribute; with no Equals of its
                /// own, List.Contains matches only when all three strings are equal.
                /// </summary>
                [DataContract]
                public struct CNS2TrustedContextAttribute
                {
                    [DataMember]
                    private string s_Name;
                    [DataMember]
                    private string s_Value;
                    [DataMember]
                    private string s_Authenticate;

                    public string Name
                    {
                        get
                        {
                            return s_Name;
                        }
                        set
                        {
                            s_Name = value;
                        }
                    }

                    public string Value
                    {
                        get
                        {
                            return s_Value;
                        }
                        set
                        {
                            s_Value = value;
                        }
                    }

                    public string Authenticate
                    {
                        get
                        {
                            return s_Authenticate;
                        }
                        set
                        {
                            s_Authenticate = value;
                        }
                    }
                }


                /// <summary>
                /// LUW user entry; Contains matches only when grantor, authorization id, its type
                /// character, the authenticate flag and role are all equal.
                /// </summary>
                [DataContract]
                public struct CNS2TrustedContectUser
                {
                    [DataMember]
                    private string s_Grantor;
                    [DataMember]
                    private string s_AuthID;
                    [DataMember]
                    private char m_AuthIdType;
                    [DataMember]
                    private bool m_bAutenticate;
                    [DataMember]
                    private string s_Role;

                    public string AuthID
                    {
                        get
                        {
                            return s_AuthID;
                        }
                        set
                        {
                            s_AuthID = value;
                        }
                    }

                    public string Role
                    {
                        get
                        {
                            return s_Role;
                        }
                        set
                        {
                            s_Role = value;
                        }
                    }

                    public string Grantor
                    {
                        get
                        {
                            return s_Grantor;
                        }
                        set
                        {
                            s_Grantor = value;
                        }
                    }

                    public char AuthIdType
                    {
                        get
                        {
                            return m_AuthIdType;
                        }
                        set
                        {
                            m_AuthIdType = value;
                        }
                    }

                    public bool Authenticate
                    {
                        get
                        {
                            return m_bAutenticate;
                        }
                        set
                        {
                            m_bAutenticate = value;
                        }
                    }
                }
            }

    /// <summary>
    /// z/OS variant: adds role-ownership, security label, public and authentication settings. Its
    /// member declarations refer to the nested user class and attribute struct declared inside this
    /// class, not to the LUW types.
    /// </summary>
    [DataContract]
    public class CNS2TrustedContext_ZOS : CNS2TrustedContext
    {
        [DataMember]
        private bool m_bWithRoleAsObjectOwner;
        [DataMember]
        private string m_sDefaultSecurityLabel=null;
        [DataMember]
        private bool m_bAllowPublic;
        [DataMember]
        private bool m_bWithAuthentication;
        /// <summary>
        /// Both lists default to empty; CompareProperties and NeedRecreateTo read the first
        /// attribute on each side, so each list needs at least one attribute by then.
        /// </summary>
        [DataMember]
        private List<CNS2TrustedContectUser> m_Users = new List<CNS2TrustedContectUser>();
        [DataMember]
        private List<CNS2TrustedContextAttribute> m_Attributes = new List<CNS2TrustedContextAttribute>();
        #region comparison
        public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState)) return true;
            return this.NeedAlterTo((CNS2TrustedContext_ZOS)newState);
        }
        /// <summary>
        /// Same unordered list rule as LUW plus the four z/OS settings; Users.Contains uses the
        /// user class's IEquatable Equals, so two separate user objects with equal values match.
        /// </summary>
        private bool NeedAlterTo(CNS2TrustedContext_ZOS oNodeTarget)
        {
            if (oNodeTarget.AllowPublic != this.AllowPublic
                || oNodeTarget.DefaultSecurityLabel != this.DefaultSecurityLabel
                || oNodeTarget.WithAuthentication != this.WithAuthentication
                || oNodeTarget.WithRoleAsObjectOwner != this.WithRoleAsObjectOwner
                || oNodeTarget.Users.Count != Users.Count
                || oNodeTarget.m_Attributes.Count != m_Attributes.Count)
                return true;
            foreach (var attr in oNodeTarget.m_Attributes)
                if (!m_Attributes.Contains(attr)) return true;
            foreach (var user in oNodeTarget.Users)
                if (!Users.Contains(user)) return true;
            return false;
        }
        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState)) return true;
            return NeedRecreateTo((CNS2TrustedContext_ZOS)newState);
        }
        /// <summary>
        /// Indexes element 0 of both attribute lists. Recreation is needed when exactly one side's
        /// first attribute is named JOBNAME, e.g. this JOBNAME and target ENCRYPTION gives true ^
        /// false = true; both JOBNAME or neither gives false.
        /// </summary>
        private bool NeedRecreateTo(CNS2TrustedContext_ZOS oNodeTarget)
        {
            if ((Attributes[0].Name == "JOBNAME") ^ (oNodeTarget.Attributes[0].Name == "JOBNAME")) return true;
            return false;
        }
        #endregion comparison
        public bool WithRoleAsObjectOwner
        {
            get
            {
                return m_bWithRoleAsObjectOwner;
            }
            set
            {
                m_bWithRoleAsObjectOwner = value;
            }
        }

        public string DefaultSecurityLabel
        {
            get
            {
                return m_sDefaultSecurityLabel;
            }
            set
            {
                m_sDefaultSecurityLabel = value;
            }
        }

        /// <summary>
        /// Returns the value of the first attribute named exactly ENCRYPTION (case-sensitive
        /// ordinal compare), or null when there is none.
        /// </summary>
        public string AttributesEncription
        {
            get
            {
                foreach (var attr in Attributes)
                    if (attr.Name == "ENCRYPTION") return attr.Value;
                return null;
            }
        }
        public bool AllowPublic
        {
            get
            {
                return m_bAllowPublic;
            }
            set
            {
                m_bAllowPublic = value;
            }
        }

        public bool WithAuthentication
        {
            get
            {
                return m_bWithAuthentication;
            }
            set
            {
                m_bWithAuthentication = value;
            }
        }

        public List<CNS2TrustedContectUser> Users
        {
            get
            {
                return m_Users;
            }
            set
            {
                m_Users = value;
            }
        }

        public List<CNS2TrustedContextAttribute> Attributes
        {
            get
            {
                return m_Attributes;
            }
            set
            {
                m_Attributes = value;
            }
        }

        /// <summary>
        /// Linear scan by AuthId with ordinal equality; returns the first matching position, or -1
        /// when no user matches or the list is empty.
        /// </summary>
        public int IndexOfUserByAuthID(string AuthID)
        {
            for (int nIndex = 0; nIndex < Users.Count; nIndex++)
                if (Users[nIndex].AuthId == AuthID) return nIndex;
            return -1;
        }

        /// <summary>
        /// Checks run in a fixed order: a wrong type throws ArgumentException, an empty attribute
        /// list on either side throws ArgumentNullException, and a JOBNAME mismatch on the first
        /// attribute returns NonEqual_RecreationNeeds alone, without the base result or any alter
        /// flag. Only then are the base result and the alter checks combined.
        /// </summary>
        protected override CNSNode.InnerCompareStatusInd CompareProperties(ICNSNode iNodeTarget, CNSNode.InnerCompareModifierInd indCompareModifier)
        {
            var cube = iNodeTarget as CNS2TrustedContext_ZOS;

            if (cube == null)
                throw new ArgumentException("Wrong type.", "iNodeTarget");

            if ((cube.m_Attributes.Count * this.m_Attributes.Count) == 0)
                throw new ArgumentNullException(GetType().FullName, "TrustedContext must consist one or more attributes.");

            if ((Attributes[0].Name == "JOBNAME") ^ (cube.Attributes[0].Name == "JOBNAME"))
                return CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;

            CNSNode.InnerCompareStatusInd iResult = base.CompareProperties(iNodeTarget, indCompareModifier);


            // A difference in any z/OS setting or list count ORs in NonEqual_AlterNeeds; each
            // target item missing from this context ORs it in again, which leaves the same single
            // flag set.
            if (cube.AllowPublic != this.AllowPublic
                || cube.DefaultSecurityLabel != this.DefaultSecurityLabel
                || cube.WithAuthentication != this.WithAuthentication
                || cube.WithRoleAsObjectOwner != this.WithRoleAsObjectOwner
                || cube.Users.Count != Users.Count
                || cube.m_Attributes.Count != m_Attributes.Count)
            iResult |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;

            foreach (var attr in cube.m_Attributes)
                if (!m_Attributes.Contains(attr)) iResult |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;

            foreach (var user in cube.Users)
                if (!Users.Contains(user)) iResult |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;

            return iResult;
        }

        public override DBInd DBType
        {
            get { return DBInd.ZOS; }
        }

        /// <summary>
        /// Users are rebuilt as new objects copying AuthId, Authenticate, Role, SecurityLabel and
        /// UseProfile, so changing a user on the target leaves the source untouched, and null
        /// entries stay null. Attributes are structs and are copied by value.
        /// </summary>
        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            var trCont = iNodeTarget as CNS2TrustedContext_ZOS;

            if (trCont == null)
                throw new ArgumentException("Wrong type.", "iNodeTarget");
            trCont.AllowPublic = this.AllowPublic;
            trCont.WithAuthentication = this.WithAuthentication;
            trCont.WithRoleAsObjectOwner = this.WithRoleAsObjectOwner;
            trCont.DefaultSecurityLabel = this.DefaultSecurityLabel;
            trCont.Users = new List<CNS2TrustedContectUser>();
            trCont.Users.AddRange(this.Users.Select(u => u == null ? null : new CNS2TrustedContectUser
            {
                AuthId = u.AuthId,
                Authenticate = u.Authenticate,
                Role = u.Role,
                SecurityLabel = u.SecurityLabel,
                UseProfile = u.UseProfile
            }));
            trCont.Attributes = new List<CNS2TrustedContextAttribute>();
            trCont.Attributes.AddRange(this.m_Attributes);
        }

        /// <summary>
        /// Reference type compared by value through IEquatable; it does not override object.Equals
        /// or GetHashCode, so value equality applies only where IEquatable is used, as in
        /// List.Contains.
        /// </summary>
        public class CNS2TrustedContectUser : IEquatable<CNS2TrustedContectUser>
        {
            public string AuthId
            {
                get;
                set;
            }

            public bool Authenticate
            {
                get;
                set;
            }
            public string Role
            {
                get;
                set;
            }

            public string SecurityLabel
            {
                get;
                set;
            }

            public bool UseProfile
            {
                get;
                set;
            }

            /// <summary>
            /// Joins the name and the options with one space. Example: AuthId U1 with UseProfile
            /// false, no role or label and Authenticate true gives quote(U1) + " WITH
            /// AUTHENTICATION".
            /// </summary>
            public string ScriptCreate(Func<string,string> quote)
            {
                return string.Format("{0} {1}", GetName(quote), GetUseOptionsString(quote));
            }
            /// <summary>
            /// With UseProfile set, the quoted AuthId is prefixed by EXTERNAL SECURITY PROFILE;
            /// otherwise only the quoted AuthId is returned.
            /// </summary>
            public string GetName(Func<string, string> quote)
            {
                return UseProfile ? "EXTERNAL SECURITY PROFILE " + quote(AuthId) : quote(AuthId);
            }
            /// <summary>
            /// Each part is built with a leading space and the authentication part is always
            /// present, so Substring(1) only drops that first space. Example: Role R, no label,
            /// Authenticate false builds " ROLE " + quote(R) + " WITHOUT AUTHENTICATION" and
            /// returns it without the leading space. Role is tested after quoting, SecurityLabel
            /// before.
            /// </summary>
            public string GetUseOptionsString(Func<string, string> quote)
            {
                return string.Format("{0}{1}{2}", 
                    string.IsNullOrEmpty(quote(Role)) ? "" : " ROLE " + quote(Role),
                    string.IsNullOrEmpty(SecurityLabel) ? "" : " SECURITY LABEL " + quote(SecurityLabel),
                    string.Format(" WITH{0} AUTHENTICATION", Authenticate ? "" : "OUT")).Substring(1);
            }

            /// <summary>
            /// Value equality over all five properties, with strings compared ordinally; other must
            /// not be null, since its members are read directly.
            /// </summary>
            public bool Equals(CNS2TrustedContectUser other)
            {
                return this.Authenticate == other.Authenticate
                    && this.AuthId == other.AuthId
                    && this.Role == other.Role
                    && this.SecurityLabel == other.SecurityLabel
                    && this.UseProfile == other.UseProfile;
            }
        }
        /// <summary>
        /// Plain name and value pair; List.Contains compares instances through default struct
        /// equality, so both strings must match.
        /// </summary>
        public struct CNS2TrustedContextAttribute
        {
            private string s_Name;
            private string s_Value;

            public string Name
            {
                get
                {
                    return s_Name;
                }
                set
                {
                    s_Name = value;
                }
            }

            public string Value
            {
                get
                {
                    return s_Value;
                }
                set
                {
                    s_Value = value;
                }
            }
        }
    }

}
