/*
 * Pairs a read-only grid of procedure parameters with a property grid. Focusing a row shows that
 * parameter in the property grid, and edits made there refresh the grid. The Add and Remove
 * buttons change the bound collection, so ParameterCollection must be assigned before they are
 * clicked. ProcedureParameterProperties holds one parameter, and its PropertyFilter hides length,
 * precision and scale according to the data type, and shows IsInput only for WATCOM.
 * ProcedureParameterCollection names unnamed items "@param_n", stamps its dialect onto each
 * inserted item, and copies itself item by item.
 */
using DevExpress.XtraGrid.Views.Base;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.Trl;
using System;
using System.ComponentModel;
using System.Linq;

namespace Quest.Toad.SAP.Doe.SA.Procedure {
    internal partial class ProcedureParameterEditControl : BaseUserControlWithTrl {
        private ProcedureParameterCollection _parameters;

        public ProcedureParameterEditControl() {
            InitializeComponent();
            // The property grid edits the focused object in place, so the grid's Name and Type
            // columns show stale text until RefreshData re-reads them.
            livePropertyGridParameterProperties.PropertyValueChanged += (s, e) => gvParameters.RefreshData();
            // _parameters is still null here, so the grid starts unbound until the
            // ParameterCollection setter runs.
            gridControl.DataSource = ParameterCollection;
        }

        public ProcedureParameterCollection ParameterCollection {
            get { return _parameters; }
            set {
                _parameters = value;
                // Rebinding on every assignment means swapping in a new collection also swaps what
                // the grid shows.
                gridControl.DataSource = _parameters;
            }
        }

        private void simpleButtonAdd_Click(object sender, EventArgs e) {
            // The new parameter has no name, so the collection's InsertItem gives it the next free
            // "@param_n" name and the collection's dialect.
            ProcedureParameterProperties _parameter = new ProcedureParameterProperties(Trl);
            ParameterCollection.Add(_parameter);
            // Add appends, so the new item sits at Count - 1; focusing it lets
            // gvParameters_FocusedRowChanged load it into the property grid.
            gvParameters.FocusedRowHandle = ParameterCollection.Count - 1;
        }

        private void simpleButtonRemove_Click(object sender, EventArgs e) {
            // With no focused parameter row the pattern match fails and nothing is removed.
            if (gvParameters.GetFocusedRow() is ProcedureParameterProperties parameter) {
                ParameterCollection.Remove(parameter);
                if (ParameterCollection.Any())
                {
                    // Focus moves to the last remaining row rather than to the neighbour of the
                    // removed one; with an empty list focus is left alone.
                    gvParameters.FocusedRowHandle = ParameterCollection.Count - 1;
                }
            }
        }

        private void gvParameters_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
            // Whatever row object is focused becomes the property grid's target, so selection in
            // the grid drives what can be edited.
            livePropertyGridParameterProperties.SelectedObject = gvParameters.GetFocusedRow();
        }
    }

#pragma warning disable CS0660, CS0661
    public class ProcedureParameterProperties : GlobalizedObject {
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

        /// <summary>
        /// The trl must be non-null, since its Connection is read here and it is kept for building
        /// DataTypeList. New parameters default to input only.
        /// </summary>
        public ProcedureParameterProperties(ITrl trl) {
            this.trl = trl;
            connection = trl.Connection;
            IsInput = true;
            IsOutput = false;
        }

        [GlobalizedName("Name of Parameter")]
        [GlobalizedCategory(" General")]
        [GlobalizedDescription("Name of parameter.")]
        [DisplayName("Parameter Name")]
        [PropertyOrder(1)]
        public string ParameterName {
            get { return parameterName; }
            set { parameterName = value; }
        }

        [TrlEditor("DataTypeList")]
        [Required(typeof(TrlEditor))]
        [GlobalizedName("Data Type")]
        [GlobalizedCategory(" General")]
        [GlobalizedDescription("The column data type.")]
        [PropertyOrder(2)]
        [PropertyChange(true)]
        [Editor(typeof(RequiredEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ITrl DataType {
            // Lazily picks the first type from a freshly built list. If that list is empty,
            // dataType stays null and the next read tries again.
            get {
                if (dataType == null) {
                    Quest.Toad.SAP.Trl.ASE.Datatype.DataTypeListTrl _trl = DataTypeList as Quest.Toad.SAP.Trl.ASE.Datatype.DataTypeListTrl;
                    if (_trl.GetTrls().Count > 0) {
                        dataType = _trl.GetTrls()[0];
                    }
                }
                return dataType;
            }
            set {
                // These flags are only raised here, never cleared; PropertyFilter recomputes all
                // three from the current type each time it runs.
                if (dataType != value) {
                    dataType = value;
                    if ((dataType as Quest.Toad.SAP.Trl.ASE.Datatype.DataTypeTrl).VariableLength) {
                        lengthVisible = true;
                    }

                    if ((dataType as Quest.Toad.SAP.Trl.ASE.Datatype.DataTypeTrl).Precision.HasValue) {
                        precisionVisible = true;
                    }

                    if ((dataType as Quest.Toad.SAP.Trl.ASE.Datatype.DataTypeTrl).Scale.HasValue) {
                        scaleVisible = true;
                    }
                    // Listeners are notified only when the type actually changes, because
                    // assigning the same reference skips this block.
                    OnPropertiesUpdated(this, new EventArgs());
                }
            }
        }

        [Browsable(false)]
        virtual public ITrl DataTypeList {
            get {
                // A new list object is built on every read, from the parser's schema, the captured
                // connection and the data type listing SQL.
                var trl = new Quest.Toad.SAP.Trl.ASE.Datatype.DataTypeListTrl(this.trl.Parser.Schema, connection, SQL.InitSql.ListDatatypes);
                return trl;
            }
        }

        [GlobalizedName("Length")]
        [GlobalizedCategory(" General")]
        [GlobalizedDescription("The length of the column.")]
        [PropertyOrder(5)]
        public int Length {
            get { return length; }
            set {
                length = value;
            }
        }

        [Browsable(false)]
        public bool LengthVisible {
            get { return lengthVisible; }
        }

        [GlobalizedName("Precision")]
        [GlobalizedCategory(" General")]
        [GlobalizedDescription("The precision of the column.")]
        [PropertyOrder(5)]
        public int Precision {
            get { return precision; }
            set { precision = value; }
        }

        [Browsable(false)]
        public bool PrecisionVisible {
            get { return precisionVisible; }
        }

        [GlobalizedName("Scale")]
        [GlobalizedCategory(" General")]
        [GlobalizedDescription("The scale of the column.")]
        [PropertyOrder(6)]
        public int Scale {
            get { return scale; }
            set { scale = value; }
        }

        [GlobalizedName("Output Parameter")]
        [GlobalizedCategory(" General")]
        [GlobalizedDescription("Is output parameter.")]
        [DisplayName("Is Output Parameter")]
        [PropertyOrder(3)]
        public bool IsOutput { get; set; }

        [GlobalizedName("Input Parameter")]
        [GlobalizedCategory(" General")]
        [GlobalizedDescription("Is input parameter.")]
        [DisplayName("Is Input Parameter")]
        [PropertyOrder(4)]
        public bool IsInput { get; set; }

        [GlobalizedName("Default")]
        [GlobalizedCategory(" General")]
        [GlobalizedDescription("Set Default value")]
        [DisplayName("Set Default value")]
        [PropertyOrder(7)]
        public string DefaultValue { get; set; }

        [Browsable(false)]
        public bool ScaleVisible {
            get { return scaleVisible; }
        }

        [Browsable(false)]
        [PropertyChange(true)]
        public DialectEnum Dialect { get; set; }

        /// <summary>
        /// Decides per property whether it is shown. For example, with Dialect WATCOM the IsInput
        /// row is shown, with any other dialect it is hidden; unnamed properties pass through as
        /// visible.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp) {
            switch (oProp.Name) {
                case "Length":
                    lengthVisible = LengthRequiredDataType();
                    return lengthVisible;

                case "Precision":
                    precisionVisible = PrecisionRequiredDataType();
                    return precisionVisible;

                case "Scale":
                    scaleVisible = ScaleRequiredDataType();
                    return scaleVisible;

                case "IsInput":
                    return Dialect == DialectEnum.WATCOM;

                default:
                    return true;
            }
        }

        /// <summary>
        /// User-defined types never show Length; built-in types show it only when they are variable
        /// length.
        /// </summary>
        private bool LengthRequiredDataType() {
            Quest.Toad.SAP.Trl.ASE.Datatype.DataTypeTrl _temp = (DataType as Quest.Toad.SAP.Trl.ASE.Datatype.DataTypeTrl);
            return !_temp.IsUserType && _temp.VariableLength;
        }

        /// <summary>
        /// Same rule shape as LengthRequiredDataType, keyed on whether the built-in type declares a
        /// precision.
        /// </summary>
        private bool PrecisionRequiredDataType() {
            Quest.Toad.SAP.Trl.ASE.Datatype.DataTypeTrl _temp = (DataType as Quest.Toad.SAP.Trl.ASE.Datatype.DataTypeTrl);
            if (_temp.IsUserType) {
                return false;
            }
            return _temp.Precision.HasValue;
        }

        /// <summary>
        /// As with precision, but keyed on whether the type declares a scale.
        /// </summary>
        private bool ScaleRequiredDataType() {
            Quest.Toad.SAP.Trl.ASE.Datatype.DataTypeTrl _temp = (DataType as Quest.Toad.SAP.Trl.ASE.Datatype.DataTypeTrl);
            if (_temp.IsUserType) {
                return false;
            }
            return _temp.Scale.HasValue;
        }

        /// <summary>
        /// Dialect is not copied, so the copy keeps its default until a collection assigns one.
        /// DataType is shared by reference, and assigning it runs the setter, which raises the
        /// copy's visibility flags.
        /// </summary>
        public ProcedureParameterProperties Clone() {
            ProcedureParameterProperties other = new ProcedureParameterProperties(trl);
            other.ParameterName = ParameterName;
            other.IsOutput = IsOutput;
            other.Length = Length;
            other.Scale = Scale;
            other.Precision = Precision;
            other.DataType = DataType;
            other.DefaultValue = DefaultValue;
            other.IsInput = IsInput;
            return other;
        }

        public override bool Equals(object x) {
            ProcedureParameterProperties y = x as ProcedureParameterProperties;
            if (y == null) {
                return false;
            }
            // DataType is compared by reference, and Dialect is ignored, so a clone compares equal
            // to its source.
            return y.ParameterName == ParameterName && y.Precision == Precision && y.IsOutput == IsOutput && y.Length == Length && y.Scale == Scale && y.DataType == DataType && y.DefaultValue == DefaultValue && y.IsInput == IsInput;
        }

        public override int GetHashCode() {
            // Hashing only the name stays consistent with Equals, since equal objects always have
            // equal names.
            return this.ParameterName.GetHashCode();
        }
    }

    public class ProcedureParameterCollection : System.Collections.ObjectModel.ObservableCollection<ProcedureParameterProperties>, ICloneable {
        private DialectEnum _dialect;

        /// <summary>
        /// Write-only. Each existing item gets the new dialect and is notified, so
        /// dialect-dependent visibility such as IsInput can change.
        /// </summary>
        public DialectEnum Dialect {
            set {
                _dialect = value;
                foreach (ProcedureParameterProperties item in this) {
                    item.Dialect = value;
                    item.OnPropertiesUpdated(null, null);
                }
            }
        }


        /// <summary>
        /// ObservableCollection routes Add and Insert through here, so every inserted item gets a
        /// name if it lacks one and the collection's current dialect.
        /// </summary>
        protected override void InsertItem(int index, ProcedureParameterProperties item) {
            if (string.IsNullOrEmpty(item.ParameterName))
            {
                item.ParameterName = GetNewParameterName();
            }
            item.Dialect = _dialect;
            base.InsertItem(index, item);
        }

        protected virtual string GetNewParameterName() {
            int n = 1;
            bool found = true;
            while (found) {
                found = false;
                foreach (var item in this) {
                    if (item.ParameterName == string.Format("@param_{0}",n))
                    {
                        ++n;
                        found = true;
                        break;
                    }
                }
            }
            return string.Format("@param_{0}", n);
        }

        public object Clone() {
            // The new collection has the default dialect, and InsertItem stamps that onto every
            // cloned item. Items whose name was empty get a generated name in the copy.
            ProcedureParameterCollection result = new ProcedureParameterCollection();
            foreach (ProcedureParameterProperties parameter in this) {
                result.Add(parameter.Clone());
            }
            return result;
        }

    }

#pragma warning restore CS0660, CS0661
}
