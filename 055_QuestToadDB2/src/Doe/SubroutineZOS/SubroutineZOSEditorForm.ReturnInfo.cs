/*
 * Moves the return-value settings of the subroutine editor between the shared `properties` object
 * and the form's controls, and fills the column tree from `properties.TableColProperties`.
 * SetReturnInfo loads `properties.RetInfo` into the return and cast-from controls. It then calls
 * ReturnTypeChanged and CastTypeChanged, which enable, hide, reset and cap those controls
 * according to the attributes the chosen type supports. GetReturnInfo runs the other way: it
 * resets the numeric, subtype and CCSID fields of RetInfo and copies values back only from
 * controls that are enabled. Handlers on the datatype combos are detached while loading, so
 * filling the controls does not trigger them.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Controls;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Components;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
    public sealed partial class SubroutineZOSEditorForm : DB2DoeFormWithControllerSupport
    {
        #region Public Properties

        /// <summary>
        /// Read-only access to m_schema; nothing in this part of the class assigns it.
        /// </summary>
        public string Schema
        {
            get { return m_schema; }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Adds one tree node per column property, holding its name and datatype, and links node
        /// and property both ways through their Tag fields. With an empty column list it only does
        /// the BeginUpdate/EndUpdate pair.
        /// </summary>
        void SetColumns()
        {
            // Batches the appends so the tree redraws once, at EndUpdate, rather than once per
            // node.
            columnList.BeginUpdate();

            foreach (ColumnProperties columnProp in properties.TableColProperties)
            {
                // Subscribes the form to each column's CommonUpdated event, so edits to a column
                // come back through ColumnPropertiesUpdated.
                columnProp.CommonUpdated += ColumnPropertiesUpdated;
                TreeListNode n = columnList.AppendNode(
                                                       new object[] { columnProp.Name, columnProp.Datatype }
                                                     , null
                                                      );
                // The two-way link lets code find the column from a tree node and the node from a
                // column without searching.
                n.Tag = columnProp;
                columnProp.Tag = n;
                RegisterObject(columnProp);
            }

            columnList.EndUpdate();

            if (properties.TableColProperties.Count > 0)
            {
                // Calls the focus-change handler directly, with null sender and args, so the first
                // focused node is handled as if the user had moved to it.
                columnList_FocusedNodeChanged(null, null);
                // Nodes[0] exists here because the count is above zero and the loop added exactly
                // one node per column.
                ColumnProperties columnProp = (ColumnProperties)columnList.Nodes[0].Tag;
                columnProp.OnPropertiesUpdated(columnProp, null);
            }
        }

        void SetReturnInfo()
        {
            // Cache all DataType changed event, and recover it finally.
            cbxRetDatatype.TextChanged -= new EventHandler(cbxRetDatatype_DatatypeChanged);
            // Also detached, so that assigning the stored cast type below does not run its change
            // handler early.
            cbxCastDatatype.TextChanged -= new EventHandler(cbxCastDatatype_DatatypeChanged);

            // The datatype lists must be filled before their Text is set from RetInfo, so the
            // stored type name can match a list item.
            PopulateRetDatatype();

            cbxRetLengthUnit.Properties.Items.Clear();
            cbxCastLengthUnit.Properties.Items.Clear();

            // Items are the enum names from ToString, the same form used to set Text from RetInfo
            // further down, so the selected text matches a list entry.
            foreach (SizeTypeEnum sizeType in Enum.GetValues(typeof(SizeTypeEnum)))
            {
                cbxRetLengthUnit.Properties.Items.Add(sizeType.ToString());
            }
            foreach (SizeTypeEnum sizeType in Enum.GetValues(typeof(SizeTypeEnum)))
            {
                cbxCastLengthUnit.Properties.Items.Add(sizeType.ToString());
            }

            cbxRetCCSID.Properties.Items.Clear();
            cbxCastCCSID.Properties.Items.Clear();

            foreach (CCSIDEnum CCSID in Enum.GetValues(typeof(CCSIDEnum)))
            {
                cbxRetCCSID.Properties.Items.Add(CCSID.ToString());
            }
            foreach (CCSIDEnum CCSID in Enum.GetValues(typeof(CCSIDEnum)))
            {
                cbxCastCCSID.Properties.Items.Add(CCSID.ToString());
            }

            cbxRetSubtype.Properties.Items.Clear();
            cbxCastSubtype.Properties.Items.Clear();

            foreach (SubTypeEnum subType in Enum.GetValues(typeof(SubTypeEnum)))
            {
                cbxRetSubtype.Properties.Items.Add(subType.ToString());
            }
            foreach (SubTypeEnum subType in Enum.GetValues(typeof(SubTypeEnum)))
            {
                cbxCastSubtype.Properties.Items.Add(subType.ToString());
            }
            // With no return type the combo text is left as it is.
            if (null != (properties.RetInfo.ReturnTypeTrl))
            {
                cbxRetDatatype.Text = properties.RetInfo.ReturnTypeTrl.Name;
            }
            // RetDistinctSchemaTrl is read without a null check, so it has to be set before this
            // method runs.
            trlCbDatatypeSchema.Trl = new SchemaListTrl(this.Connection.SchemaTrl.Location, this.Connection);
            trlCbDatatypeSchema.Text = properties.RetInfo.RetDistinctSchemaTrl.Name;
            trlCbDatatypeSchema.IsPreExistedSelect = true;

            if (null != properties.RetInfo.RetDistinctTypeTrl)
            {
                trlCbDatatypeName.Text = properties.RetInfo.RetDistinctTypeTrl.Name;
                trlCbDatatypeName.IsPreExistedSelect = true;
            }
            // One spinner serves for both precision and length: precision-based types show
            // RetPrecision, and all others, including a null type, show RetLength.
            if (null != properties.RetInfo.ReturnTypeTrl && properties.RetInfo.ReturnTypeTrl.DTLengthType == SubroutineParamTypeTrl.LengthType.PrecisionBased)
            {
                spnRetLength.Text = properties.RetInfo.RetPrecision.ToString();
            }
            else
            {
                spnRetLength.Text = properties.RetInfo.RetLength.ToString();
            }
            spnRetScale.Text = properties.RetInfo.RetScale.ToString();

            cbxRetLengthUnit.Text = properties.RetInfo.RetSizeType.ToString();
            cbxRetCCSID.Text = properties.RetInfo.RetCCSID.ToString();
            cbxRetSubtype.Text = properties.RetInfo.RetSubType.ToString();

            // A locator return is offered only for external scalar functions and sourced
            // functions.
            ckbRetLocator.Enabled = lblRetLocator.Enabled =
                properties.SpecificType == SpecificTypeEnum.ExternalScalarFunction || properties.SpecificType == SpecificTypeEnum.SourcedFunction;

            if (ckbRetLocator.Enabled)
            {
                ckbRetLocator.Checked = properties.RetInfo.RetAsLocator;
            }

            // The cast-from option is offered only for external scalar functions.
            ckbRetCast.Enabled = lblRetCast.Enabled =
                properties.SpecificType == SpecificTypeEnum.ExternalScalarFunction;

            // Assigns the checkbox from CastFrom and tests the result in one step; this disables
            // the group when CastFrom is false but never re-enables it.
            if (!(ckbRetCast.Checked = properties.RetInfo.CastFrom))
            {
                castFromGroup.Enabled = false;
            }
            if (null != (properties.RetInfo.CastTypeTrl))
            {
                cbxCastDatatype.Text = properties.RetInfo.CastTypeTrl.Name;
            }
            if (null != properties.RetInfo.CastTypeTrl && properties.RetInfo.CastTypeTrl.DTLengthType == SubroutineParamTypeTrl.LengthType.PrecisionBased)
            {
                spnCastLength.Text = properties.RetInfo.CastPrecision.ToString();
            }
            else
            {
                spnCastLength.Text = properties.RetInfo.CastLength.ToString();
            }
            spnCastScale.Text = properties.RetInfo.CastScale.ToString();

            cbxCastLengthUnit.Text = properties.RetInfo.CastSizeType.ToString();
            cbxCastCCSID.Text = properties.RetInfo.CastCCSID.ToString();
            cbxCastSubtype.Text = properties.RetInfo.CastSubType.ToString();
            // Needed because the change handlers are detached. This also runs after the
            // specific-type check above, so the locator checkbox ends up enabled only if the
            // return type supports the locator attribute.
            ReturnTypeChanged();
            CastTypeChanged();
            // Reattached only after every value is loaded, so later user edits run the handlers
            // but loading does not.
            cbxRetDatatype.TextChanged += new EventHandler(cbxRetDatatype_DatatypeChanged);
            cbxCastDatatype.TextChanged += new EventHandler(cbxCastDatatype_DatatypeChanged);
        }

        /// <summary>
        /// Fills the return datatype list with every parameter type the connection reports, leaving
        /// out table-like types and including array types. The cast-from list takes the same
        /// entries except the distinct and array entries.
        /// </summary>
        void PopulateRetDatatype()
        {
            cbxRetDatatype.Properties.Items.Clear();
            cbxCastDatatype.Properties.Items.Clear();

            SubroutineParamTypeListTrl datatypeCacheTrl = new SubroutineParamTypeListTrl(
                base.Connection.TypeTrl.Location + @"PARAMETERTYPES/QUEST_SCHEMA_PLACE_HOLDER", base.Connection);
            datatypeCacheTrl.IncludeTableLike = false;
            datatypeCacheTrl.IncludeArrayType = true;

            foreach (ITrl iTrl in datatypeCacheTrl.GetTrls())
            {
                cbxRetDatatype.Properties.Items.Add(iTrl.Name);
                // The cast-from list gets the same names minus "Distinct Type" and "Array Type".
                if (((SubroutineParamTypeTrl)iTrl).Name != "Distinct Type" && ((SubroutineParamTypeTrl)iTrl).Name != "Array Type")
                {
                    cbxCastDatatype.Properties.Items.Add(iTrl.Name);
                }
            }
        }

        /// <summary>
        /// Shows the return-type controls that fit the current ReturnTypeTrl and enforces the
        /// length limit for that type.
        /// </summary>
        void ReturnTypeChanged()
        {
            // Starts with every control disabled so that enablement left over from the previous
            // type does not survive a type change.
            spnRetLength.Enabled = false;
            spnRetScale.Enabled = false;
            cbxRetLengthUnit.Enabled = false;
            cbxRetCCSID.Enabled = false;
            cbxRetSubtype.Enabled = false;
            ckbRetLocator.Enabled = false;

            SubroutineParamTypeTrl retTypeTrl = properties.RetInfo.ReturnTypeTrl;
            if (null != retTypeTrl)
            {
                if (retTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribPrecision))
                {
                    lblRetLength.Text = Quest.Toad.Util.Global.GetString("&Precision:");
                    spnRetLength.Enabled = true;
                }
                // Tested after precision, so a type that supports both ends up with the "Length"
                // label.
                if (retTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribLength))
                {
                    lblRetLength.Text = Quest.Toad.Util.Global.GetString("&Length:");
                    spnRetLength.Enabled = true;
                }
                else
                {
                    // Types without a length are forced to Bytes, and later branches likewise
                    // force CCSID to Default, subtype to None and the locator to unchecked, so
                    // hidden choices cannot linger.
                    cbxRetLengthUnit.Text = SizeTypeEnum.Bytes.ToString();
                }
                if (retTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribUnit))
                {
                    cbxRetLengthUnit.Enabled = true;
                }
                if (retTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribScale))
                {
                    spnRetScale.Enabled = true;
                }
                if (retTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribCCSID))
                {
                    cbxRetCCSID.Enabled = true;
                }
                else
                {
                    cbxRetCCSID.Text = CCSIDEnum.Default.ToString();
                }
                if (retTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribSubtype))
                {
                    cbxRetSubtype.Enabled = true;
                }
                else
                {
                    cbxRetSubtype.Text = SubTypeEnum.None.ToString();
                }
                if (retTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribAslocator))
                {
                    ckbRetLocator.Enabled = true;
                }
                else
                {
                    ckbRetLocator.Checked = false;
                }
            }
            // v1 shows the size, scale, subtype and CCSID controls used by built-in types. v2
            // shows the schema and name pickers used by distinct and array types, and the two sets
            // are never shown together.
            bool v1, v2;
            
            if (null != retTypeTrl && (retTypeTrl.Name == "Distinct Type" || retTypeTrl.Name == "Array Type"))
            {
                v1 = false;
                v2 = true;
            }
            else
            {
                v1 = true;
                v2 = false;
            }
            lblRetLength.Visible = v1;
            spnRetLength.Visible = v1;
            cbxRetLengthUnit.Visible = v1;
            lblRetScale.Visible = v1;
            spnRetScale.Visible = v1;
            spnRetScale.Visible = v1;
            lblRetSubtype.Visible = v1;
            cbxRetSubtype.Visible = v1;
            lblRetCCSID.Visible = v1;
            cbxRetCCSID.Visible = v1;

            lblRetSchema.Visible = v2;
            trlCbDatatypeSchema.Visible = v2;
            lblRetName.Visible = v2;
            trlCbDatatypeName.Visible = v2;

            if (null != retTypeTrl)
            {
                // Zero means no limit is known for this type name. MaxValue is then left as it
                // was, possibly the cap of the previous type.
                decimal retLimit = 0;
                switch (retTypeTrl.Name)
                {
                    case "CHARACTER":
                        retLimit = 255;
                        break;
                    case "VARCHAR":
                    case "VARBINARY":
                        retLimit = 32704;
                        break;
                    case "VARGRAPHIC":
                        retLimit = 16352;
                        break;
                    case "DECIMAL":
                        retLimit = 31;
                        break;
                    case "CLOB":
                    case "BLOB":
                        retLimit = 2147483647;
                        break;
                    case "DBCLOB":
                        retLimit = 1073741823;
                        break;
                }
                // Clamps the current value before lowering MaxValue. For example, with VARCHAR and
                // a value of 40000, the value becomes 32704 and MaxValue is then set to 32704.
                if (retLimit > 0)
                {
                    if (spnRetLength.Value > retLimit)
                    {
                        spnRetLength.Value = retLimit;
                    }
                    spnRetLength.Properties.MaxValue = retLimit;
                }
            }
        }

        /// <summary>
        /// Does for the cast-from controls what ReturnTypeChanged does for the return controls,
        /// without the locator handling and without the visibility switch between size controls and
        /// schema/name pickers.
        /// </summary>
        void CastTypeChanged()
        {
            spnCastLength.Enabled = false;
            spnCastScale.Enabled = false;
            cbxCastLengthUnit.Enabled = false;
            cbxCastCCSID.Enabled = false;
            cbxCastSubtype.Enabled = false;

            SubroutineParamTypeTrl castTypeTrl = properties.RetInfo.CastTypeTrl;
            if (null != castTypeTrl)
            {
                if (castTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribPrecision))
                {
                    lblCastLength.Text = Quest.Toad.Util.Global.GetString("P&recision:");
                    spnCastLength.Enabled = true;
                }
                // Tested after precision, so the label reads "Length" when both attributes are
                // supported.
                if (castTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribLength))
                {
                    lblCastLength.Text = Quest.Toad.Util.Global.GetString("Len&gth:");
                    spnCastLength.Enabled = true;
                }
                else
                {
                    cbxCastLengthUnit.Text = SizeTypeEnum.Bytes.ToString(); ;
                }
                if (castTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribUnit))
                {
                    cbxCastLengthUnit.Enabled = true;
                }
                if (castTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribScale))
                {
                    spnCastScale.Enabled = true;
                }
                if (castTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribCCSID))
                {
                    cbxCastCCSID.Enabled = true;
                }
                else
                {
                    cbxCastCCSID.Text = CCSIDEnum.Default.ToString(); ;
                }
                if (castTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribSubtype))
                {
                    cbxCastSubtype.Enabled = true;
                }
                else
                {
                    cbxCastSubtype.Text = SubTypeEnum.None.ToString(); ;
                }
            }
            if (null != castTypeTrl)
            {
                // Same caps as for the return type; zero leaves MaxValue unchanged.
                decimal castLimit = 0;
                switch (castTypeTrl.Name)
                {
                    case "CHARACTER":
                        castLimit = 255;
                        break;
                    case "VARCHAR":
                    case "VARBINARY":
                        castLimit = 32704;
                        break;
                    case "VARGRAPHIC":
                        castLimit = 16352;
                        break;
                    case "DECIMAL":
                        castLimit = 31;
                        break;
                    case "CLOB":
                    case "BLOB":
                        castLimit = 2147483647;
                        break;
                    case "DBCLOB":
                        castLimit = 1073741823;
                        break;
                }
                if (castLimit > 0)
                {
                    if (spnCastLength.Value > castLimit)
                    {
                        spnCastLength.Value = castLimit;
                    }
                    spnCastLength.Properties.MaxValue = castLimit;
                }
            }
        }

        /// <summary>
        /// Copies the return controls back into properties.RetInfo. Precision, scale, subtype and
        /// CCSID are reset first, so an empty or disabled control leaves the default rather than a
        /// stale value.
        /// </summary>
        void GetReturnInfo()
        {
            // Retreive the info
            // Return
            properties.RetInfo.RetPrecision = 0;
            properties.RetInfo.RetScale = 0;
            properties.RetInfo.RetSubType = SubTypeEnum.None;
            properties.RetInfo.RetCCSID = CCSIDEnum.Default;
            // Cast
            properties.RetInfo.CastPrecision = 0;
            properties.RetInfo.CastScale = 0;
            properties.RetInfo.CastSubType = SubTypeEnum.None;
            properties.RetInfo.CastCCSID = CCSIDEnum.Default;

            // Whatever the type, the spinner text is stored in RetPrecision, and RetLength is not
            // assigned in this method. Convert.ToInt32 throws FormatException on non-numeric text.
            string length = spnRetLength.Text.Trim();
            if (length != string.Empty)
            {
                properties.RetInfo.RetPrecision = Convert.ToInt32(length);
            }

            string scale = spnRetScale.Text.Trim();
            if (scale != string.Empty)
            {
                properties.RetInfo.RetScale = Convert.ToInt32(scale);
            }
            // A disabled combo keeps the reset default, which matches the value ReturnTypeChanged
            // forced into it.
            if (cbxRetSubtype.Enabled)
            {
                properties.RetInfo.RetSubType = XlateSubType(cbxRetSubtype.Text);
            }
            if (cbxRetCCSID.Enabled)
            {
                properties.RetInfo.RetCCSID = XlateCCSID(cbxRetCCSID.Text);
            }
            // True only when the checkbox is both enabled and checked, so a locator hidden by the
            // type or specific type is never saved.
            properties.RetInfo.RetAsLocator = ckbRetLocator.Enabled && ckbRetLocator.Checked;

            // Cast values are read only when cast-from is both enabled and checked; otherwise they
            // keep the reset defaults set at the top.
            properties.RetInfo.CastFrom = ckbRetCast.Enabled && ckbRetCast.Checked;
            if (properties.RetInfo.CastFrom)
            {
                length = spnCastLength.Text.Trim();
                if (length != string.Empty)
                {
                    properties.RetInfo.CastPrecision = Convert.ToInt32(length);
                }

                scale = spnCastScale.Text.Trim();
                if (scale != string.Empty)
                {
                    properties.RetInfo.CastScale = Convert.ToInt32(scale);
                }

                if (cbxCastSubtype.Enabled)
                {
                    properties.RetInfo.CastSubType = XlateSubType(cbxCastSubtype.Text);
                }
                if (cbxCastCCSID.Enabled)
                {
                    properties.RetInfo.CastCCSID = XlateCCSID(cbxCastCCSID.Text);
                }
            }

        }

        #endregion
    }
}
