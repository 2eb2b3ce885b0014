/*
 * Pairs one user name with a flag for the Create permission on a dbspace; both values can be read
 * and replaced after construction.
 */
namespace Quest.Toad.SAP.Doe.SA.DBSpace
{
    using System.Windows.Forms;

    using DevExpress.XtraEditors.Controls;
    
    using Quest.Toad;
    using Quest.Toad.Controls;
    using Quest.Toad.Db;
    using Quest.Toad.Doe;
    using Quest.Toad.SAP;
    using Quest.Toad.SAP.Doe.Base;
    using Quest.Toad.SAP.Trl.SA.DBSpaces;
    using Quest.Toad.SAP.Util;
    using Quest.Toad.SAP.Doe.SA.DBSpace;
    using Quest.Toad.Util;
    
    using FastData;

    /// <summary>
    /// Permissions list.
    /// </summary>
    public sealed class PermissionsItem
    {
        private string _userName;
        private bool _allowCreate;

        /// <summary>
        /// Stores both values as given, without checks, so a null user name is kept.
        /// </summary>
        public PermissionsItem(string userName, bool allowCreate)
        {
            this._userName = userName;
            this._allowCreate = allowCreate;
        }

        /// <summary>
        /// Get/Set User name.
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public string UserName
        {
            get { return this._userName; }
            // Replaces the name without validation.
            set { this._userName = value; }
        }

        /// <summary>
        /// Get/Set Allow create permission.
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool AllowCreate
        {
            get { return this._allowCreate; }
            // Replaces the flag; no other state depends on it here.
            set { this._allowCreate = value; }
        }
    }
}
