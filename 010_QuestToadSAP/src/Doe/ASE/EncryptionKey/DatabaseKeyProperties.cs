/*
 * Holds the options for creating or altering a database encryption key as an object for a property
 * grid. The globalized attributes give each property its label, category, order and help text, and
 * PropertyFilter decides which properties are shown. The public constructor takes dual control and
 * the owner from an existing encryption key node. Clone goes through the protected constructor,
 * which looks the owner up again by name in the clone's own user list. The user list is built
 * lazily from the node's schema and connection the first time it is read.
 */
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SAP.Trl.ASE.User;
using System;
using System.ComponentModel;
using System.Linq;
using Quest.Toad.SAP.Trl.ASE.Login;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe.ASE.EncryptionKey
{
	public class DatabaseKeyProperties : GlobalizedObject, ICloneable
	{
		/// <summary>
		/// These are on/off options shown through UseMasterKey, KeyLength and InitVectorRandom;
		/// _keyLength is only a flag and holds no length value.
		/// </summary>
		private bool _useMasterKey, _keyLength, _initVector;
		private DualControlEnum _dualControl;
		private string _masterPassword;
		/// <summary>
		/// While this is true, PropertyFilter hides the three creation options.
		/// </summary>
		private bool _isAlter;
		private ITrl _owner;
		/// <summary>
		/// Created on the first read of UserList and then reused, so every owner lookup on this
		/// object after that uses the same list instance.
		/// </summary>
		private UserListTrl _userList;
		private ITrl _trl;
		private string _dualMasterPassword;
		/// <summary>
		/// For an encryption key node, dual control follows the key's IsDualControl flag, and the
		/// owner is the user whose name equals the key's owner, or null if no name matches. For any
		/// other node, the owner defaults to the first user in the list, or null when the list is
		/// empty. The other option fields keep their type defaults.
		/// </summary>
		public DatabaseKeyProperties(ITrl trl)
		{
			_trl = trl;
			var encryptionKeyTrl = trl as Trl.ASE.EncryptionKey.EncryptionKeyTrl;
			if (encryptionKeyTrl != null)
			{
				_dualControl = encryptionKeyTrl.EncryptionKeyData.IsDualControl ? DualControlEnum.DualControl : DualControlEnum.NoDualControl;
				 _owner = UserList.GetTrls().SingleOrDefault(s => s.Name == encryptionKeyTrl.EncryptionKeyData.Owner);
			}
			else
			{
				_owner = UserList.GetTrls().FirstOrDefault();
			}
		}

		/// <summary>
		/// Used by Clone. The owner object passed in is not stored; the user with the same name is
		/// looked up in this instance's user list instead. The owner ends up null when trl or owner
		/// is null, or when no name matches.
		/// </summary>
		protected DatabaseKeyProperties(ITrl trl, bool useMasterKey, bool keyLength, bool initVector, DualControlEnum dualControl, string masterPassword, bool isAlter, ITrl owner)
		{
			_trl = trl;
			_useMasterKey = useMasterKey;
			_keyLength = keyLength;
			_initVector = initVector;
			_dualControl = dualControl;
			_masterPassword = masterPassword;
			_isAlter = isAlter;
			_owner = _trl != null && owner != null ? UserList.GetTrls().SingleOrDefault(s => s.Name == owner.Name) : null;
		}

		[GlobalizedName("Master key password")]
		[GlobalizedCategory("Options")]
		[PropertyOrder(1)]
		[GlobalizedDescription("Master password which will be set for session.")]
		[PasswordPropertyText(true)]
		public string MasterPassword { get { return _masterPassword; } set { _masterPassword = value; } }

		[GlobalizedName("Use master key")]
		[GlobalizedCategory("Options")]
		[PropertyOrder(2)]
		[GlobalizedDescription("True if the master key is used for encryption of the created key, otherwise false.")]
		public bool UseMasterKey { get { return _useMasterKey; } set { _useMasterKey = value; } }

		[GlobalizedName("Key length")]
		[GlobalizedCategory("Options")]
		[PropertyOrder(3)]
		[GlobalizedDescription("Use key_lenght parameter.\nNOTE: The only valid length for a database encryption key is 256; you see an error message if you use any other size.")]
		public bool KeyLength { get { return _keyLength; } set { _keyLength = value; } }

		[GlobalizedName("Init vector random")]
		[GlobalizedCategory("Options")]
		[PropertyOrder(4)]
		[GlobalizedDescription("Specifies use of an initialization vector during encryption. When an initialization vector is used by the encryption algorithm, the cipher text of two identical pieces of plain text are different, which prevents a cryptanalyst from detecting patterns of data.Use an initialization vector to increase the security of your data.")]
		public bool InitVectorRandom { get { return _initVector; } set { _initVector = value; } }

		[GlobalizedName("Dual control")]
		[GlobalizedCategory("Options")]
		[PropertyOrder(5)]
		[GlobalizedDescription("Indicates whether the new key must be encrypted using dual controls. By default, dual control is not configured. Both the master key and dual master key must exist in the master database to use dual control.")]
		[PropertyChange(true)]
		public DualControlEnum DualControl { get { return _dualControl; } set { _dualControl = value; } }

		/// <summary>
		/// Hidden from the grid, but it changes which options PropertyFilter shows.
		/// </summary>
		[Browsable(false)]
		public bool IsAlter { get { return _isAlter; } set { _isAlter = value; } }

		/// <summary>
		/// The editor takes its choices from the UserList property and displays each user by name.
		/// </summary>
		[TrlEditor("UserList", TrlDisplayType.Name)]
		[Editor(typeof(TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[GlobalizedName("Owner")]
		[GlobalizedCategory("Options")]
		[PropertyOrder(7)]
		[GlobalizedDescription("Owner of the encryption key")]
		public ITrl Owner { get { return _owner; } set { _owner = value; } }

		[Browsable(false)]
		public ITrl UserList
		{
			get
			{
				// Returns null, and builds nothing, while no node has been set.
				if (_userList == null && _trl != null)
					_userList = new UserListTrl(_trl.Parser.Schema, _trl.Connection);
				return _userList;
			}
		}

		[GlobalizedName("Dual Master key password")]
		[GlobalizedCategory("Options")]
		[PropertyOrder(6)]
		[GlobalizedDescription("Master password which will be set for session.")]
		[PasswordPropertyText(true)]
		public string DualMasterPassword { get { return _dualMasterPassword; } set { _dualMasterPassword = value; } }

		/// <summary>
		/// DualMasterPassword is copied onto the clone after construction.
		/// </summary>
		public object Clone()
		{
			// The clone shares _trl but builds its own user list, because _userList is not passed
			// on.
			var clone = new DatabaseKeyProperties(_trl, _useMasterKey, _keyLength, _initVector, _dualControl, _masterPassword, _isAlter, _owner);
			clone._dualMasterPassword = _dualMasterPassword;
			return clone;
		}

		/// <summary>
		/// Called for each property descriptor to decide whether it is visible. DualMasterPassword
		/// appears only when dual control is selected, and the three creation options are hidden in
		/// alter mode; every other property falls back to the base rule. For example, with
		/// NoDualControl and IsAlter set to true, DualMasterPassword, KeyLength, InitVectorRandom
		/// and UseMasterKey are all hidden.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			var name = oProp.Name;
			switch (name)
			{
				case "DualMasterPassword":
					return _dualControl == DualControlEnum.DualControl;
				case "KeyLength":
				case "InitVectorRandom":
				case "UseMasterKey":
					return !_isAlter;
			}
			return base.PropertyFilter(oProp);
		}
	}
}
