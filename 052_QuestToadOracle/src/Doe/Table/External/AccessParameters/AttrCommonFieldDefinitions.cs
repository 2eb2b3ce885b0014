/*
 * Holds the table-wide FIELDS settings of an external table's access parameters and turns them
 * into script text. Each setter stores a value only when it differs from the old one. It then
 * raises the table's attributes-changed delegate and the base properties-updated notification, so
 * assigning an unchanged value stays silent. GetScript reads the settings in a fixed order. When a
 * field list is wanted, it gathers the external field attribute of every table column, sorts them
 * with FieldDefinitionsControl.SortArray and appends each field's own script.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Table.Common;
using Quest.Toad.Oracle.Doe.Table.Enums;

namespace Quest.Toad.Oracle.Doe.Table.External.AccessParameters {
	[PropertySort(PropertySortMode.CategorizedAlphabetical)]
	public sealed class AttrCommonFieldDefinitions : GlobalizedObject {
		/// <summary>
		/// Copied from the table attributes in the constructor and invoked on every real property
		/// change.
		/// </summary>
		private AttributesChangedEventHandler _attrChangedDelegate;

		private TableAttributes _tableAttrs;

		/// <summary>
		/// With these defaults a new object has no terminator, no enclosure and no trimming. It
		/// scripts the missing-null and reject-all-null lines plus the field list.
		/// </summary>
		private string _terminatedBy = "";
		private bool _optionally = false;
		private string _enclosedBy = "";
		private string _andEnclosedBy = "";
		private TableEnumExternalFieldTrim _trim = TableEnumExternalFieldTrim.None;
		private bool _missingFieldValuesAreNull = true;
		private bool _rejectRowsWithAllNullFields = true;
		private bool _specifyFieldList = true;

	
		public AttrCommonFieldDefinitions(TableAttributes tableAttrs)
		{
			_tableAttrs = tableAttrs;

			_attrChangedDelegate = _tableAttrs.AttributesChangedDelegate;
		}


		[Browsable(false)]
		public TableAttributes CommonTableAttributes
		{
			get { return _tableAttrs; }
		}


		[PropertyOrder(10)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Terminated By")]
		[Editor(typeof(Quest.Toad.Oracle.Doe.Table.External.Editors.StringWhiteSpaceEditor), typeof(UITypeEditor))]
		public string TerminatedBy
		{
			get { return _terminatedBy; }
			set 
			{
				if (value != _terminatedBy)
				{
					_terminatedBy = value;		
					notifyAboutChanges();
				}
			}
		}


		[PropertyOrder(20)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Optionally")]
		public bool Optionally
		{
			get { return _optionally; }
			set 
			{
				if (value != _optionally)
				{
					_optionally = value;		
					notifyAboutChanges();
				}
			}
		}

			
		[PropertyOrder(30)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Enclosed By")]
		public string EnclosedBy
		{
			get { return _enclosedBy; }
			set 
			{
				if (value != _enclosedBy)
				{
					_enclosedBy = value;		
					notifyAboutChanges();
				}
			}
		}

			
		[PropertyOrder(40)]
		[GlobalizedCategory("General")]
		[GlobalizedName("And Enclosed By")]
		public string AndEnclosedBy
		{
			get { return _andEnclosedBy; }
			set 
			{
				if (value != _andEnclosedBy)
				{
					_andEnclosedBy = value;		
					notifyAboutChanges();
				}
			}
		}


		[PropertyOrder(50)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Trim")]
		public TableEnumExternalFieldTrim Trim
		{
			get { return _trim; }
			set 
			{
				if (value != _trim)
				{
					_trim = value;		
					notifyAboutChanges();
				}
			}
		}


		[PropertyOrder(60)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Missing Field Values Are Null")]
		public bool MissingFieldValuesAreNull
		{
			get { return _missingFieldValuesAreNull; }
			set 
			{
				if (value != _missingFieldValuesAreNull)
				{
					_missingFieldValuesAreNull = value;		
					notifyAboutChanges();
				}
			}
		}


		[PropertyOrder(70)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Reject Rows With All Null Fields")]
		public bool RejectRowsWithAllNullFields
		{
			get { return _rejectRowsWithAllNullFields; }
			set 
			{
				if (value != _rejectRowsWithAllNullFields)
				{
					_rejectRowsWithAllNullFields = value;		
					notifyAboutChanges();
				}
			}
		}


		[PropertyOrder(80)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Specify Field List")]
		public bool SpecifyFieldList
		{
			get { return _specifyFieldList; }
			set 
			{
				if (value != _specifyFieldList)
				{
					_specifyFieldList = value;		
					notifyAboutChanges();
				}
			}
		}


		/// <summary>
		/// Called only after a setter has stored the new value, so handlers read it. The table
		/// delegate runs first, then the base class update.
		/// </summary>
		private void notifyAboutChanges()
		{
			_attrChangedDelegate(this, new EventArgs());
			OnPropertiesUpdated(this, null);
		}


		/// <summary>
		/// Returns true for every name, so PropertyFilter keeps all properties visible.
		/// </summary>
		private bool calculatePropertyVisible(string propertyName)
		{
			bool result = true;
			return result;
		}


		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			return calculatePropertyVisible(oProp.Name);
		}


		/// <summary>
		/// Текстовое описание
		/// </summary>
		/// <returns></returns>
		public string GetScript()
		{
			// Example: TerminatedBy ',', Optionally true, EnclosedBy '"', AndEnclosedBy blank,
			// Trim None, flags on. The output starts with FIELDS TERMINATED BY ',' and a line
			// break. Next comes OPTIONALLY ENCLOSED BY '"' and a line break. Then follow the two
			// null-handling lines and, if any field qualifies, the parenthesised list.
			StringBuilder sb = new StringBuilder();

			sb.Append("FIELDS ");

			// A blank TerminatedBy writes no TERMINATED BY clause, and OPTIONALLY is then never
			// written either.
			if (TerminatedBy.Trim().Length > 0)
			{
				// The keyword is matched after trimming and ignoring case, so ' whitespace ' is
				// written as the bare keyword rather than quoted.
				if (TerminatedBy.Trim().ToUpper()=="WHITESPACE")
				{
					sb.AppendLine("TERMINATED BY WHITESPACE");
				}
				else
				{
					sb.AppendLine("TERMINATED BY " + toQuote(TerminatedBy));
				}

				if (Optionally)
				{
					sb.Append("OPTIONALLY ");
				}
			}

			// ENCLOSED BY is only written when EnclosedBy is non-blank.
			if (EnclosedBy.Trim().Length > 0)
			{
				sb.Append("ENCLOSED BY " + toQuote(EnclosedBy));
			}

			// AND is added only when both enclosures are non-blank. Either branch ends the line,
			// so with no terminator and no enclosure 'FIELDS ' is still followed by a line break.
			if (EnclosedBy.Trim().Length > 0 && AndEnclosedBy.Trim().Length > 0)
			{
				sb.AppendLine(" AND " + toQuote(AndEnclosedBy));
			}
			else
			{
				sb.AppendLine();
			}

			if (Trim != TableEnumExternalFieldTrim.None)
			{
				// Writes the enum member's name as it stands.
				sb.AppendLine(Trim.ToString());
			}

			if (MissingFieldValuesAreNull)
			{
				sb.AppendLine("MISSING FIELD VALUES ARE NULL");
			}

			if (RejectRowsWithAllNullFields)
			{
				sb.AppendLine("REJECT ROWS WITH ALL NULL FIELDS");
			}

			if (SpecifyFieldList)
			{
				StringBuilder sbColumns = new StringBuilder();
				ArrayList al = new ArrayList();

				foreach (Quest.Toad.Oracle.Doe.Table.Columns.AttrColumn attrColumn in _tableAttrs.TableColumnsList)
				{
					// An Order below 1 is replaced in place on the column's own attribute with
					// 10000. That value then fails the Order < 1001 test below, so such fields are
					// left out of the list. For example, Order 0 becomes 10000 and is skipped,
					// while Order 3 is kept.
					if (attrColumn.ExternalFieldAttr.Order < 1)
						attrColumn.ExternalFieldAttr.Order = 10000; 

					al.Add(attrColumn.ExternalFieldAttr);
				}

				FieldDefinitionsControl.SortArray(al);

				for (int i=0; i<al.Count; i++)
				{
					AttrFieldForGrid attrField = (AttrFieldForGrid)al[i];

					if (attrField.Order<1001)
					{
						// AttrField is cast to BaseAttrField, whose GetScript supplies the text
						// for this field.
						Quest.Toad.Oracle.Doe.Table.External.AccessParameters.FieldAttributes.BaseAttrField baseAttrField = ((Quest.Toad.Oracle.Doe.Table.External.AccessParameters.FieldAttributes.BaseAttrField)attrField.AttrField);	
						
						if (i >= 1)
						{
							sbColumns.Append(",").Append(Environment.NewLine).Append(baseAttrField.GetScript());	
						}
						else
						{
							sbColumns.Append(baseAttrField.GetScript());	
						}
					}
				}

				string textColumns = sbColumns.ToString();
				// The parentheses are written only when at least one field produced non-blank
				// text.
				if (textColumns.Trim().Length>0)
				{
					sb.AppendLine("(");
					sb.AppendLine(textColumns);
					sb.AppendLine(")");
				}
			}

			return sb.ToString();
		}


		/// <summary>
		/// Wraps text in apostrophes unless it already contains one, in which case double quotes
		/// are used. For example, , becomes ',' while a'b becomes "a'b".
		/// </summary>
		private string toQuote(string str)
		{
			if (str.Contains("'"))
			{
				return "\"" + str + "\"";
			}
			else
			{
				return "'" + str + "'";
			}
		}
    }
}
