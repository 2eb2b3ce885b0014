/*
 * Supplies a drop-down property editor for a constraint name, and the routine that picks a default
 * name for a constraint that no other constraint in the same table uses. EditValue reads the
 * static CurAttrConstraint. It offers at most two entries: the current value, and that
 * constraint's SuggestName result when it differs. SuggestContraintName builds candidates from the
 * unquoted table name plus a suffix for the constraint type. Each candidate is trimmed to 30
 * characters and checked against the table's other constraints until one is free.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Text;

using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Doe.Table.Common;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Oracle.Doe.Table.Enums;


using Quest.Toad.Notification;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Doe.Table.Constraint
{

	/// <summary>
	/// Drop-down editor that offers the current and a suggested constraint name.
	/// </summary>
	public sealed class ConstrainNameSuggestEditor: UITypeEditor
	{
		public ConstrainNameSuggestEditor()
		{
		}

		/// <summary>
		/// Shared by every instance of the editor; while it is null, EditValue offers no suggested
		/// name.
		/// </summary>
		private static AttrConstraint _curAttrConstraint;
		public static AttrConstraint CurAttrConstraint
		{
			get { return _curAttrConstraint; }
			set { _curAttrConstraint = value; }
		}
		#region overriden methods
		/// <summary>
		/// This allows to go into the editor.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// The incoming value as text, or empty when it is null, is what gets returned if the
			// drop-down is cancelled or fails.
			string result = string.Empty;
			if (value != null)
			{
				result = value.ToString();
			}
			try
			{
				string suggestedName = string.Empty;
				if (CurAttrConstraint != null)
				{
					suggestedName = CurAttrConstraint.SuggestName();
				}
				EditorData data = new EditorData(result);
				data.ObjectValue = result;
				data.ValuesList = new ArrayList();

				if (!string.IsNullOrEmpty(result))
				{
					data.ValuesList.Add(result);
				}

				// Skipped when equal to the current name, so the list never shows the same entry
				// twice.
				if (!string.IsNullOrEmpty(suggestedName) && suggestedName != result)
				{
					data.ValuesList.Add(suggestedName);
				}
				DropDownEditor editor = new DropDownEditor();
				EditorData newValue = ((EditorData)editor.EditValue(context, provider, data));

				// Any other dialog result keeps the value as it was before editing.
				if (editor.DialogResult == DialogResult.OK)
				{
					result = newValue.ToString();
				}
			}
			catch (Exception exc)
			{
				// The error is reported and the value held in result at that point is returned.
				NotificationManager.Exception(this, exc, true);
			}
			return result;
		}

		private static string toString2digit(int ivalue)
		{
			// Pads 0 to 9 to two digits, e.g. 7 gives "07", while 12 stays "12" and negative
			// numbers are not padded.
			if (ivalue >= 0 && ivalue <= 9)
				return "0" + ivalue.ToString();
			return ivalue.ToString();
		}

		private static bool constraintNameIsDuplicate(AttrConstraint curConstraintAttr, string constraintName)
		{
			bool res = false;

			for (int i = 0; i < curConstraintAttr.CommonTableAttributes.TableConstraintList.Count; i++)
			{
				AttrConstraint iterAttrConstraint = curConstraintAttr.CommonTableAttributes.TableConstraintList[i] as AttrConstraint;

				// Compares case-insensitively and ignoring surrounding whitespace, and skips the
				// constraint being named by matching its id.
				if (
					null != iterAttrConstraint && 
					iterAttrConstraint.id != curConstraintAttr.id && 
					iterAttrConstraint.ConstraintName.ToUpper().Trim() == constraintName.ToUpper().Trim()
				)
				{
  				res = true;
				  break;
				}
			}
			return res;
		}
		/// <summary>
		/// Concatenate prefix and suffix into Oracle-specific name
		/// </summary>
		private static string buildProperOracleName(string prefix, string suffix)
		{
			// maximum length of constraint name - 30 characters
			StringBuilder result = new StringBuilder(prefix);
			// Example: a 28-character prefix and the suffix "_C01" make 32, so the prefix is cut
			// to 26 characters and the result is exactly 30.
			if (prefix.Length + suffix.Length > 30)
			{
				result.Length = 30 - suffix.Length;
			}
			result.Append(suffix);
			return result.ToString();
		}

		/// <summary>
		/// Generate constraint name by constraint name and generated number. The number is used when suggested name is duplicate.
		/// </summary>
		private static string generateConstraintName(AttrConstraint curConstraintAttr, int num)
		{
			string suffix;
			// Quotes are stripped so the suffix joins the bare table name; SmartQuoteStr applies
			// quoting again at the end.
			string oracleNamePrefix = DoeUtils.UnquoteSql(curConstraintAttr.CommonTableAttributes.TableName);
			switch (curConstraintAttr.ConstraintTypeEnum)
			{
				case TableEnumConstraintType.Check:
					suffix = "_C" + toString2digit(num);
					break;
				case TableEnumConstraintType.ForeignKey:
					suffix = "_R" + toString2digit(num);
					break;
				case TableEnumConstraintType.PrimaryKey:
					suffix = "_PK";
					// A primary key gets plain "_PK" on the first try, then "_PK02", "_PK03" and
					// so on.
					if (num > 1)
					{
						suffix += toString2digit(num);
					}
					break;
				case TableEnumConstraintType.Unique:
					suffix = "_U" + toString2digit(num);
					break;
				default:
					suffix = "_Constraint" + toString2digit(num);
					break;
			}
			oracleNamePrefix = buildProperOracleName(oracleNamePrefix, suffix);
			return TableAttributes.SmartQuoteStr(oracleNamePrefix);
		}

		/// <summary>
		/// Specifies that there will be a dropdown for the this property.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public static void SuggestContraintName(AttrConstraint CurAttrConstraint)
		{
			if (CurAttrConstraint != null)
			{
				string suggestedName = "";

				// Generate constraint name for up to 1000 tries.
				for (int i = 1; i < 1000; i++)
				{
					// Tries numbers 1 to 999 in order, e.g. if another constraint of table EMP
					// already uses EMP_C01, the second try gives EMP_C02.
					suggestedName = generateConstraintName(CurAttrConstraint, i);

					if (!constraintNameIsDuplicate(CurAttrConstraint, suggestedName))
					{
						break;
					}
					// Cleared so that if every try collides, the constraint name ends up empty.
					suggestedName = "";
				}
				CurAttrConstraint.ConstraintName = suggestedName;
			}
		}
		#endregion
	}
}
