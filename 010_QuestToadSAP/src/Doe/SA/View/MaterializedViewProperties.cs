/*
 * Holds the options for creating a materialized view and presents them in a property grid, using
 * globalized attributes for names, categories, order and descriptions. Assigning Trl queries the
 * connection for the available DB spaces, fills a static list and selects its first entry; the
 * nested StringListConverter offers that list as the only allowed DBSpace values. The free space
 * type and percentage setters keep each other consistent, and ForceReadOnly locks properties
 * according to the free space type and the Enable flags. Clone builds a new instance from the
 * current field values through the private constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms.Design;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SAP.Trl.SA.DBSpaces;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe.SA.View
{
    public class MaterializedViewProperties : GlobalizedObject, ICloneable
    {
        #region Private Members
        private ITrl _trl;
        private string _comment;
        private FreeSpaceEnum _freeSpaceType;
        private int _freeSpacePercentage;
        private bool _enableView;
        private bool _enableViewInOptimization;
        private string _dbSpace;
        /// <summary>
        /// Static, so every instance and the nested converter share one list; each call of the
        /// public constructor replaces it with an empty list.
        /// </summary>
        private static List<string> _dbSpaces;
        private bool _refreshAfterCreate;

        /// <summary>
        /// These three flags default to true and only affect editability through ForceReadOnly;
        /// they are not shown in the grid.
        /// </summary>
        private bool _enableDBSpace = true;
        private bool _enableRefreshAfterCreate = true;
        private bool _enableComment = true;
        #endregion

        /// <summary>
        /// Defaults are view enabled and usable in optimization, default free space with percentage
        /// 10, no refresh after create, and no comment or DB space until Trl is set.
        /// </summary>
        public MaterializedViewProperties()
        {
            _enableView = true;
            _enableViewInOptimization = true;
            _freeSpacePercentage = 10;
            _refreshAfterCreate = false;
            _freeSpaceType = FreeSpaceEnum.Default;
            _dbSpaces = new List<string>();
        }

        /// <summary>
        /// Used only by Clone; the Enable flags are not passed, so a clone starts with all three
        /// set to true.
        /// </summary>
        private MaterializedViewProperties(ITrl trl, string comment, FreeSpaceEnum freeSpaceType, int freeSpacePercentage, bool enableView, bool enableViewInOptimization, string dbSpace, List<string> dbSpaces, bool refreshAfterCreate)
        {
            _trl = trl;
            _comment = comment;
            _freeSpaceType = freeSpaceType;
            _freeSpacePercentage = freeSpacePercentage;
            _enableView = enableView;
            _enableViewInOptimization = enableViewInOptimization;
            _dbSpace = dbSpace;
            _dbSpaces = dbSpaces;
            _refreshAfterCreate = refreshAfterCreate;
        }

        #region Properties
        [GlobalizedName("Comment"), GlobalizedCategory("General"), PropertyOrder(1), GlobalizedDescription("The comment can be included in your generated database documentation. Both HTML and javadoc-style tags are allowed in the comment."), Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public string Comment
        {
            get => _comment;
            set => _comment = value;
        }

        /// <summary>
        /// StringListConverter restricts the value to the names in the shared DB space list.
        /// </summary>
        [GlobalizedName("DB Space"), GlobalizedCategory("General"), PropertyOrder(2), GlobalizedDescription("Specify the dbspace that will be used to store the materialized view."), TypeConverter(typeof(StringListConverter)), PropertyChange(true)]
        public string DBSpace
        {
            get => _dbSpace;
            set => _dbSpace = value;
        }

        [GlobalizedName("Enable view"), GlobalizedCategory("General"), PropertyOrder(3), GlobalizedDescription("Enable the current view. Could be enabled later.")]
        public bool EnableView
        {
            get => _enableView;
            set => _enableView = value;
        }

        [GlobalizedName("Enable optimization"), GlobalizedCategory("General"), PropertyOrder(4), GlobalizedDescription("Enable use of this view in optimization")]
        public bool EnableViewInOptimization
        {
            get => _enableViewInOptimization;
            set => _enableViewInOptimization = value;
        }

        [GlobalizedName("Refresh after create"), GlobalizedCategory("General"), PropertyOrder(5), GlobalizedDescription("Refresh materialized view after creation")]
        public bool RefreshAfterCreate
        {
            get => _refreshAfterCreate;
            set => _refreshAfterCreate = value;
        }

        [GlobalizedName("Type"), GlobalizedCategory("Free space"), PropertyOrder(1), GlobalizedDescription("The free space is used if rows increase in size when the data is updated. If there is no free space in a materialized view page,every increase in the size of a row on thatpage requires the row to be split across multiple pages,causing row fragmentation and possible performance degradation. Note: For Default option 200 bytes will be reserved for each page"), PropertyChange(true)]
        public FreeSpaceEnum FreeSpaceType
        {
            get => _freeSpaceType;
            // Choosing Default resets the percentage to 10, so a later switch back to Percentage
            // starts from the minimum.
            set
            {
                if (value == FreeSpaceEnum.Default)
                {
                    _freeSpacePercentage = 10;
                }

                _freeSpaceType = value;
            }
        }

        [GlobalizedName("Percentage value"), GlobalizedCategory("Free space"), PropertyOrder(2), GlobalizedDescription("Set values between 10 and 100 inclusive.")]
        public int FreeSpacePercentage
        {
            get => _freeSpacePercentage;
            // Clamps to the range 10 to 100 and switches the type to Percentage: 150 stores 100, 5
            // stores 10 and 42 stores 42.
            set
            {
                if (value > 100)
                {
                    _freeSpacePercentage = 100;
                }
                else if (value < 10)
                {
                    _freeSpacePercentage = 10;
                }
                else
                {
                    _freeSpacePercentage = value;
                }

                _freeSpaceType = FreeSpaceEnum.Percentage;
            }
        }
        #endregion

        #region Property Enables/Disables

        /// <summary>
        /// Marked as non-browsable. These fields should not be visible in the property grid
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool EnableDBSpace
        {
            get => _enableDBSpace;
            set => _enableDBSpace = value;
        }

        /// <summary>
        /// Marked as non-browsable. These fields should not be visible in the property grid
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool EnableRefreshAfterCreate
        {
            get => _enableRefreshAfterCreate;
            set => _enableRefreshAfterCreate = value;
        }

        /// <summary>
        /// Marked as non-browsable. These fields should not be visible in the property grid
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool EnableComment
        {
            get => _enableComment;
            set => _enableComment = value;
        }
        #endregion

        /// <summary>
        /// Marked as non-browsable. This field should not be visible in the property grid
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ITrl Trl
        {
            get => _trl;
            // A non-null Trl runs the DB space query on its connection and appends the results to
            // the shared list; a null value only clears the reference.
            set
            {
                _trl = value;

                if (_trl == null)
                {
                    return;
                }

                FastData.FastTable dbSpacesTable = new FastData.FastTable();
                // The SQL text comes from the query definition chosen for the connection's server
                // version.
                FastData.IFastDataAdapter fda = _trl.Connection.Adapter(DBSpaceListTrl.ListDBSpacesForView.Version(_trl.Connection).Sql);
                fda.Fill(dbSpacesTable);

                // Takes the first column of each row as a name; a value that is not a string
                // becomes null.
                var dbSpaces = dbSpacesTable.Rows.Select(x => ((object[])x.ItemArray).First() as string).ToArray();

                // With no rows, the single entry "system" is added and selected.
                if (dbSpaces == null || dbSpaces.Length == 0)
                {
                    _dbSpaces.Add("system");
                    _dbSpace = _dbSpaces.First();
                }
                else
                {
                    foreach (string dbSpace in dbSpaces)
                    {
                        // Null names are skipped, and the first name in the list becomes the
                        // selected DB space.
                        if (dbSpace != null)
                        {
                            _dbSpaces.Add(dbSpace);
                        }
                    }

                    _dbSpace = _dbSpaces.First();
                }
            }
        }

        #region Clone
        public object Clone()
        {
            // Passes the field values straight through; the DB space list argument is the same
            // static list.
            return new MaterializedViewProperties(_trl, _comment, _freeSpaceType, _freeSpacePercentage, _enableView, _enableViewInOptimization, _dbSpace, _dbSpaces, _refreshAfterCreate);
        }
        #endregion

        #region Property Flagging
        /// <summary>
        /// Returns true to force a property read-only: FreeSpacePercentage while the type is
        /// Default, and DBSpace, RefreshAfterCreate or Comment when their Enable flag is false;
        /// every other property stays editable.
        /// </summary>
        protected override bool ForceReadOnly(System.ComponentModel.PropertyDescriptor oProp)
        {
            string name = oProp.Name;

            switch (name)
            {
                case "FreeSpacePercentage":
                    return _freeSpaceType == FreeSpaceEnum.Default;
                case "DBSpace":
                    return !_enableDBSpace;
                case "RefreshAfterCreate":
                    return !_enableRefreshAfterCreate;
                case "Comment":
                    return !_enableComment;
            }

            return false;
        }
        #endregion

        #region Nested Classes
        /// <summary>
        /// Supported and exclusive standard values make the grid show a drop-down that accepts only
        /// the listed names, read from the shared list each time the values are requested.
        /// </summary>
        class StringListConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                return new StandardValuesCollection(_dbSpaces.ToArray());
            }
        }
        #endregion
    }
}
