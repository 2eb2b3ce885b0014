using System.Web.Script.Serialization;

namespace Quest.Toad.SAP
{
	using Trl;

	/// <summary>
	/// SybaseTrlParser derived from TrlParser for any additional parameters we need to parse from our TRL
	/// </summary>
	/// <remarks>
	/// Used to store UID field
	/// </remarks>
	public sealed class SybaseTrlParser : TrlParser
	{
		/// <summary>
		/// Filled by the BaseTrl setter and read by its getter; _port becomes 0 when the port text
		/// does not parse.
		/// </summary>
		private string _hostName;
		private string _user;
		private string _engine;
		private string _database;
		private int _port;

		public SybaseTrlParser(ITrl trl)
			: base(trl)
		{ }

		public SybaseTrlParser(string trl)
			: base(trl)
		{ }

		public SybaseTrlParser()
			: base()
		{ }

		public override string BaseTrl
		{
			get
			{
				if( !string.IsNullOrEmpty( _user ) )
				{
					if( !string.IsNullOrEmpty( _engine ) && !string.IsNullOrEmpty( _database ) )
					{
						return SCHEME_TYPE + "://" + Encode( _user ) + "@" + Encode( _hostName ) + ":" + Encode( _port ) + ":" + Encode( _engine ) + ":" + Encode( _database );
					}
					return SCHEME_TYPE + "://" + Encode( _user ) + "@" + Encode( _hostName ) + ":" + Encode( _port );
				}
				return SCHEME_TYPE + "://" + Encode( _hostName ) + ":" + Encode( _port );
			}
			set
			{
				if( !string.IsNullOrEmpty( value ) )
				{
					var val = value;
					// The scheme and "://" are dropped; an "@" in the rest marks a leading user
					// part.
					int pos = value.IndexOf( "://" );
					val = val.Substring( pos + 3 );
					pos = val.IndexOf( "@" );
					if( pos >= 0 )
					{
						_user = Decode( val.Substring( 0, pos ) );
						// The remainder is decoded as a whole, then split on colons, e.g.
						// srv:5000:eng:db gives host srv, port 5000, engine eng and database db.
						// Fields beyond those present keep their earlier values.
						string _hostName_Port_Engine_Database = Decode( val.Substring( pos + 1 ) );
						string[] parts = _hostName_Port_Engine_Database.Split(':');
						if( parts.Length >= 1 )
						{
							_hostName = parts[0];
						}

						if( parts.Length > 1 )
						{
							int.TryParse( parts[1], out _port );
						}

						if( parts.Length > 2 )
						{
							_engine = parts[2];
						}

						if( parts.Length > 3 )
						{
							_database = parts[3];
						}
					}
					else
					{
						// With no "@" the user is cleared, so the getter emits only the host and
						// port.
						_user = string.Empty;
						string _hostName_Port_Engine_Database = Decode( val );
						string[] parts = _hostName_Port_Engine_Database.Split(':');
						if( parts.Length >= 1 )
						{
							_hostName = parts[0];
						}

						if( parts.Length > 1 )
						{
							int.TryParse( parts[1], out _port );
						}

						if( parts.Length > 2 )
						{
							_engine = parts[2];
						}

						if( parts.Length > 3 )
						{
							_database = parts[3];
						}
					}
				}
				else
				{
					// A null or empty value clears only the user and host; port, engine and
					// database keep their values.
					_user = string.Empty;
					_hostName = string.Empty;
				}
			}
		}

		public string SCHEME_TYPE { get; set; }

		public string HostName
		{
			get
			{
				return _hostName;
			}
			set
			{
				_hostName = value;
			}
		}

		public int Port
		{
			get
			{
				return _port;
			}
			set
			{
				_port = value;
			}
		}

		public string User
		{
			get
			{
				return _user;
			}
			set
			{
				_user = value;
			}
		}

		public string Engine
		{
			get
			{
				return _engine;
			}
			set
			{
				_engine = value;
			}
		}

		public string Database
		{
			get
			{
				return _database;
			}
			set
			{
				_database = value;
			}
		}

		public string Owner
		{
			get
			{
				if( base.Extra != null && base.Extra.Length > 0 )
				{
					return base.Extra[0];
				}
				return string.Empty;
			}
		}

		public T ExtraData<T>() where T : new()
		{
			// The second Extra entry holds JSON for T. With fewer than two entries a new T is
			// returned, which is why T needs new().
			if( base.Extra != null && base.Extra.Length >= 2 )
			{
				var serializer = new JavaScriptSerializer();
				return serializer.Deserialize<T>( Decode( base.Extra[1] ) );
			}
			else
			{
				return new T();
			}
		}

		public static string JSONSerializeObject( object T )
		{
			var serializer = new JavaScriptSerializer();
			// Null is replaced by an empty object, so the JSON is {} rather than null before
			// encoding.
			return Encode( serializer.Serialize( T == null ? new object() : T ) );
		}

		public static T JSONDeSerializeObject<T>( string json )
		{
			var serializer = new JavaScriptSerializer();
			return serializer.Deserialize<T>( Decode( json ) );
		}

		/// <summary>
		/// check and add quotes to the string, if not exists
		/// </summary>
		public static string Quote( string val )
		{
			if( !string.IsNullOrEmpty( val ) )
			{
				// Only a leading quote is checked, so a value like "abc is returned unchanged.
				if( val.StartsWith( "\"" ) )
				{
					return val;
				}
				return string.Format( "\"{0}\"", val );
			}
			return val;
		}

		/// <summary>
		/// check and remove quotes from the string, if exists
		/// </summary>
		public static string Unquote( string val )
		{
			if( !string.IsNullOrEmpty( val ) && val.StartsWith( "\"" ) && val.EndsWith( "\"" ) && val.Length >= 2 )
			{
				return val.Substring( 1, val.Length - 2 );
			}
			return val;
		}
	}
}
