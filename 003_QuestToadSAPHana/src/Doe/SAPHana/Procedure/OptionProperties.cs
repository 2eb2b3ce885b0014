/*
 * Holds the option settings for a procedure as property-grid items, whose attributes supply the
 * grid's names, categories, order and descriptions. The schema and view lists are created lazily
 * from the connection captured at construction, and are then cached. DefaultSchema is also
 * resolved lazily: it takes the parser's schema when the schema list contains it, and the first
 * schema otherwise. PropertyFilter ties the items together, so that dependent items drop out while
 * the flags they rely on are off.
 */
using System;
using System.Linq;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SAPHana.Trl.SAPHana.Procedure;
using Quest.Toad.SAPHana.Trl.SAPHana.Scheme;
using Quest.Toad.SAPHana.Trl.SAPHana.View;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Procedure
{
    public sealed class OptionProperties : GlobalizedObject
    {
        readonly Db.IConnection connection;

        readonly ITrl trl;

        Procedure_Security security;

        Procedure_Language language;

        bool useDefaultSchema;

        ITrl defaultSchema;

        ITrl schemaList;

        ITrl viewList;

        string resultView;

        bool readSQLData;

        bool useResultView;

        /// <summary>
        /// Starts with UseDefaultSchema true, so PropertyFilter filters DefaultSchema out until the
        /// user clears that flag.
        /// </summary>
        public OptionProperties(ITrl trl)
        {
            this.trl = trl;
            connection = trl.Connection;

            UseDefaultSchema = true;
        }

        [GlobalizedName("Language")]
        [GlobalizedCategory("General")]
        [PropertyOrder(1)]
        [GlobalizedDescription("Defines the programming language used in the procedure. It is good practice to define the language in all procedure definitions.")]
        public Procedure_Language Language
        {
            get { return language; }
            set { language = value; }
        }

        [GlobalizedName("Security")]
        [GlobalizedCategory("General")]
        [PropertyOrder(2)]
        [GlobalizedDescription("Specifies the security mode of the procedure.")]
        public Procedure_Security Security
        {
            get { return security; }
            set { security = value; }
        }

        [GlobalizedName("Use current schema")]
        [GlobalizedCategory("General")]
        [PropertyOrder(3)]
        [GlobalizedDescription("Specifies the schema for unqualified objects in the procedure body. If nothing is specified, then the current_schema of the session is used.")]
        [PropertyChange(true)]
        public bool UseDefaultSchema
        {
            get { return useDefaultSchema; }
            set { useDefaultSchema = value; }
        }

        [TrlEditor("SchemaList", TrlDisplayType.Name)]
        [Required(typeof(TrlEditor))]
        [System.ComponentModel.Editor(typeof(RequiredEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("Default schema")]
        [GlobalizedCategory("General")]
        [PropertyOrder(4)]
        [GlobalizedDescription("Select default schema.")]
        public ITrl DefaultSchema
        {
            get
            {
                // Resolves only when no schema is set and the list is non-empty; with an empty
                // list the getter returns null.
                if (defaultSchema == null && SchemaList.GetTrls().Count > 0)
                {
                    // SingleOrDefault throws if two list entries share the parser's schema name.
                    // Example: with parser schema SALES in the list, SALES is chosen; if SALES is
                    // absent, the first list entry is chosen.
                    defaultSchema = SchemaList.GetTrls().Where(x => x.Name == trl.Parser.Schema).SingleOrDefault();
                    if (defaultSchema == null)
                    {
                        defaultSchema = SchemaList.GetTrls()[0];
                    }
                }
                return defaultSchema;
            }
            set
            {
                // The update event fires only when the reference changes, so assigning the current
                // schema again raises nothing. Assigning null makes the next get resolve the
                // schema again.
                if (defaultSchema != value)
                {
                    defaultSchema = value;
                    OnPropertiesUpdated(this, new EventArgs());
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        public ITrl SchemaList
        {
            get
            {
                // Built once, from the connection taken from the trl in the constructor.
                if (schemaList == null)
                {
                    schemaList = new SchemaListTrl(connection);
                }
                return schemaList;
            }
        }

        [GlobalizedName("Read SQL data")]
        [GlobalizedCategory("General")]
        [PropertyOrder(5)]
        [GlobalizedDescription("Marks the procedure as being read-only, side-effect free i.e. the procedure does not make modifications to the database data or its structure")]
        [PropertyChange(true)]
        public bool ReadSQLData
        {
            get { return readSQLData; }
            set { readSQLData = value; }
        }

        [GlobalizedName("Use result view")]
        [GlobalizedCategory("General")]
        [PropertyOrder(6)]
        [GlobalizedDescription("Specifies the result view to be used as the output of a read-only procedure.")]
        [PropertyChange(true)]
        public bool UseResultView
        {
            get { return useResultView; }
            set { useResultView = value; }
        }

        [GlobalizedName("Result View Name")]
        [GlobalizedCategory("General")]
        [PropertyOrder(7)]
        [GlobalizedDescription("Specifies the result view to be used as the output of a read-only procedure.")]
        public string ResultView
        {
            get { return resultView; }
            set { resultView = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public ITrl ViewList
        {
            get
            {
                if (viewList == null)
                {
                    // Uses the parser's schema at first access only; the cached list is not
                    // rebuilt if that schema changes later.
                    viewList = new ViewListTrl(trl.Parser.Schema, connection);
                }
                return viewList;
            }
        }

        protected override bool PropertyFilter(System.ComponentModel.PropertyDescriptor oProp)
        {
            // Returns false to filter a property out. Example: with ReadSQLData false, both
            // UseResultView and ResultView are excluded, even while UseResultView is true.
            switch (oProp.Name)
            {
                case "UseResultView":
                    return (ReadSQLData) ? true : false;
                case "ResultView":
                    return (UseResultView) ? ReadSQLData : false;
                case "DefaultSchema":
                    return (UseDefaultSchema) ? false : true;
            }
            // Every property not named above always passes.
            return true;
        }

        /// <summary>
        /// Returns a new instance with constructor defaults for the same trl, so none of the
        /// current settings carry over.
        /// </summary>
        public object Clone()
        {
            return new OptionProperties(trl);
        }
    }
}
