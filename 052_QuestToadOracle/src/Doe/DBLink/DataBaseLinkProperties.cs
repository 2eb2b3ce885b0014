/*
 * Holds the editable state of a database link for a property grid and turns it into DDL text. When
 * altering or copying, the constructor fills an original DataBaseLinkInfo from the first row of
 * the link's data, then clones it into the current info that every property reads and writes. The
 * original stays as loaded for the DROP statement and for change detection. The constructor also
 * gathers user@host and host strings from the open connections for the host editor's list.
 * PropertyFilter hides credential rows that the current toggles make irrelevant.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;

using Quest.FastData;
using Quest.Toad.Doe.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Oracle.Trl.DBLinks;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Doe.DBLink
{
    public sealed class DataBaseLinkProperties : GlobalizedObject
	{
		#region Private Members

        #region Constants

		private const string PUBLIC              = "PUBLIC";
		private const string CURRENT_USER        = "CURRENT_USER";
            
        #endregion 

        /// <summary>
        /// Taken from the global current connection rather than the TRL's connection.
        /// </summary>
        private bool _isDBA;

        /// <summary>
        /// Values as loaded; GetDropDataBaseLinkCommand uses its owner flag and name, and the
        /// command builders compare against it.
        /// </summary>
        private DataBaseLinkInfo _origLinkInfo;

        /// <summary>
        /// Working copy behind every grid property.
        /// </summary>
        private DataBaseLinkInfo _currLinkInfo;

        private FastTable        _trlData;

        /// <summary>
        /// List for the host editor: sorted distinct user@host strings followed by sorted distinct
        /// host names. It stays null when there is no connection collection.
        /// </summary>
        private ArrayList        _dataBaseStringsColl;

        private ActionType       _currAction;

		#endregion

		#region Constructor
		public DataBaseLinkProperties(DBLinkInfoTrl trl,ActionType action)
		{
            _currAction = action;
            
            this.InitProperties(trl);
		}
		#endregion

		#region Init properties
		
		/// <summary>
		/// Returns false for a null TRL or one without a table; the original info then keeps its
		/// defaults.
		/// </summary>
		private bool LoadTrlInfo(DBLinkInfoTrl trl)
		{
			if(trl == null)
            { 
                return false;
            }

            _trlData = trl.FastTable;
			
            return _trlData != null;
		}

		private void InitProperties(DBLinkInfoTrl trl)
		{
            _origLinkInfo = new DataBaseLinkInfo();
            
            OracleToadConnection conn = Global.CurrentConnection as OracleToadConnection;
				
			_isDBA = conn.IsDba;

            if (ActionType.isAlter == _currAction || 
                ActionType.isCreateLike == _currAction)
            {
                if (this.LoadTrlInfo(trl))
                {
                    // Columns used: 0 owner, 1 link name, 2 host, 3 user. A non-string host or
                    // user, such as a database null, becomes empty.
                    FastRow orcretiveDataBaseLinkFastRow = _trlData.Rows[0];

                    _origLinkInfo._linkOwner = orcretiveDataBaseLinkFastRow.ItemArray[0] as string;

                    if (_origLinkInfo._linkOwner != null)
                    {
                        // An owner equal to PUBLIC after upper-casing marks a public link.
                        _origLinkInfo._isPublic = _origLinkInfo._linkOwner.ToUpper().Equals(PUBLIC) ? true : false;
                    }

                    // Only altering takes the name, quoted through DoeUtils.QuoteSql; a
                    // create-like copy leaves the name for the user to enter.
                    if (ActionType.isAlter == _currAction)
                    {
                        _origLinkInfo._dbLinkName = orcretiveDataBaseLinkFastRow.ItemArray[1] as string;
                        _origLinkInfo._dbLinkName = DoeUtils.QuoteSql(_origLinkInfo._dbLinkName);
                    }

                    _origLinkInfo._hostName = orcretiveDataBaseLinkFastRow.ItemArray[2] is string ? (string)orcretiveDataBaseLinkFastRow.ItemArray[2] : String.Empty;
                    _origLinkInfo._userName = orcretiveDataBaseLinkFastRow.ItemArray[3] is string ? (string)orcretiveDataBaseLinkFastRow.ItemArray[3] : String.Empty;

                    // An exact, case-sensitive CURRENT_USER becomes the connect-to-current flag
                    // with a blank user name.
                    if (_origLinkInfo._userName.Equals(CURRENT_USER))
                    {
                        _origLinkInfo._connectToCurrent = true;
                        _origLinkInfo._userName = String.Empty;
                    }

                    // The loaded password is always empty and must be typed again.
                    _origLinkInfo._password = String.Empty;
                }
            }

            // Cloned so that grid edits change only the current copy.
            _currLinkInfo = (DataBaseLinkInfo)_origLinkInfo.Clone();
			
            this.LoadConnectionsList();          
		}

		private void LoadConnectionsList()
		{
            var connectionCollection = Global.Connections;
            
            if (null == connectionCollection)
            {
                return;
            }
            
            // Example: connections A@DB1, B@DB1 and A@DB2 give "A@DB1, A@DB2, B@DB1, DB1, DB2".
            _dataBaseStringsColl = new ArrayList(connectionCollection.Count);

			ArrayList dataBaseColl = new ArrayList(connectionCollection.Count);
            
            foreach (Quest.Toad.Db.Connection conn in connectionCollection)
            {
				StringBuilder connString = new StringBuilder(conn.ConnectOptions.UserName);
				
                connString.Append("@");
                connString.Append(conn.ConnectOptions.HostName);

                if (!_dataBaseStringsColl.Contains(connString.ToString()))
                {
                    _dataBaseStringsColl.Add(connString.ToString());
                }

                if (!dataBaseColl.Contains(conn.ConnectOptions.HostName))
                {
                    dataBaseColl.Add(conn.ConnectOptions.HostName);
                }
            }
            
            _dataBaseStringsColl.Sort();
            dataBaseColl.Sort();  
            _dataBaseStringsColl.AddRange(dataBaseColl);
		}

		#endregion

		#region Properties

		[Browsable(false)]
        public string DataBaseLinkName
		{
			get { return _currLinkInfo._dbLinkName; }
            set
            {
                _currLinkInfo._dbLinkName = value;
            }
		}

		[PropertyOrder(1)]
		[GlobalizedCategory("Authentication")]
		[GlobalizedName("Make this a public link")]
		public bool IsPublicDataBaseLink
		{
			get { return _currLinkInfo._isPublic; }
			set
			{
                _currLinkInfo._isPublic = value;
			}
		}

		[PropertyOrder(2)]
		[GlobalizedCategory("Authentication")]
		[GlobalizedName("Make this a shared link")]
        [PropertyChange(true)]
        public bool IsSharedDataBaseLink
		{
			get { return _currLinkInfo._isShared; }
			set
			{
                _currLinkInfo._isShared = value;

                if (_currLinkInfo._isShared)
                {
                    // Turning shared on clears both authenticated fields; turning it off keeps
                    // them.
                    _currLinkInfo._authenticatedPwd = _currLinkInfo._authenticatedUser = String.Empty;
                }
			}
		}

		[PropertyOrder(3)]
		[GlobalizedCategory("Authentication")]
        [PropertyChange(true)]
        [GlobalizedName("Use current session User/Password")]
        public bool UseCurrentSessionUserAndPassword
		{
            get { return _currLinkInfo._connectToCurrent; }
			set
			{
                _currLinkInfo._connectToCurrent = value;

                if (_currLinkInfo._connectToCurrent)
                {
                    // Turning this on clears user and password, matching PropertyFilter hiding
                    // them.
                    _currLinkInfo._password = _currLinkInfo._userName = String.Empty;
                }
			}
		}

		[PropertyOrder(6)]
		[GlobalizedCategory("General")]
        [GlobalizedName("Database to connect to")]
		[Editor(typeof(DataBaseEditor), typeof(UITypeEditor))]
        public string HostName
		{
			get 
			{
                // Each read publishes this instance's list through the static
                // DataBaseEditor.DataBaseStrings, which the host editor uses.
                DataBaseEditor.DataBaseStrings = _dataBaseStringsColl;

				return _currLinkInfo._hostName; 
			}
			set
			{
                _currLinkInfo._hostName = value.ToString();
			}
		}

		[PropertyOrder(4)]
		[GlobalizedCategory("Authentication")]
		[GlobalizedName("User name for connection")]
		public string UserName
		{
            get { return _currLinkInfo._userName; }
			set
			{
                _currLinkInfo._userName = value;

                // Raises the update notification so dependent views refresh; the
                // authenticated-field setters do not.
                this.OnPropertiesUpdated(this, null);
			}
		}

		[PropertyOrder(5)]
		[GlobalizedCategory("Authentication")]
		[GlobalizedName("Password for connection")]
		[PasswordPropertyText(true)]
		public string Password
		{
			get { return _currLinkInfo._password; }
			set
			{
                _currLinkInfo._password = value;

                this.OnPropertiesUpdated(this, null);
			}
		}

		[PropertyOrder(7)]
		[GlobalizedCategory("Shared options")]
		[GlobalizedName("Authenticated user name")]
		public string AuthenticatedName
		{
			get { return _currLinkInfo._authenticatedUser; }
			set 
			{
                _currLinkInfo._authenticatedUser = value;
			}
		}

		[PropertyOrder(8)]
		[GlobalizedCategory("Shared options")]
		[GlobalizedName("Authenticated user password")]
		[PasswordPropertyText(true)]
		public string AuthenticatePassword
		{
			get { return _currLinkInfo._authenticatedPwd; }
			set 
			{
                _currLinkInfo._authenticatedPwd = value;
			}
		}

        [Browsable(false)]
		public DataBaseLinkInfo CurrentLinkInfo
		{
			get {return _currLinkInfo; }
		}

        [Browsable(false)]
        public DataBaseLinkInfo OriginalLinkInfo
        {
            get { return _origLinkInfo; }
        }

		#endregion

		#region protected

		/// <summary>
		/// No property is forced read-only.
		/// </summary>
		protected override bool ForceReadOnly(PropertyDescriptor oProp)
		{
			return false;
		}

		/// <summary>
		/// Returning false hides a property: user and password are hidden while connecting as the
		/// current user, and the authenticated fields are shown only for shared links. All others
		/// are always shown.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			switch (oProp.Name)
			{
				case "UserName":
				case "Password":
                    return !_currLinkInfo._connectToCurrent;
				case "AuthenticatedName":
				case "AuthenticatePassword":

                    return _currLinkInfo._isShared;

			}

			return true;
		}

		#endregion

		#region public

		public string GetCreateDataBaseLinkCommand(bool execute)
		{
			StringBuilder sb = new StringBuilder(String.Empty);

            // With execute false, both passwords become "<pwd>" in the returned text.
            string pwd = execute ? _currLinkInfo._password : "<pwd>"; 
            
            string authPwd = (execute) ? _currLinkInfo._authenticatedPwd : "<pwd>";

            // For a copy whose current info equals the original under DataBaseLinkInfo's ==
            // operator, the result is empty text.
            if (ActionType.isCreateLike == _currAction && _currLinkInfo == _origLinkInfo)
            {
                return sb.ToString();
            }

			sb.Append("CREATE ");
			
			if (_currLinkInfo._isShared)
			{
				sb.Append("SHARED").Append(" ");
			}

			if (_currLinkInfo._isPublic)
			{
				sb.Append(PUBLIC).Append(" ");
			}

			sb.Append("DATABASE LINK").Append(" ").Append(_currLinkInfo._dbLinkName).Append(Environment.NewLine);

			// The CONNECT TO clause is omitted when the link neither connects as the current user
			// nor has a user name. The CURRENT_USER branch adds no line break, so USING follows on
			// the same line.
			if (_currLinkInfo._connectToCurrent || !string.IsNullOrEmpty(_currLinkInfo._userName))
			{
				sb.Append("CONNECT TO").Append(" ");

                if (_currLinkInfo._connectToCurrent)
                {
                    sb.Append(CURRENT_USER).Append(" ");
                }
                else
                {
                    sb.Append(DoeUtils.QuoteSql(_currLinkInfo._userName)).Append(" ").Append("IDENTIFIED BY").Append(" ");
                    sb.Append(pwd).Append(Environment.NewLine);
                }
			}

			if (_currLinkInfo._isShared)
			{
                sb.Append("AUTHENTICATED BY").Append(" ").Append(DoeUtils.QuoteSql(_currLinkInfo._authenticatedUser)).Append(" ");
                sb.Append("IDENTIFIED BY").Append(" ").Append(authPwd).Append(Environment.NewLine);
            }

            // A host picked as user@host keeps only the second @-separated part, for example
            // "A@DB1" becomes "DB1". This overwrites the current host name, so the change outlasts
            // the call.
            if (_currLinkInfo._hostName.Contains("@"))
            {
                string[] hn = _currLinkInfo._hostName.Split("@".ToCharArray());
                _currLinkInfo._hostName = hn[1];
            }

			// Single quotes are doubled inside the literal: a host O'X becomes 'O''X'.
			sb.Append("USING").Append(" ").Append("'").Append(_currLinkInfo._hostName.Replace("'", "''")).Append("'");
			
            sb.Append(";");

			return sb.ToString();
		}

		/// <summary>
		/// Built from the original info, so it drops the link under its old name and public status
		/// even after edits.
		/// </summary>
		public string GetDropDataBaseLinkCommand()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("DROP").Append(" ");

			if (_origLinkInfo._isPublic)
			{
				sb.Append(PUBLIC).Append(" ");
			}

            sb.Append("DATABASE LINK").Append(" ").Append(_origLinkInfo._dbLinkName).Append(";");

			return sb.ToString();;
		}

		/// <remarks>if value was changed</remarks>
		public string GetAlterDataBaseLinkCommand(bool execute)
		{
            StringBuilder sb = new StringBuilder(String.Empty);

            //Если значение поменялось, ALTER через drop
            if (_origLinkInfo != _currLinkInfo ||
                _origLinkInfo._authenticatedUser != _currLinkInfo._authenticatedUser ||
                _origLinkInfo._authenticatedPwd != _currLinkInfo._authenticatedPwd ||
                _origLinkInfo._connectToCurrent != _currLinkInfo._connectToCurrent)
            {
                sb.AppendLine(this.GetDropDataBaseLinkCommand());
                sb.AppendLine();
                sb.AppendLine(this.GetCreateDataBaseLinkCommand(execute));
            }
            
            return sb.ToString();
		}

		#endregion
    }
}
