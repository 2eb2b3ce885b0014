/*
 * Masks a string property's displayed value: a non-empty value becomes the first character of
 * DB2Captions.PasswordCharacter repeated once per character, so a 6-character value gives 6
 * copies, while null or empty gives null.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Doe.Server
{
    public class CustomPassConverter : StringConverter
    {
        public override object ConvertTo(
           ITypeDescriptorContext context,
           CultureInfo culture,
           object value,
           Type destinationType)
        {
            string val = (string)value;

            if (string.IsNullOrEmpty(val))
                return null;

            string temp = new string(DB2Captions.PasswordCharacter[0], val.Length);

            return temp;
        }

      
    }
}
