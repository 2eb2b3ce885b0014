/*
 * Holds one attribute of a structured type: its name, inheritance flag, meta type and the
 * DBTypeOptions that describe its data type. The read-only properties derive their values from
 * those options and return empty or false when no options are set. GetDefinitionClause renders the
 * attribute as a DDL fragment.
 */
using System.Windows.Forms;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Doe.StructuredType
{
	public sealed class AttributeProperties
	{
        private DBTypeOptions m_typeOptions;

        /// <summary>
        /// Leaves TypeOptions null; the derived properties handle that, but GetDefinitionClause
        /// requires TypeOptions to be set first.
        /// </summary>
        public AttributeProperties()
        {
        }

        public AttributeProperties(string name, DBTypeOptions options)
        {
            Name = name;
            m_typeOptions = options;            
        }

		public string Name
		{
			get;
			set;
		}

        public DBTypeOptions TypeOptions
        {
            get { return m_typeOptions; }
            set { m_typeOptions = value; }
        }

        public bool IsInherited
        {
            get;
            set;
        }

        public string TypeExpression
        {
            get
            {
                if (m_typeOptions == null)
                    return string.Empty;
                return m_typeOptions.TypeExpression;
            }
        }

        public bool IsLogged
        {
            get
            {
                if (m_typeOptions == null)
                    return false;
                // Only an explicit Yes counts; No and Unknown both give false.
                return m_typeOptions.IsLogged == BoolOptionValues.Yes;
            }
        }

        public bool IsCompact
        {
            get
            {
                if (m_typeOptions == null)
                    return false;
                return m_typeOptions.IsCompact == BoolOptionValues.Yes;
            }
        }

        public string MetaType { get; set; }

        public string GetDefinitionClause()
        {
            // Each tri-state option adds a keyword only when it is Yes or No; Unknown adds
            // nothing. For example, Name ADDR, TypeExpression VARCHAR(20), not a reference,
            // IsLogged Yes, IsCompact Unknown and an empty DataLinkExpression give "ADDR
            // VARCHAR(20) LOGGED".
            var _definition =
                string.Format("{0} {1}{2}{3}{4}{5}", Name,
                    m_typeOptions.IsReference ? " REF" : string.Empty,
                    m_typeOptions.IsReference? string.Format("({0})", m_typeOptions.TypeExpression) : m_typeOptions.TypeExpression,
                    m_typeOptions.IsLogged == BoolOptionValues.Yes ? " LOGGED" : m_typeOptions.IsLogged == BoolOptionValues.No ? " NOT LOGGED" : string.Empty,
                    m_typeOptions.IsCompact == BoolOptionValues.Yes ? " COMPACT" : m_typeOptions.IsCompact == BoolOptionValues.No ? " NOT COMPACT" : string.Empty,
                    m_typeOptions.DataLinkExpression);
            return _definition;
        }
	}
}
