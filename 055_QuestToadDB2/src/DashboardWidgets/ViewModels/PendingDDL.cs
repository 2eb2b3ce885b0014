/*
 * Turns one row of pending-DDL data into an item for the dashboard list. The item holds the name
 * as schema and object joined by a dot, the creation timestamp both raw and as a friendly string,
 * and an object-type character that picks the icon. The parameterless constructor lets callers
 * fill the properties by hand.
 */
using System;
using Quest.FastData;
using Quest.Toad.DB2.Types;

namespace Quest.Toad.DB2.DashboardWidgets.ViewModels
{
    public class PendingDDL : TrlContextMenuSupportVM
    {
        private char m_objType;

        public PendingDDL() { }
        /// <summary>
        /// char.Parse throws unless OBJTYPE's string form is exactly one character, and a null
        /// OBJTYPE fails on ToString.
        /// </summary>
        public PendingDDL(IFastRow row)
        {
            this.Name = row["OBJSCHEMA"] + "." + row["OBJNAME"];
            this.Created = (DB2ToadTimeStamp)row["CREATEDTS"];
            this.CreatedPretty = PrettyDateConverter.ToPrettyDateString(this.Created.DTValue, string.Empty);
            this.ObjType = char.Parse(row["OBJTYPE"].ToString());
        }

        public char ObjType
        {
            get
            {
                return this.m_objType;
            }
            set
            {
                this.m_objType = value;
                // Setting ObjType also sets ImageIndex: 'I' gives 88, 'S' gives 112 and 'T' gives
                // 111. Any other character leaves ImageIndex unchanged.
                switch (this.m_objType)
                {
                    case ('I'):
                        ImageIndex = 88;
                        break;
                    case ('S'):
                        ImageIndex = 112;
                        break;
                    case ('T'):
                        ImageIndex = 111;
                        break;
                }
            }
        }

        public DB2ToadTimeStamp Created { get; set; }

        public string CreatedPretty { get; set; }
    }
}
