using System;
using Quest.Toad.Trl;

namespace Quest.Toad.Odbc
{
    public sealed class OdbcTrlParser : TrlParser
    {
        #region Member variables

        private string hostName;
        private string user;

        #endregion

		public OdbcTrlParser(ITrl trl) : base(trl)
		{ }
		public OdbcTrlParser(string trl) : base(trl)
		{}
		public OdbcTrlParser() : base()
		{}
  
        #region Property BaseTrl

        /// <summary>
        /// Parse base parameters from Trl string.
        /// </summary>
        public override string BaseTrl
        {
            get
            {
                if (!string.IsNullOrEmpty(user))
                    return (SCHEME_TYPE + "://" + TrlParser.Encode(user) + "@" + TrlParser.Encode(hostName));
                return (SCHEME_TYPE + "://" + TrlParser.Encode(hostName));
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    string str = value;
                    int index = value.IndexOf("://");
                    str = str.Substring(index+3);
                    index = str.IndexOf("@");
                    if (index >= 0)
                    {
                        user = TrlParser.Decode(str.Substring(0, index));
                        hostName = TrlParser.Decode(str.Substring(index + 1));
                    }
                    else
                    {
                        user = string.Empty;
                        hostName = TrlParser.Decode(str);
                    }
                }
                else
                {
                    user = string.Empty;
                    hostName = string.Empty;
                }
            }
        }

        public string SCHEME_TYPE { get; set; }

		public string HostName
		{
			get { return hostName; }
			set { hostName = value; }
		}

        public string User
        {
            get { return user; }
            set { user = value; }
        }
        #endregion

		#region Quote/Unquote
		/// <summary>
		/// A value that already starts with a quote is returned unchanged, even without a closing
		/// quote; null and empty pass through.
		/// </summary>
		public static string Quote(string val)
		{
			if (!String.IsNullOrEmpty(val))
			{
				if (val.StartsWith("\""))
					return val;

				return String.Format("\"{0}\"", val);
			}
			return val;
		}

		/// <summary>
		/// Strips one pair only when both ends are quotes, so "\"a\"" becomes "a"; a single lone
		/// quote is returned as is.
		/// </summary>
		public static string Unquote(string val)
		{
			if (!String.IsNullOrEmpty(val) &&
				val.StartsWith("\"") && val.EndsWith("\"") && val.Length >= 2)
			{
				return val.Substring(1, val.Length - 2);
			}
			return val;
		}
		#endregion
    }
}
