using System;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.CodeAnalysis.Text;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.UDDT;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Util;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Scheme;

namespace Quest.Toad.SAP.Trl.ASE.Datatype
{
	/// <summary>
	/// Describes one datatype. Its name comes from the parser location, and the list classes supply
	/// the variable flag, precision, scale, type code and user-type order. DataType renders the
	/// type as SQL text. CanSetIdentity classifies the type by name alone. IsLobType first looks
	/// the name up once in the schema's user-defined datatype list, so an alias can resolve to its
	/// base type.
	/// </summary>
	public sealed class DataTypeTrl : ObjectTrl 
    {
        #region fields
        private bool _variablelength = false;
        /// <summary>
        /// No constructor sets the length, so a variable type renders as "(20)" unless Length is
        /// assigned.
        /// </summary>
        private int _length = 20;
        private int? _precision = null;
        private int? _scale = null;
        private bool _isUserType = false;
        /// <summary>
        /// Marks that the user-type lookup has run; a null result is cached too, so later calls
        /// check Name directly.
        /// </summary>
        private bool baseTypeNameSet = false;
        private string baseTypeName;
        private int _type = -1;
        private int _usertypeOrder = -1;
       
        #endregion

        #region Constructors
        public DataTypeTrl(String database, string datatype, IConnection conn, bool variableLength, int? precision, int? scale, bool isUserType, int type, int usertypeOrder)
            : base(TrlStrings.CreateNewStringTrl(typeof(DataTypeTrl), database, datatype, null, null, conn), conn)
        {
            _variablelength = variableLength;
            _precision = precision;
            _scale = scale;
            _isUserType = isUserType;
            _type = type;
            _usertypeOrder = usertypeOrder;
        }

        #endregion

        #region ObjectTrl Overrides
        public bool VariableLength
        {
            get { return _variablelength; }
        }

        public int? Precision
        {
            get { return _precision; }
            set { _precision = value; }
        }
        public int? Scale
        {
            get { return _scale; }
            set { _scale = value; }
        }
        public int Length
        {
            get { return _length; }
            set { _length = value; }
        }

        public int Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public int UsertypeOrder
        {
            get { return _usertypeOrder; }
            set { _usertypeOrder = value; }
        }

        public bool IsUserType
        {
            get { return _isUserType; }
        }

        /// <summary>
        /// The match is case-insensitive on integer names plus "numeric"; for example, decimal
        /// returns false.
        /// </summary>
        public bool CanSetIdentity
        {
            get
            {
                if (Name.Equals("bigint", StringComparison.InvariantCultureIgnoreCase) ||
                    Name.Equals("int", StringComparison.InvariantCultureIgnoreCase) ||
                    Name.Equals("integer", StringComparison.InvariantCultureIgnoreCase) ||
                    Name.Equals("smallint", StringComparison.InvariantCultureIgnoreCase) ||
                    Name.Equals("tinyint", StringComparison.InvariantCultureIgnoreCase) ||
                    Name.Equals("ubigint", StringComparison.InvariantCultureIgnoreCase) ||
                    Name.Equals("uint", StringComparison.InvariantCultureIgnoreCase) ||
                    Name.Equals("usmallint", StringComparison.InvariantCultureIgnoreCase) ||
                    Name.Equals("numeric", StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
                return false;
            }
        }

        #endregion ObjectTrl Overrides
      
        #region BaseSqlTrl Members

        public override string Name
        {
            get { return Parser.DatabaseObject; }
        }

        public string DataType
        {
            get
            {
                // Precision and scale together take priority: numeric with 30 and 6 gives
                // "numeric(30, 6)". Precision without scale is ignored, and variable varchar with
                // the default length gives "varchar(20)".
                String s = Parser.DatabaseObject;
                if (_precision != null && _scale != null)
                {
                    return s + "(" + _precision + ", " + _scale + ")";
                }
                else
                {
                    if (_variablelength)
                    {
                        return s + "(" + _length.ToString() + ")";
                    }
                    return s;
                }
            }
        }

        public bool IsLobType
        {
            get
            {
                // The first call loads the user-defined datatype list and matches on an exact,
                // case-sensitive name; when nothing matches, baseTypeName stays null.
                if (!baseTypeNameSet)
                {
                    baseTypeNameSet = true;
                    var udtTrl = new UserDefinedDatatypeListTrl(Parser.Schema, Connection);
                    var currentTrl = udtTrl.GetTrls().Find(param => param.Name == Name);
                    baseTypeName = ((UserDefinedDatatypeTrl)currentTrl)?.BaseType;
                }
                // A user type based on text, image or unitext counts as LOB, as does a type with
                // one of those names itself; the comparison ignores case.
                var checkName = (baseTypeName != null ? baseTypeName : Name);
                if (checkName.Equals("text", StringComparison.InvariantCultureIgnoreCase) ||
                    checkName.Equals("image", StringComparison.InvariantCultureIgnoreCase) || (checkName.Equals("unitext",
                                                                                                                StringComparison
                                                                                                                    .
                                                                                                                    InvariantCultureIgnoreCase)))
                {
                    return true;
                }
                return false;
            }
        }

        public override string ToString()
        {
            return Name;
        }


        #endregion
        #region ITrlImages Members

        public override int ImageIndex
        {
            get { return (int)TrlIds.Datatype; }
        }

        #endregion

    }
}
