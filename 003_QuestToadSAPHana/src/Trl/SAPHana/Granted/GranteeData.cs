using System;
using Quest.Toad.SAPHana.Util;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Granted
{
    using Quest.FastData;

    /// <summary>
    /// Type of the grantee, which could USER or ROLE
    /// </summary>
    public enum GranteeType
    { USER,ROLE };

    /// <summary>
    /// Data object for user/role grantees
    /// </summary>
    public sealed class GranteeData : TrlEntityData
    {
        /// <summary>
        /// Runs only when IsGrantable is set to true, including when it was already true.
        /// </summary>
        public Action GrantableChangedToTrue { get; set; }

        public GranteeData()
        {
        }

        public GranteeData(FastRow row)
        {
            // Enum.Parse throws unless the Type column holds exactly USER or ROLE, with matching
            // case.
            Type = (GranteeType)Enum.Parse(typeof(GranteeType), GetStringFromFastRow(row, "Type"));
            Name = GetStringFromFastRow(row, "Name");
            // Only the exact text "TRUE" counts as grantable.
            IsGrantable = GetStringFromFastRow(row, "is_grantable") == "TRUE";
            Creator = GetStringFromFastRow(row, "creator");
        }

        /// <summary>
        /// Type of grantee
        /// </summary>
        public GranteeType Type { get; set; }

        /// <summary>
        /// Name of grantee
        /// </summary>
        public string Name { get; set; }

        private bool isGrantable;
        /// <summary>
        /// Is Grantable
        /// </summary>
        public bool IsGrantable
        {
            get { return isGrantable; }
            set
            {
                isGrantable = value;
                // Uses non-short-circuit &, so value is read even when no handler is set; the call
                // itself only happens when both are true.
                if (GrantableChangedToTrue != null & value)
                {
                    GrantableChangedToTrue();
                }
            }
        }

        public string Creator { get; set; }


        public bool CreatedBySysRepo
        {
            // Compares the creator with "_SYS_REPO" exactly, case sensitive.
            get { return Creator == "_SYS_REPO"; }
        }
    }
}
