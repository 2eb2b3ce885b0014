using System;
using Quest.Toad.Db;
namespace Quest.Toad.DB2.DB
{
    using System.ComponentModel;

    /// <summary>
    /// The DBMethodParam is used to identify Method Parameters.
    /// </summary>
    public sealed class DBMethodParam
    {
        #region Fields
        /// <summary>
        /// Stored as given by the constructor, which skips the trimming the Name setter applies.
        /// </summary>
        private string m_name;
        private DBTypeOptions m_options;
        #endregion

        #region Constructors
        /// <summary>
        /// The Constructor.
        /// </summary>
        public DBMethodParam()
        {
        }

        /// <summary>
        /// Accepts the parameter name and its type options.
        /// </summary>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="options">The type options of the parameter.</param>
        public DBMethodParam(string name, DBTypeOptions options)
        {
            m_name = name;
            m_options = options;
        }
        #endregion
        #region Properties

        /// <summary>
        /// Gets and sets the name property.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            // Trailing blanks are trimmed unless the value is all blanks, which is kept as is. A
            // null value throws here, since TrimEnd is called on it.
            set { m_name = value.TrimEnd().Length > 0 ? value.TrimEnd() : value; }
        }

        /// <summary>
        /// Gets and sets the TypeOptions property.
        /// </summary>
        [Browsable(false)]
        public DBTypeOptions TypeOptions
        {
            get { return m_options; }
            set { m_options = value; }
        }

        /// <summary>
        /// Gets and sets the IsAsLocator property.
        /// </summary>
        public BoolOptionValues IsAsLocator { get; set; }

        /// <summary>
        /// Gets the TypeExpression property.
        /// </summary>
        public string TypeExpression
        {
            get
            {
                // Null options give an empty expression rather than an exception, so callers can
                // always concatenate the result.
                if (m_options != null)
                {
                    return m_options.TypeExpression;
                }
                //In case the user select the datatype as all spaces but all else
                //are valid then Options will be null
                else
                {
                    return string.Empty;
                }
            }
        }
        #endregion
    }
}
