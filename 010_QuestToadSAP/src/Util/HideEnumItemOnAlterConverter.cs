/*
 * Supplies the drop-down values for an enum property, leaving out fields marked to hide while the
 * edited object is being altered.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAP.Util
{
    public class HideEnumItemOnAlterConverter : GlobalizedPropertyDescriptor.GlobalizedEnumConverter
    {
        public override StandardValuesCollection GetStandardValues( ITypeDescriptorContext context )
        {
            ArrayList itemList = new ArrayList();
            // A null context yields an empty collection.
            if( context != null )
            {
                Type type = context.PropertyDescriptor.PropertyType;
                // A nullable enum is unwrapped so its underlying enum's fields are listed.
                if( type.FullName.StartsWith( "System.Nullable", StringComparison.InvariantCulture ) )
                {
                    type = Nullable.GetUnderlyingType( type );
                }

                IPropertiesWithAlter propertiesWithAlter = context.Instance as IPropertiesWithAlter;
                bool IsAlter = propertiesWithAlter != null && propertiesWithAlter.IsAlter;

                foreach( FieldInfo info in type.GetFields() )
                {
                    // Skips the enum's special value__ field, so only the members, read as statics
                    // through GetValue(null), remain.
                    if( info.IsSpecialName )
                    {
                        continue;
                    }
                    HideForAlterAttribute[] attr = (HideForAlterAttribute[])info.GetCustomAttributes( typeof( HideForAlterAttribute ), false );
                    // A member is dropped only when all three hold: alter mode, the attribute is
                    // present, and Hide is true. A field marked HideForAlter(false) is still shown
                    // in alter mode.
                    if( !IsAlter || attr.Length == 0 || !attr[0].Hide )
                    {
                        itemList.Add( info.GetValue( null ) );
                    }
                }
            }
            return new StandardValuesCollection( itemList );
        }
    }
}
