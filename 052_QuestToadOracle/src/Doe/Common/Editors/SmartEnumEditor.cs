/*
 * Drop-down editor for enum properties that shows localized member names. EditValue wraps each
 * enum member in a myObject holding the value and its display name, and collects these in an
 * EditorData. When the edited object's ActionType is Create, it drops the member named DEFAULT. It
 * then hands the EditorData to DropDownEditor and unwraps the chosen wrapper back to an enum
 * value. Display names come from GlobalizedNameAttribute on the enum fields, falling back to the
 * field name. Flag combinations are joined with ", ". A cancel or an unusable value returns the
 * input unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Util;
using Quest.Toad.Gui;
using Quest.Toad.Oracle.Doe.Common.Enums;

namespace Quest.Toad.Oracle.Doe.Common.Editors
{
    public sealed class SmartEnumEditor : UITypeEditor
    {
        /// <summary>
        /// Pairs an enum value with its display text. The list box shows ToString, and a selection
        /// is unwrapped through enumValue.
        /// </summary>
        private sealed class myObject
        {
            private object _o;
            private string _s = "";
            public myObject(object o, string s)
            {
                this._o = o;
                this._s = s;
            }
            public object enumValue
            {
                get
                {
                    return _o;
                }
            }
            public override string ToString()
            {
                return _s;
            }
        }

        public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            // Stays Create when the edited object has no ActionType property or its value cannot
            // be cast, so the DEFAULT removal applies in those cases as well.
            EnumActionType actType = EnumActionType.Create;

            if (value == null)
            {
                return value;
            }

            EditorData edValues = prepareEData(context, value);
            if (edValues == null)
            {
                return value;
            }

            // Matches public property names after trimming and upper-casing. A failed cast is
            // swallowed and the default is kept.
            foreach (System.Reflection.PropertyInfo reflProp in context.Instance.GetType().GetProperties())
            {
                if (reflProp.Name.Trim().ToUpper() == "ACTIONTYPE")
                {
                    object act = reflProp.GetValue(context.Instance, null);
                    try
                    {
                        EnumActionType tmpActType = (EnumActionType)act;
                        actType = tmpActType;
                    }
                    catch { }
                    break;
                }
            }

            if (actType == EnumActionType.Create)
            {
                int indexForDefault = -1;
                for (int i = 0; i < edValues.ValuesList.Count; i++)
                {
                    myObject obj = edValues.ValuesList[i] as myObject;
                    // Compares the enum member name, not the localized text, and removes only the
                    // first match.
                    if (obj != null && obj.enumValue.ToString().Trim().ToUpper() == "DEFAULT")
                    {
                        indexForDefault = i;
                        break;
                    }
                }
                if (indexForDefault >= 0)
                {
                    edValues.ValuesList.RemoveAt(indexForDefault);
                }
            }
            
            DropDownEditor dropdown = new DropDownEditor();
            // If DEFAULT was removed while being the current value, it has no match in the list.
            // DropDownEditor then puts it at index 0, and choosing it cancels.
            EditorData edValuesRes = (EditorData)dropdown.EditValue(context, provider, edValues);

            // DropDownEditor returns either the passed EditorData or a new one, so the cast above
            // holds for both outcomes.
            if (dropdown.DialogResult == DialogResult.OK)
            {
                myObject resObj = edValuesRes.ObjectValue as myObject;
                if (resObj == null)
                {
                    return value;
                }
                return resObj.enumValue;
            }
            else
                return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Unboxing to int succeeds only when the boxed value is an int or an enum whose underlying
        /// type is int. Otherwise the method returns null, and the caller leaves the value
        /// unchanged.
        /// </summary>
        private EditorData prepareEData(ITypeDescriptorContext context, object value)
        {
            bool hasLoc = false;
            try
            {
                int dummy = (int)value;
                hasLoc = true;
            }
            catch
            {
                hasLoc = false;
            }

            if (hasLoc)
            {
                EditorData cldata = new EditorData();
                cldata.ValuesList = new System.Collections.ArrayList();
                string sss = "";
                myObject obj = null;

                // Adds one wrapper per value that Enum.GetValues returns, in that order.
                foreach (var p in Enum.GetValues(value.GetType()))
                {
                    sss = getGlobalizedName(context, p);
                    obj = new myObject(p, sss);
                    cldata.ValuesList.Add(obj);
                }

                // The current value gets a fresh wrapper. DropDownEditor matches it against the
                // list by display text, not by reference.
                sss = getGlobalizedName(context, value);
                obj = new myObject(value, sss);
                cldata.ToStringValue = sss;
                cldata.ObjectValue = obj;
                return cldata;
            }
            else
            {
                return null;
            }
        }

        private string getGlobalizedName(ITypeDescriptorContext context, object value)
        {
            if (value == null)
                return Global.GetString("(none)");

            StringBuilder buff = new StringBuilder();
            if (context != null)
            {
                bool isFlags = false;
                bool found = false;

                // see if the value could contain multiple flags
                foreach (Attribute att in context.PropertyDescriptor.Attributes)
                {
                    // Flags mode depends on FlagsAttribute appearing among the property
                    // descriptor's attributes.
                    if (att is FlagsAttribute)
                    {
                        isFlags = true;
                        break;
                    }
                }

                int intValue = (int)value;

                // Only static, non-special fields are checked, which skips the enum's instance
                // value field.
                foreach (System.Reflection.FieldInfo fi in value.GetType().GetFields())
                {
                    if (fi.IsStatic && !fi.IsSpecialName)
                    {
                        int val = (int)fi.GetValue(null);
                        // Flags example: members A=1, B=2, C=4 and value 3. A matches because 1&3
                        // is 1, B matches, C does not. With attributes on both, the text is
                        // "nameA, nameB". Outside flags mode the first equal member ends the loop.
                        // In flags mode a zero member matches only a value of exactly 0.
                        if (val == intValue ||
                            (isFlags && (val & intValue) == val && val != 0))
                        {
                            bool foundName = false;
                            foreach (System.Attribute att in fi.GetCustomAttributes(true))
                            {
                                GlobalizedNameAttribute sa = att as GlobalizedNameAttribute;
                                if (sa != null)
                                {
                                    if (buff.Length > 0)
                                        buff.Append(", ");

                                    buff.Append(sa.Value);
                                    foundName = true;
                                }
                            }

                            if (!foundName)
                                buff.Append(fi.Name);

                            found = true;

                            if (!isFlags)
                                break;
                        }
                    }
                }

                // When no member matches, the localized "(none)" is returned.
                if (found)
                    return buff.ToString();
                else
                    return Global.GetString("(none)");
            }
            else
            {
                // Without a context, the plain member name is used, with no localization and no
                // flag splitting.
                return Enum.GetName(value.GetType(), value);
            }

        }
    }
}
