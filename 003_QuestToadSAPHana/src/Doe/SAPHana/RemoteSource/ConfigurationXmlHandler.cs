/*
 * Builds a DevExpress vertical property grid from a configuration XML that describes connection
 * and credential properties, and reads the edited values back as name/value dictionaries.
 * FillGridControl must run first: it parses the XML, creates a category row per section and a
 * typed editor row per entry, stores activator links in each controlling row's Tag, and sets
 * initial visibility. SetGridValues then loads stored values and snapshots both dictionaries, and
 * the *Changed properties compare against that snapshot later. Choosing a combo value, whether by
 * the user or through FireActivators, shows only the linked rows whose required value matches the
 * selected enum name. GetAllEmptyRequiredFields reports the captions of visible, editable required
 * rows that are still empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;

namespace Quest.Toad.SAPHana.Doe.SAPHana.RemoteSource
{
	public class ConfigurationXmlHandler
	{
		private string _xml;
		private VGridControl _gridControl;
		private CategoryRow _conPropCategoryRow;
		private CategoryRow _credPropCategoryRow;
		/// <summary>
		/// Snapshots taken by SetGridValues. While a snapshot is null, the matching Changed
		/// property reports true.
		/// </summary>
		private Dictionary<string, string> _originalConnectionProperties;
		private Dictionary<string, string> _originalCredentialProperties;
		/// <summary>
		/// Set by FillGridControl. Only when it is true does DropCredential read the grid, and only
		/// then does the credential-mode combo gain the drop item.
		/// </summary>
		private bool _isAlter;

		/// <summary>
		/// A null grid is replaced with a new detached VGridControl, so rows can still be built and
		/// queried without a grid on screen.
		/// </summary>
		public ConfigurationXmlHandler(string xml, VGridControl gridControl)
		{
			_xml = xml;
			if (gridControl == null)
				_gridControl = new VGridControl();
			else
				_gridControl = gridControl;

			_conPropCategoryRow = null;
			_credPropCategoryRow = null;
			_originalConnectionProperties = null;
			_originalCredentialProperties = null;
			_isAlter = false;
		}

		/// <summary>
		/// True only in alter mode, and only when the row named "credentialsmode" holds the
		/// EnumValue named "dropcredential", which is the extra item FillGridControl appends.
		/// </summary>
		public bool DropCredential
		{
			get
			{
				if (!_isAlter)
					return false;

				RequiredEditrRow row = GetRowByName("credentialsmode");
				EnumValue value = _gridControl.GetCellValue(row, 0) as EnumValue;
				return value == null ? false : value.Name == "dropcredential";
			}
		}

		/// <summary>
		/// Reads current connection values with allRows true, so combo rows count too.
		/// SequenceEqual compares key/value pairs in enumeration order, and both dictionaries come
		/// from walking the same rows.
		/// </summary>
		public bool ConnectionPropertiesChanged
		{
			get
			{
				bool result = false;
				if (_originalConnectionProperties == null)
					return true;

				Dictionary<string, string> conProps = GetConnectionProperties(true);
				result |= !conProps.SequenceEqual(_originalConnectionProperties);

				return result;
			}
		}

		/// <summary>
		/// Uses the default allRows false, so combo rows such as the credential mode are left out
		/// of both the snapshot and this comparison.
		/// </summary>
		public bool CredentialPropertiesChanged
		{
			get
			{
				bool result = false;
				if (_originalCredentialProperties == null)
					return true;

				Dictionary<string, string> credProps = GetCredentialProperties();
				result |= !credProps.SequenceEqual(_originalCredentialProperties);

				return result;
			}
		}

		/// <summary>
		/// Clears every grid row first, so a second call rebuilds everything from _xml. Only the
		/// first ConnectionProperties element and the first CredentialProperties element found
		/// anywhere in the document are used.
		/// </summary>
		public void FillGridControl(bool isAlter)
		{
			_isAlter = isAlter;
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(_xml);

			//clear all rows
			_gridControl.Rows.Clear();

			//add Connection Properties
			XmlNodeList nodeList = doc.GetElementsByTagName("ConnectionProperties");
			if (nodeList.Count > 0)
			{
				XmlNode conPropCategoryNode = nodeList[0];
				_conPropCategoryRow = CreateCategoryRow(GetAttributValue(conPropCategoryNode, "name", "connectionproperties"),
														GetAttributValue(conPropCategoryNode, "displayName", "Connection Properties"));
				_gridControl.Rows.Add(_conPropCategoryRow);

				// Children that ParsePropertyEntry rejects (no type attribute, or an unknown type)
				// are skipped. Each accepted row has its cell seeded from its defaultValue
				// attribute.
				foreach (XmlNode conPropPEntry in conPropCategoryNode.ChildNodes)
				{
					RequiredEditrRow conPropPENode = ParsePropertyEntry(conPropPEntry);
					if (conPropPENode == null)
						continue;
					_conPropCategoryRow.ChildRows.Add(conPropPENode);
					SetCellDefaultValue(conPropPEntry, conPropPENode);
				}
			}

			//add Credential Properties
			nodeList = doc.GetElementsByTagName("CredentialProperties");
			if (nodeList.Count > 0)
			{
				XmlNode credPropCategoryNode = nodeList[0];
				_credPropCategoryRow = CreateCategoryRow(GetAttributValue(credPropCategoryNode, "name", "connectionproperties"),
								GetAttributValue(credPropCategoryNode, "displayName", "Connection Properties"));
				_gridControl.Rows.Add(_credPropCategoryRow);

				// Holds the rows of the most recent CredentialEntry. An Activator element that
				// follows links every row of that group, so in the XML it must come after its
				// CredentialEntry.
				RequiredEditrRow[] activatorGroup = null;
				foreach (XmlNode credPropPEntry in credPropCategoryNode.ChildNodes)
				{
					switch (credPropPEntry.Name)
					{
						case "CredentialMode":
							RequiredEditrRow credPropPENode = ParsePropertyEntry(credPropPEntry);

							// In alter mode the drop item is appended after the values from the
							// XML. For example, two XML values give a combo with a third item,
							// "Drop Credentials".
							if (isAlter)
							{
								//Special case because I need to also put an extra enum row if its an alter opperation
								//rows are not duplicatable, so needs to be created here
								EnumValue dropCred = new EnumValue("dropcredential", "Drop Credentials");
								DevExpress.XtraEditors.Repository.RepositoryItemComboBox enumEditor = credPropPENode.Properties.RowEdit as RepositoryItemComboBox;
								if (enumEditor != null)
									enumEditor.Items.Add(dropCred);
							}

							_credPropCategoryRow.ChildRows.Add(credPropPENode);
							SetCellDefaultValue(credPropPEntry, credPropPENode);
							break;
						case "CredentialEntry":
							activatorGroup = ParseCredentialEntry(credPropPEntry);
							_credPropCategoryRow.ChildRows.AddRange(activatorGroup);
							break;
						case "Activator":
							foreach (RequiredEditrRow credPropPENode2 in activatorGroup)
							{
								SetActivator(credPropPENode2, credPropPEntry);
							}
							break;
					}
				}
			}
			// Runs after all rows and activator links exist, so each dependent row starts shown or
			// hidden according to its combo's default value.
			FireActivators();
		}

		/// <summary>
		/// Returns null for entries without a "type" attribute or with a type other than ENUM,
		/// NUMERIC or STRING; some callers add the null to ChildRows anyway.
		/// </summary>
		private RequiredEditrRow ParsePropertyEntry(XmlNode propertyEntry)
		{
			//Check if it has no element attribut. If not ignore it.
			if (propertyEntry.Attributes["type"] == null)
				return null;

			// Stays null for a type other than ENUM, NUMERIC or STRING. SetActivator then ignores
			// it.
			RequiredEditrRow resultRow = null;
			//Common to each element
			string name = GetAttributValue(propertyEntry, "name", "DefaultName");
			string caption = GetAttributValue(propertyEntry, "displayName", "Default Caption");
			bool isReadonly = false;
			// TryParse leaves false for text it cannot parse, such as "yes", so a malformed flag
			// means editable and optional.
			bool.TryParse(GetAttributValue(propertyEntry, "isReadOnly", "false"), out isReadonly);
			bool isRequired = false;
			bool.TryParse(GetAttributValue(propertyEntry, "isRequired", "false"), out isRequired);

			//specific to type.
			switch (propertyEntry.Attributes["type"].Value.ToUpper())
			{
				case "ENUM":
					resultRow = CreateDropDownRow(name, caption, ParseEnumValues(propertyEntry), isReadonly, isRequired);
					break;
				case "NUMERIC":
					resultRow = CreateNumericRow(name, caption, isReadonly, isRequired);
					break;
				case "STRING":
					resultRow = CreateTextRow(name, caption, isReadonly, isRequired);
					break;
			}

			// A nested Activator child makes this row depend on a combo row that must already be
			// in the grid.
			XmlNode activatorNode = propertyEntry.SelectSingleNode("Activator");
			if (activatorNode != null)
			{
				SetActivator(resultRow, activatorNode);
			}
			return resultRow;
		}

		/// <summary>
		/// Builds the rows of one credential group. Each row is named after its XML element name
		/// rather than its name attribute, so lookups and dictionary keys use element names such as
		/// "password".
		/// </summary>
		private RequiredEditrRow[] ParseCredentialEntry(XmlNode credentialEntryNode)
		{
			List<RequiredEditrRow> rowList = new List<RequiredEditrRow>();
			foreach (XmlNode propertyEntry in credentialEntryNode.ChildNodes)
			{
				RequiredEditrRow entry = ParsePropertyEntry(propertyEntry);
				if (entry == null)
					continue;
				entry.Name = propertyEntry.Name; //we use the node name to identify the entry rows
				// A password entry is expected to be STRING or NUMERIC, whose editor is a
				// RepositoryItemTextEdit. The password char masks the typed characters.
				if (propertyEntry.Name.ToLower() == "password")
				{
					((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)entry.Properties.RowEdit).PasswordChar = '*';
				}
				rowList.Add(entry);
			}
			return rowList.ToArray();
		}

		/// <summary>
		/// Records activatedRow in the controlling row's Tag map, together with the value that
		/// makes it visible, taken from the Activator's first child text. The controlling row is
		/// looked up in the grid at this moment, so it must have been added earlier. An empty name
		/// or an unknown row leaves no link, and linking the same row twice to one activator makes
		/// Dictionary.Add throw.
		/// </summary>
		private void SetActivator(RequiredEditrRow activatedRow, XmlNode activatorNode)
		{
			if (activatedRow == null)
				return;

			string activatorName = GetAttributValue(activatorNode, "name", "");
			if (!string.IsNullOrEmpty(activatorName))
			{
				RequiredEditrRow activator = GetRowByName(activatorName);
				if (activator != null)
				{
					//get (or create) the dictionary that holds information about the rows that are activated
					Dictionary<RequiredEditrRow, string> activatedRows = null;
					if (activator.Tag == null)
					{
						activatedRows = new Dictionary<RequiredEditrRow, string>();
						activator.Tag = activatedRows;
					}
					else
					{
						activatedRows = activator.Tag as Dictionary<RequiredEditrRow, string>;
					}

					// add current row to list of activated rows with necessary value
					activatedRows.Add(activatedRow, activatorNode.FirstChild.InnerText);
				}
			}
		}

		private void SetCellDefaultValue(XmlNode node, RequiredEditrRow row)
		{
			string value = GetAttributValue(node, "defaultValue", "");
			SetCellValue(value, row);
		}

		/// <summary>
		/// Combo rows match value against either Name or DisplayName. No match sets the cell to
		/// null, which means no selection. Text and numeric rows take the raw string, and rows with
		/// any other editor are left unchanged.
		/// </summary>
		private void SetCellValue(string value, RequiredEditrRow row)
		{
			RepositoryItemComboBox editor = row.Properties.RowEdit as RepositoryItemComboBox;
			if (editor != null)
			{
				EnumValue selectedValue = null;
				foreach (EnumValue tmpValue in editor.Items)
				{
					if (tmpValue.Name == value || tmpValue.DisplayName == value)
					{
						selectedValue = tmpValue;
						break;
					}
				}
				_gridControl.SetCellValue(row, 0, selectedValue);
			}
			else
			{
				RepositoryItemTextEdit textEditor = row.Properties.RowEdit as RepositoryItemTextEdit;
				if (textEditor != null)
				{
					_gridControl.SetCellValue(row, 0, value);
				}
			}
		}

		/// <summary>
		/// Only EnumValue children become items. Siblings such as an Activator element are skipped.
		/// </summary>
		private List<EnumValue> ParseEnumValues(XmlNode propertyEntry)
		{
			List<EnumValue> result = new List<EnumValue>();
			foreach (XmlNode enumValue in propertyEntry.ChildNodes)
			{
				if (enumValue.Name != "EnumValue")
					continue;

				result.Add(new EnumValue(GetAttributValue(enumValue, "name", "DefaultName"), GetAttributValue(enumValue, "displayName", "Default Value")));
			}
			return result;
		}

		private CategoryRow CreateCategoryRow(string name, string caption)
		{
			CategoryRow newCategory = new CategoryRow(caption);
			newCategory.Name = name;

			return newCategory;
		}

		/// <summary>
		/// A required, editable row gets "*" appended to its caption, so "Port" becomes "Port*".
		/// GetAllEmptyRequiredFields trims the star off again for its messages.
		/// </summary>
		private RequiredEditrRow CreateRow(string name, string caption, bool isReadonly, bool isRequired)
		{
			RequiredEditrRow newRow = new RequiredEditrRow();
			newRow.Properties.Caption = caption;
			newRow.Name = name;// Add the name as row name, so we can find it later again
			newRow.Properties.ReadOnly = isReadonly;
			newRow.IsRequired = isRequired;
			if (isRequired && !isReadonly)
				newRow.Properties.Caption += "*";

			return newRow;
		}

		private RequiredEditrRow CreateNumericRow(string name, string caption, bool isReadonly, bool isRequired)
		{
			RequiredEditrRow newRow = CreateRow(name, caption, isReadonly, isRequired);
			RepositoryItemTextEdit enumEditor = new RepositoryItemTextEdit();
			// The numeric mask restricts typed input to numbers. The cell value is still read back
			// as text by the getters.
			enumEditor.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			newRow.Properties.RowEdit = enumEditor;

			return newRow;
		}

		private RequiredEditrRow CreateTextRow(string name, string caption, bool isReadonly, bool isRequired)
		{
			RequiredEditrRow newRow = CreateRow(name, caption, isReadonly, isRequired);
			RepositoryItemTextEdit textEditor = new RepositoryItemTextEdit();
			newRow.Properties.RowEdit = textEditor;

			return newRow;
		}

		private RequiredEditrRow CreateDropDownRow(string name, string caption, List<EnumValue> values, bool isReadonly, bool isRequired)
		{
			RequiredEditrRow newRow = CreateRow(name, caption, isReadonly, isRequired);
			RepositoryItemComboBox enumEditor = new RepositoryItemComboBox();
			// DisableTextEditor stops free typing, so only the listed EnumValue items can be
			// chosen.
			enumEditor.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			enumEditor.Items.AddRange(values);

			// On each selection the cell is updated and the rows this combo activates are
			// re-evaluated.
			enumEditor.SelectedIndexChanged += enumEditor_SelectedIndexChanged;

			newRow.Properties.RowEdit = enumEditor;
			return newRow;
		}

		/// <summary>
		/// Falls back to defaultValue when the node is null, has no attributes, or lacks the named
		/// one. An attribute that is present but empty returns the empty string, not the default.
		/// </summary>
		private string GetAttributValue(XmlNode node, string attributeName, string defaultValue)
		{
			if (node == null)
				return defaultValue;

			if (node.Attributes.Count == 0)
				return defaultValue;

			if (node.Attributes[attributeName] != null)
				return node.Attributes[attributeName].Value;

			return defaultValue;
		}

		/// <summary>
		/// Searches top-level rows and the direct children of each category. The first row in grid
		/// order with that exact, case-sensitive name wins.
		/// </summary>
		private RequiredEditrRow GetRowByName(string name)
		{
			//need to go to each subrow, so no _gridControl.Rows[name]
			for (int i = 0; i < _gridControl.Rows.Count; i++)
			{
				if (_gridControl.Rows[i] is CategoryRow)
				{
					CategoryRow category = (CategoryRow)_gridControl.Rows[i];
					RequiredEditrRow resultRow = GetRowByName(category, name);
					if (resultRow != null)
						return resultRow;
				}

				if (_gridControl.Rows[i] is RequiredEditrRow)
				{
					//not inside a category
					if (_gridControl.Rows[i].Name == name)
						return _gridControl.Rows[i] as RequiredEditrRow;
				}
			}

			return null;
		}

		private RequiredEditrRow GetRowByName(CategoryRow categoryRow, string name)
		{
			//need to go to each subrow, so no _gridControl.Rows[name]
			foreach (BaseRow row in categoryRow.ChildRows)
			{
				RequiredEditrRow entryRow = row as RequiredEditrRow;
				if (entryRow != null && entryRow.Name == name)
					return entryRow;
			}

			return null;
		}

		/// <summary>
		/// Visits only the children of category rows. Each child is evaluated with its selected
		/// enum Name, or "" when it holds no EnumValue; rows with no activator map in Tag are
		/// skipped.
		/// </summary>
		private void FireActivators()
		{
			//need to go to each subrow, so no _gridControl.Rows[name]
			for (int i = 0; i < _gridControl.Rows.Count; i++)
			{
				if (_gridControl.Rows[i] is CategoryRow)
				{
					CategoryRow category = (CategoryRow)_gridControl.Rows[i];
					foreach (BaseRow row in category.ChildRows)
					{
						EnumValue value = _gridControl.GetCellValue(row, 0) as EnumValue;
						FireActivators(row, value == null ? "" : value.Name);
					}
				}
			}
		}

		/// <summary>
		/// Shows each linked row only when its required value equals value exactly and hides the
		/// rest. For example, with the map {userRow→"user", tokenRow→"sso"} and value "user",
		/// userRow is shown and tokenRow hidden.
		/// </summary>
		private void FireActivators(BaseRow row, string value)
		{
			if (row == null)
				return;

			Dictionary<RequiredEditrRow, string> activators = row.Tag as Dictionary<RequiredEditrRow, string>;
			if (activators != null)
			{
				foreach (KeyValuePair<RequiredEditrRow, string> kvp in activators)
					kvp.Key.Visible = kvp.Value == value;
			}
		}

		private void enumEditor_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The row comes from the grid's focus, because the event sender is the in-place
			// ComboBoxEdit, not the row.
			RequiredEditrRow currentRow = _gridControl.FocusedRow as RequiredEditrRow;
			if (currentRow == null)
				return;

			DevExpress.XtraEditors.ComboBoxEdit editor = sender as DevExpress.XtraEditors.ComboBoxEdit;
			if (editor == null)
				return;

			object newValue = editor.SelectedItem;
			// Writes the selection to the cell immediately, so GetCellValue and FireActivators see
			// the new value.
			_gridControl.SetCellValue(currentRow, 0, newValue);

			// A null selection counts as an empty value.
			FireActivators(currentRow, newValue == null ? "" : ((EnumValue)newValue).Name);
		}

		/// <summary>
		/// Maps each lowercased row name to its cell text, for visible, non-read-only rows with a
		/// non-empty value. Combo rows are included only when allRows is true, and their text is
		/// EnumValue.ToString, i.e. the DisplayName. FillGridControl must have created the category
		/// first, and two rows whose names differ only in case make Add throw.
		/// </summary>
		public Dictionary<string, string> GetConnectionProperties(bool allRows = false)
		{
			Dictionary<string, string> result = new Dictionary<string, string>();
			// The foreach cast throws InvalidCastException if any child is not a RequiredEditrRow.
			foreach (RequiredEditrRow row in _conPropCategoryRow.ChildRows)
			{
				//skip unlicensed drivers - they make no sense in the database
				if ((row.Properties.RowEdit is RepositoryItemComboBox) && !allRows)
					continue;

				if (row.Properties.ReadOnly.HasValue)
					if (row.Properties.ReadOnly.Value)
						continue;

				if (row.Visible)
				{
					object value = _gridControl.GetCellValue(row, 0);
					if (value != null)
						if (!string.IsNullOrEmpty(value.ToString()))
							result.Add(row.Name.ToLower(), value.ToString());
				}
			}
			return result;
		}

		/// <summary>
		/// Same rules as GetConnectionProperties, applied to the credential category. Rows hidden
		/// by an activator are left out, so only the active credential group's values are returned.
		/// </summary>
		public Dictionary<string, string> GetCredentialProperties(bool allRows = false)
		{
			Dictionary<string, string> result = new Dictionary<string, string>();
			foreach (RequiredEditrRow row in _credPropCategoryRow.ChildRows)
			{
				//skip unlicensed drivers - they make no sense in the database
				if ((row.Properties.RowEdit is RepositoryItemComboBox) && !allRows)
					continue;

				if (row.Properties.ReadOnly.HasValue)
					if (row.Properties.ReadOnly.Value)
						continue;

				if (row.Visible)
				{
					object value = _gridControl.GetCellValue(row, 0);
					if (value != null)
						if (!string.IsNullOrEmpty(value.ToString()))
							result.Add(row.Name.ToLower(), value.ToString());
				}
			}
			return result;
		}

		/// <summary>
		/// Collects the captions, without their trailing "*", of visible, editable required rows
		/// whose value is null or an empty string. A selected combo holds an EnumValue, so it never
		/// counts as empty. Returns null instead of an empty array when nothing is missing.
		/// </summary>
		public string[] GetAllEmptyRequiredFields()
		{
			List<string> emptyProperties = new List<string>();
			//add Connection Properties
			foreach (RequiredEditrRow row in _conPropCategoryRow.ChildRows)
			{
				object value = _gridControl.GetCellValue(row, 0);

				//skip ReadOnly
				if (row.Properties.ReadOnly.HasValue)
					if (row.Properties.ReadOnly.Value)
						continue;

				//only if its visible and required
				if (row.Visible && row.IsRequired)
				{
					if (value is string)
					{
						if (string.IsNullOrEmpty((string)value))
						{
							//ok its required and visible, but empty, let the user know
							emptyProperties.Add(row.Properties.Caption.TrimEnd('*'));
						}
					}
					else if (value == null)
					{
						emptyProperties.Add(row.Properties.Caption.TrimEnd('*'));
					}
				}
			}

			//add Credential Properties
			foreach (RequiredEditrRow row in _credPropCategoryRow.ChildRows)
			{
				object value = _gridControl.GetCellValue(row, 0);

				//skip ReadOnly
				if (row.Properties.ReadOnly.HasValue)
					if (row.Properties.ReadOnly.Value)
						continue;

				//only if its visible and required
				if (row.Visible && row.IsRequired)
				{
					if (value is string)
					{
						if (string.IsNullOrEmpty((string)value))
						{
							//ok its required and visible, but empty, let the user know
							emptyProperties.Add(row.Properties.Caption.TrimEnd('*'));
						}
					}
					else if (value == null)
					{
						emptyProperties.Add(row.Properties.Caption.TrimEnd('*'));
					}
				}
			}

			return (emptyProperties.Count > 0 ? emptyProperties.ToArray() : null);
		}

		/// <summary>
		/// Expects ConnectionProperties as the root element. Each child's name attribute selects a
		/// row in either category, and its inner text goes through SetCellValue; unknown names are
		/// ignored.
		/// </summary>
		public void SetGridValues(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);

			XmlNode nodeList = doc.SelectSingleNode("/ConnectionProperties");
			if (nodeList != null)
            {
				foreach (XmlNode remoteSource in nodeList.ChildNodes)
				{
					string name = GetAttributValue(remoteSource, "name", "");
					RequiredEditrRow row = GetRowByName(name);
					if (row != null)
					{
						SetCellValue(remoteSource.InnerText, row);
					}
				}
			}

			// The snapshots are taken even when the root element is absent, so later change checks
			// compare against whatever the grid holds now.
			_originalConnectionProperties = GetConnectionProperties(true);
			_originalCredentialProperties = GetCredentialProperties();
		}
	}
}
