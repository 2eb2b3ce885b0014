/*
 * Defines the abstract contract for SAP HANA index property models: subclasses supply the
 * database, schema, object and index names, the index type, columns and object type, and implement
 * initialization from a trl, the loading hooks, script generation and cloning. The base itself
 * stores only a base trl. Two static helpers read the parent object name and the index name from a
 * trl's parser, treating an IndexTrl differently from any other trl.
 */
using System;
using System.ComponentModel;
using System.Data.Odbc;
using System.Text;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SAPHana.Doe.Common.Enums;
using static Quest.Toad.SAPHana.Doe.SAPHana.Table.TableProperties;
using Quest.Toad.SAPHana.Trl.SAPHana.Index;
using Quest.Toad.Trl;
using Quest.Toad.Doe.Components;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Doe.Base;

namespace Quest.Toad.SAPHana.Doe.SAPHana.FTIndex
{
    /// <summary>
    /// The IndexPropertiesBase is a base class for deriving various SAPHana IndexTypes class implementations.
    ///
    /// The base class implements several methods for initial loading and saving to/from TRL and to/from Database.
    /// </summary>
    public abstract class IndexPropertiesBase : ICloneable
    {
        /// <summary>
        /// The only state the base class holds; reachable through BaseTrl.
        /// </summary>
        private ITrl _baseTrl;

        public abstract string BaseTrlLocation { get; }

        public abstract string Database { get; set; }

        public abstract string ObjectName { get; set; }

        public abstract string ObjectSchema { get; set; }

        public abstract string IndexName { get; set; }

        public abstract EnumIndexType IndexType { get; set; }

        public abstract IndexColumnsList IndexColumns { get; }


        #region Methods

        public abstract void InitializeIndexProperties(ITrl trl, EnumActionType actionType, EnumInitialOptions enumInitialOptions);

        public abstract void OnPropertiesLoaded(ITrl indexTrl);

        public abstract void OnColumnsLoaded(ITrl sqlTrl);

        public abstract void OnInitializationDone(ITrl indexTrl, EnumInitialOptions enumInitialOptions);

        public abstract string GetScript(StringBuilder sbScript, ScriptOptions scriptOptions);

        #endregion Methods

        public abstract ToadObjectType ObjectType { get; set; }

        /// <summary>
        /// Hidden from property grids by Browsable(false).
        /// </summary>
        [Browsable(false)]
        public ITrl BaseTrl
        {
            get { return _baseTrl; }
            set { _baseTrl = value; }
        }

        public abstract object Clone();

        /// <summary>
        /// For an IndexTrl the result is element 2 of the parser's Extra; any other trl yields its
        /// parser's DatabaseObject.
        /// </summary>
        public static string GetIndexParentObjectName(ITrl trl)
        {
            if (trl is IndexTrl indexTrl)
            {
                return indexTrl.Parser.Extra[2];
            }

            return trl.Parser.DatabaseObject;
        }

        /// <summary>
        /// Only an IndexTrl carries an index name; any other trl gives an empty string rather than
        /// null.
        /// </summary>
        public static string GetIndexName(ITrl trl)
        {
            if (trl is IndexTrl indexTrl)
            {
                return indexTrl.Parser.DatabaseObject;
            }

            return string.Empty;
        }
    }
}
