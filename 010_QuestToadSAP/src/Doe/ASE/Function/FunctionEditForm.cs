/*
 * Builds the CREATE or ALTER FUNCTION script for an ASE function from the editor's inputs: name,
 * owner, database, body, parameters and the return type shown in the property grid. Initialize
 * fills the combos and the return-type properties according to IsCreate or IsAlter. A change of
 * database rebuilds the owner list. GetScript validates the inputs through CheckForErrors and then
 * hands them to AseSqlBuilder. FunctionParameterProperties is a property-grid object for one
 * parameter, showing Length, Precision and Scale only when the chosen data type calls for them.
 */
using System;
using System.ComponentModel;
using System.Text;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.SAP.Trl.ASE.Datatype;
using Quest.Toad.SAP.Trl.ASE.Function;
using Quest.Toad.Trl;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.Notification;

namespace Quest.Toad.SAP.Doe.ASE.Function
{
    public sealed partial class FunctionEditForm : SybaseBaseDoeForm
    {
        public FunctionEditForm()
        {
            InitializeComponent();
            DatabaseType = Global.GetString("Function");
        }

        // -----------------------------------
        // Private
        // -----------------------------------
        private FunctionProperties _properties;

        /// <summary>
        /// Each missing input adds its own ScriptError, so an empty name and an empty body give two
        /// errors. Each error carries the General page and the offending control so the error list
        /// can lead back to the field. Null and empty text both count as missing.
        /// </summary>
        private void CheckForErrors(ScriptInfo script)
        {
            if (string.IsNullOrEmpty(teName.Text))
            {
                var oScriptError = new ScriptError(Global.GetString("Missing function name"),
                    Global.GetString("You need to enter a function name"), doeGeneral, teName);

                script.Errors.Add(oScriptError);
            }

            if (string.IsNullOrEmpty(functionEditControl.Editor.Text))
            {
                var oScriptError = new ScriptError(Global.GetString("Missing function body"),
                    Global.GetString("You need to enter a function body"), doeGeneral, functionEditControl);

                script.Errors.Add(oScriptError);
            }
        }



        // -----------------------------------
        // Protected
        // -----------------------------------
        protected override bool HandleType(ITrl trl)
        {
            if (trl is FunctionTrl)
                return true;

            return base.HandleType(trl);
        }

        protected override void Initialize()
        {
            // The handler is detached while the combos are filled, so SelectItemByName does not
            // fire it on its own. It is called directly below and reattached just before
            // base.Initialize.
            dbCombo.SelectedIndexChanged -= dbCombo_SelectedIndexChanged;

            dbCombo.Trl = new DatabaseListTrl(Connection);
            functionEditControl.Connection = Trl.Connection;
            dbCombo.SelectItemByName(Trl.Parser.Schema);
            // Runs the handler once by hand, with null arguments it never reads, so the owner list
            // exists for the selected database before an owner is picked further down.
            dbCombo_SelectedIndexChanged(null, null);

            functionEditControl.SelectedDatabase = Trl.Parser.Schema;

            functionParametersControl.Trl = Trl;

            // The same FunctionProperties instance is shown in the property grid and passed to the
            // script builder, so grid edits reach the generated SQL.
            _properties = new FunctionProperties(Trl);

            if (IsCreate)
            {
                var cutl = new CurrentUserTrl(Trl.Parser.Schema, Trl.Connection);

                // A new function defaults its owner to the first user returned for the current
                // user of the schema. With no user returned, the owner stays unselected.
                if (cutl.GetTrlCount() > 0)
                {
                    var t = (UserTrl)cutl.GetTrls()[0];
                    ownerCombo.SelectItemByName(t.Name);
                }

                var dutl = (DataTypeListTrl)_properties.DataTypeList;
                // The default return type is the first data type whose name equals "int" exactly,
                // case-sensitive. If none matches, ReturnType keeps whatever FunctionProperties
                // set.
                foreach (DataTypeTrl dt in dutl.GetTrls())
                {
                    if (dt.Name.Equals("int"))
                    {
                        _properties.ReturnType = dt;
                        break;
                    }
                }
            }
            else if (IsAlter)
            {
                teName.Text = Trl.Name;

                // In alter mode the name, owner and database are locked, so the script keeps
                // pointing at the existing function.
                teName.Enabled = ownerCombo.Enabled = dbCombo.Enabled = false;

                ownerCombo.SelectItemByName(((FunctionTrl)Trl).FunctionData.Owner);

                var t = ((FunctionTrl)Trl).GetReturnType();

                _properties.ReturnType = t;
                _properties.Length = t.Length;
                // A missing scale or precision on the stored return type becomes 0 in the grid.
                _properties.Scale = t.Scale.HasValue ? t.Scale.Value : 0;
                _properties.Precision = t.Precision.HasValue ? t.Precision.Value : 0;

                functionEditControl.Editor.Text = ((FunctionTrl)Trl).GetFunctionBody();
            }

            livePropertyGrid1.SelectedObject = _properties;

            dbCombo.SelectedIndexChanged += dbCombo_SelectedIndexChanged;

            // The base initialization runs last, after every control and property has been filled.
            base.Initialize();
        }

        // -----------------------------------
        // Public
        // -----------------------------------
        public override ScriptInfo GetScript()
        {
            var script = new ScriptInfo();
            
            CheckForErrors(script);
            
            var notification = new NotificationInfo(ObjectActivity.Unspecified, Trl);
            
            // With any error, the script holds only the two comment lines and no SQL, and returns
            // early.
            if (script.Errors.Count > 0)
            {
                notification.Append(Global.GetString("-- Errors encountered generating script"));
                notification.Append("\n");
                notification.Append(Global.GetString("-- Select items in the error list to the left"));
                script.NotificationInfo.Add(notification);

                return script;
            }

            // Builds a batch that first switches to the selected database and then emits the
            // function definition. IsAlter chooses between alter and create.
            var aseBuilder = new AseSqlBuilder(Connection) { Batch = true };

            aseBuilder
                .Use(dbCombo.Text)
                .CreateFunction(teName.Text, ownerCombo.Text, functionParametersControl.Parameters, functionEditControl.Editor.Text, _properties, IsAlter);

            notification.Append(aseBuilder.ToString());

            script.NotificationInfo.Add(notification);

            return script;
        }


        // -----------------------------------
        // Private
        // -----------------------------------
        private void dbCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // EditValue holds the selected DatabaseTrl. The owner list is rebuilt for that
            // database, and the editor is pointed at it for name lookups. The previously chosen
            // owner is not reselected here.
            DatabaseTrl ctrl = (DatabaseTrl)dbCombo.EditValue;

            ownerCombo.Trl = new UserListTrl(ctrl.Name, ctrl.Connection);

            functionEditControl.SelectedDatabase = ctrl.Name;

        }


        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion


    }

    #region FunctionParameteProperities
    /// <summary>
    /// Property-grid model for one function parameter. It keeps the trl and its connection to load
    /// the available data types, and holds length, precision and scale together with flags that say
    /// whether each is relevant.
    /// </summary>
    public class FunctionParameterProperties : GlobalizedProperties.GlobalizedObject
    {
        private ITrl dataType;

        private ITrl trl;
        private IConnection connection;

        private int length;
        private int precision;
        private int scale;

        private bool lengthVisible;
        private bool precisionVisible;
        private bool scaleVisible;

        private string parameterName;

        public FunctionParameterProperties(ITrl trl)
        {
            this.trl = trl;
            this.connection = trl.Connection;
        }

        [GlobalizedProperties.GlobalizedName("Name of Parameter")]
        [GlobalizedProperties.GlobalizedCategory(" General")]
        [GlobalizedProperties.PropertyOrder(1)]
        [GlobalizedProperties.GlobalizedDescription("Name of parameter.")]
        [DisplayName("Parameter Name")]
        public string ParameterName
        {
            get { return parameterName; }
            set
            {
                // Ensures a leading '@': "qty" becomes "@qty", while "@qty" is stored as given.
                if (!value.StartsWith("@"))
                {
                    parameterName = "@" + value;
                }
                else
                {
                    parameterName = value;
                }
            }
        }

        [GlobalizedProperties.TrlEditor("DataTypeList", GlobalizedProperties.TrlDisplayType.Name)]
        [GlobalizedProperties.Required(typeof(GlobalizedProperties.TrlEditor))]
        [System.ComponentModel.Editor(typeof(GlobalizedProperties.RequiredEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedProperties.GlobalizedName("Data Type")]
        [GlobalizedProperties.GlobalizedCategory(" General")]
        [GlobalizedProperties.PropertyChange(true)]
        [GlobalizedProperties.PropertyOrder(2)]
        [GlobalizedProperties.GlobalizedDescription("The column data type.")]
        public ITrl DataType
        {
            get
            {
                // The first read with no type chosen defaults to the first entry of the data type
                // list. If the list is empty, the result stays null.
                if (dataType == null)
                {
                    DataTypeListTrl dtl = (DataTypeListTrl)DataTypeList;

                    if (dtl.GetTrls().Count > 0)
                    {
                        dataType = dtl.GetTrls()[0];
                    }
                }

                return dataType;
            }
            set
            {
                // Assigning the same instance does nothing. A new type raises the visibility flags
                // it needs and then notifies listeners so the grid refreshes. PropertyFilter
                // recomputes the flags from the current type anyway.
                if (dataType != value)
                {
                    dataType = value;

                    if (((DataTypeTrl)dataType).VariableLength)
                    {
                        lengthVisible = true;
                    }

                    if (((DataTypeTrl)dataType).Precision.HasValue)
                    {
                        precisionVisible = true;
                    }

                    if (((DataTypeTrl)dataType).Scale.HasValue)
                    {
                        scaleVisible = true;
                    }

                    OnPropertiesUpdated(this, new EventArgs());
                }
            }
        }

        [Browsable(false)]
        public virtual ITrl DataTypeList
        {
            get
            {
                // Every read builds a new DataTypeListTrl from the trl's schema and connection, so
                // results are not cached here.
                return new DataTypeListTrl(trl.Parser.Schema, connection, InitSql.ListDatatypes);
            }
        }

        [GlobalizedProperties.GlobalizedName("Length")]
        [GlobalizedProperties.GlobalizedCategory(" General")]
        [GlobalizedProperties.PropertyOrder(3)]
        [GlobalizedProperties.GlobalizedDescription("The length of the column.")]
        public int Length
        {
            get { return length; }
            set { length = value; }
        }

        [Browsable(false)]
        public bool LengthVisible
        {
            get { return lengthVisible; }
        }

        [GlobalizedProperties.GlobalizedName("Precision")]
        [GlobalizedProperties.GlobalizedCategory(" General")]
        [GlobalizedProperties.PropertyOrder(3)]
        [GlobalizedProperties.GlobalizedDescription("The precision of the column.")]
        public int Precision
        {
            get { return precision; }
            set { precision = value; }
        }

        [Browsable(false)]
        public bool PrecisionVisible
        {
            get { return precisionVisible; }
        }

        [GlobalizedProperties.GlobalizedName("Scale")]
        [GlobalizedProperties.GlobalizedCategory(" General")]
        [GlobalizedProperties.PropertyOrder(4)]
        [GlobalizedProperties.GlobalizedDescription("The scale of the column.")]
        public int Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        [Browsable(false)]
        public bool ScaleVisible
        {
            get { return scaleVisible; }
        }

        /// <summary>
        /// Decides which properties the grid shows. Length, Precision and Scale are shown only when
        /// the current data type needs them, and the matching flag is refreshed on each check.
        /// Every other property is always shown. For example, a variable-length built-in type shows
        /// Length, while a type with no precision value hides Precision.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {

            switch (oProp.Name)
            {
                case "Length":
                    lengthVisible = LengthRequiredDataType();
                    return lengthVisible;

                case "Precision":
                    precisionVisible = PrecisionRequiredDataType();
                    return precisionVisible;

                case "Scale":
                    scaleVisible = ScaleRequiredDataType();
                    return scaleVisible;
            }

            return true;
        }

        private bool LengthRequiredDataType()
        {
            DataTypeTrl dtt = (DataTypeTrl)DataType;
            // User-defined types never show Length. Built-in types show it only when they are
            // variable length.
            return (dtt.IsUserType == false && dtt.VariableLength);
        }

        private bool PrecisionRequiredDataType()
        {
            DataTypeTrl dtt = (DataTypeTrl)DataType;

            // A user-defined type hides Precision even when it reports a precision value.
            if (dtt.IsUserType)
                return false;

            return dtt.Precision.HasValue;
        }

        private bool ScaleRequiredDataType()
        {
            DataTypeTrl dtt = (DataTypeTrl)DataType;

            // Scale follows the same rule: it is hidden for user-defined types, and otherwise
            // shown only when the type has a scale value.
            if (dtt.IsUserType)
                return false;

            return dtt.Scale.HasValue;
        }
    }
    #endregion Parameter    
}
