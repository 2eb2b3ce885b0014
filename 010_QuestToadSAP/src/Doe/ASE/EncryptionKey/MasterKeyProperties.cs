/*
 * Holds the options for creating or altering a master encryption key and presents them in a
 * property grid with globalized names, categories and ordering. The public constructor keeps a
 * _trl source and builds a UserListTrl from its parser schema and connection, selecting the first
 * user as the default. PropertyFilter decides which properties are shown from the current
 * AlterOption, ForAutomaticStartup and DropPurpose values. ForceReadOnly locks Dual once IsAlter
 * is set. Clone passes every field value to the protected constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.SAP.Trl.ASE.User;

namespace Quest.Toad.SAP.Doe.ASE.EncryptionKey
{
    public class MasterKeyProperties : GlobalizedObject, ICloneable
    {
        private bool _dualMaster;
        private string _password;
        private AlterMasterKeyEnum _alterOption;
        private bool _forAutomaticStartup;
        private bool _forRecovery;
        private DropPurposeEnum _dropPurpose;
        private ITrl _trl;
        /// <summary>
        /// Backs both User and Owner, so setting either one changes the other.
        /// </summary>
        private ITrl _user;
        private UserListTrl _userList;
        private string _changePassword;
        private bool _isAlter;

        public MasterKeyProperties(ITrl trl) : base()
        {
            _password = string.Empty;
            _dualMaster = false;
            _trl = trl;
            _alterOption = AlterMasterKeyEnum.None;
            _forAutomaticStartup = false;
            _forRecovery = false;
            _dropPurpose = DropPurposeEnum.ForUser;


            // Reading UserList here builds the list at once. If the list has no entries, _user
            // stays null until something sets User or Owner.
            if (((UserListTrl)UserList).GetTrlCount() > 0)
            {
                _user = (((UserListTrl)UserList).GetTrls())[0];
            }

            _changePassword = string.Empty;
            _isAlter = false;
        }


        /// <summary>
        /// Used only by Clone. It assigns fields directly, so it does not query or rebuild the user
        /// list.
        /// </summary>
        protected MasterKeyProperties(bool dualMaster, string password, AlterMasterKeyEnum alterOption, bool forAutomaticStartup,
            bool forRecovery, DropPurposeEnum dropPurpose, ITrl trl, ITrl user, UserListTrl userList, string changePassword, bool isAlter)
        {
            _dualMaster = dualMaster;
            _password = password;
            _alterOption = alterOption;
            _forAutomaticStartup = forAutomaticStartup;
            _forRecovery = forRecovery;
            _dropPurpose = dropPurpose;
            _trl = trl;
            _user = user;
            _userList = userList;
            _changePassword = changePassword;
            _isAlter = isAlter;
        }

        [GlobalizedName("Dual master key"),
        GlobalizedCategory("Options"),
        PropertyOrder(1),
        GlobalizedDescription("True if the key is dual, otherwise false.")]
        public bool Dual
        {
            get { return _dualMaster; }
            set { _dualMaster = value; }
        }

        [GlobalizedName("Password"),
        GlobalizedCategory("Options"),
        PropertyOrder(2),
         GlobalizedDescription("Password for master key."),
        PasswordPropertyText(true)]
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        [GlobalizedName("Alter option"),
        GlobalizedCategory("Other alter options"),
        PropertyOrder(1),
        GlobalizedDescription("Select desired action"),
        PropertyChange(true)]
        public AlterMasterKeyEnum AlterOption
        {
            get { return _alterOption; }
            set { _alterOption = value; }
        }

        [GlobalizedName("For automatic startup"),
        GlobalizedCategory("Other alter options"),
        PropertyOrder(2),
        GlobalizedDescription("Select desired action"),
        PropertyChange(true)]
        public bool ForAutomaticStartup
        {
            get { return _forAutomaticStartup; }
            set { _forAutomaticStartup = value; }
        }

        [GlobalizedName("For recovery"),
        GlobalizedCategory("Other alter options"),
        PropertyOrder(4),
        GlobalizedDescription("Indicates that the key copy is to be used to recover the master key in case the password is lost.")]
        public bool ForRecovery
        {
            get { return _forRecovery; }
            set { _forRecovery = value; }
        }

        /// <summary>
        /// DropPurpose shares order 2 with ForAutomaticStartup, but the filter never shows both at
        /// once. DropPurpose appears only for DropEncryption, and ForAutomaticStartup only for
        /// AddEncryption or ModifyEncryption.
        /// </summary>
        [GlobalizedName("Drop encryption purpose"),
        GlobalizedCategory("Other alter options"),
        PropertyOrder(2),
        GlobalizedDescription("Select which encryption should be droped"),
        PropertyChange(true)]
        public DropPurposeEnum DropPurpose
        {
            get { return _dropPurpose; }
            set { _dropPurpose = value; }
        }

        [GlobalizedName("For user"),
       GlobalizedCategory("Other alter options"),
       PropertyOrder(3),
       TrlEditor("UserList", TrlDisplayType.NameOnly),
       Editor(typeof(TrlEditor), typeof(UITypeEditor)),
       GlobalizedDescription("For which user the altering is done")]
        public ITrl User
        {
            get { return _user; }
            set { _user = value; }
        }

        /// <summary>
        /// Owner appears only for ModifyOwner, and User never does, so at most one of these two
        /// views of _user is shown.
        /// </summary>
        [GlobalizedName("Owner"),
        GlobalizedCategory("Other alter options"),
        PropertyOrder(3),
        TrlEditor("UserList", TrlDisplayType.NameOnly),
        Editor(typeof(TrlEditor), typeof(UITypeEditor)),
        GlobalizedDescription("Changes the key’s owner to the specified user")]
        public ITrl Owner
        {
            get { return _user; }
            set { _user = value; }
        }

        /// <summary>
        /// Built on first read and cached afterwards. The "UserList" name in the TrlEditor
        /// attributes on User and Owner refers to this property.
        /// </summary>
        [Browsable(false)]
        public ITrl UserList
        {
            get
            {
                if (_userList == null)
                {
                    _userList = new UserListTrl(_trl.Parser.Schema, _trl.Connection);
                }

                return _userList;
            }
        }

        /// <summary>
        /// A separate value from Password, although it uses the same display name. It is placed
        /// under "Other alter options" and shown by the filter for add, modify, regenerate and
        /// recover actions.
        /// </summary>
        [GlobalizedName("Password"),
        GlobalizedCategory("Other alter options"),
        PropertyOrder(2),
        GlobalizedDescription("Specify new password"),
        PasswordPropertyText(true)]
        public string ChangePassword
        {
            get { return _changePassword; }
            set { _changePassword = value; }
        }

        [Browsable(false)]
        [PropertyChange(true)]
        public bool IsAlter
        {
            get { return _isAlter; }
            set { _isAlter = value; }
        }

        /// <summary>
        /// Returns a new instance through the protected constructor. An already built user list is
        /// reused, so it does not trigger a new lookup.
        /// </summary>
        public object Clone()
        {
            return new MasterKeyProperties(_dualMaster, _password, _alterOption, _forAutomaticStartup,
                _forRecovery, _dropPurpose, _trl, _user, _userList, _changePassword, _isAlter);
        }

        /// <summary>
        /// Switches on the property name. For AddEncryption with ForAutomaticStartup true, this
        /// gives true for Password and ForAutomaticStartup, and false for ForRecovery, User and
        /// ChangePassword.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {
                case "Password":
                    // False only for DropEncryption and ModifyOwner, so Password is offered for
                    // every other option, including None.
                    return (AlterOption != AlterMasterKeyEnum.DropEncryption
                        && AlterOption != AlterMasterKeyEnum.ModifyOwner);
                case "ForAutomaticStartup":
                    return (AlterOption == AlterMasterKeyEnum.AddEncryption
                        || AlterOption == AlterMasterKeyEnum.ModifyEncryption);
                case "ForRecovery":
                    // The two terms differ only in the option, so both require ForAutomaticStartup
                    // to be false.
                    return ((AlterOption == AlterMasterKeyEnum.AddEncryption && !ForAutomaticStartup)
                        || (AlterOption == AlterMasterKeyEnum.ModifyEncryption && !ForAutomaticStartup));
                case "DropPurpose":
                    return (AlterOption == AlterMasterKeyEnum.DropEncryption);
                case "User":
                    // For AddEncryption, User shows only when the key is not for automatic
                    // startup. For DropEncryption, it shows only when DropPurpose is ForUser, the
                    // value set by the public constructor.
                    return ((AlterOption == AlterMasterKeyEnum.AddEncryption && !ForAutomaticStartup)
                        || (AlterOption == AlterMasterKeyEnum.DropEncryption && DropPurpose == DropPurposeEnum.ForUser));
                case "Owner":
                    return (AlterOption == AlterMasterKeyEnum.ModifyOwner);
                case "ChangePassword":
                    // RegenerateKey and RecoverEncryption show ChangePassword whatever the value
                    // of ForAutomaticStartup.
                    return (AlterOption == AlterMasterKeyEnum.AddEncryption && !ForAutomaticStartup)
                        || (AlterOption == AlterMasterKeyEnum.ModifyEncryption && !ForAutomaticStartup)
                        || AlterOption == AlterMasterKeyEnum.RegenerateKey || AlterOption == AlterMasterKeyEnum.RecoverEncryption;
            }


            // Properties not named above, such as Dual, AlterOption and IsAlter, fall through to
            // the base class rule.
            return base.PropertyFilter(oProp);
        }


        /// <summary>
        /// Only Dual can be forced read-only, and only while IsAlter is true. Every other property
        /// returns false here.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {
                case "Dual":
                    return _isAlter;
            }
            return false;
        }

    }
}
