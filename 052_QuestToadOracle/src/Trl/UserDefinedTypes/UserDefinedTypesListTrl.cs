/*
 * Lists the user-defined types in one schema as a filterable list whose rows become
 * UserDefinedTypeTrl nodes. The query joins the objects and types dictionary views, so it returns
 * only TYPE objects that have no subobject name and a matching types row, ordered by name. :f1 is
 * bound to the schema from the location. Init registers one text that reads the DBA_ views under
 * DBA and one that reads the ALL_ views under NONDBA. The ITrlType members return fixed values:
 * the user-defined type image for both normal and selected state, -1 for the state image, and no
 * help.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Oracle.Filter;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Exceptions;
using Quest.Toad.Notification;

namespace Quest.Toad.Oracle.Trl.UserDefinedTypes
{
    public sealed class UserDefinedTypesListTrl : FilteredSqlTrl, ITrlType
    {
        private static Sql sqlClass = new Sql(typeof(UserDefinedTypesListTrl), "UserDefinedTypesListTrl", "List User Defined Types for this instance");

        /// <summary>
        /// The {{Count(Start)}}, {{Count(End)}} and {{Filter}} markers stay in the stored text with
        /// doubled braces, because Init adds it without String.Format.
        /// </summary>
        private static string user81 = @"SELECT {{Count(Start)}} O.OBJECT_NAME ""OBJECT_NAME"" " +
            "{{Count(End)}} " +
            "FROM SYS.DBA_OBJECTS O, SYS.DBA_TYPES T " +
            " \n" +
            "WHERE O.SUBOBJECT_NAME IS NULL " +
            "AND O.OBJECT_TYPE = 'TYPE' " +
            "AND O.OWNER = :f1 {{Filter}} \n" +
            "AND O.OBJECT_NAME = T.TYPE_NAME AND O.OWNER = T.OWNER" +
            " \n" +
            "{{Count(Start)}} ORDER BY O.OBJECT_NAME {{Count(End)}}";

        private static string nondba81 = @"SELECT {{Count(Start)}} O.OBJECT_NAME ""OBJECT_NAME"" " +
            "{{Count(End)}} " +
            "FROM ALL_OBJECTS O, ALL_TYPES T " +
            " \n" +
            "WHERE O.SUBOBJECT_NAME IS NULL " +
            "AND O.OBJECT_TYPE = 'TYPE' " +
            "AND O.OWNER = :f1 {{Filter}} \n" +
            "AND O.OBJECT_NAME = T.TYPE_NAME AND O.OWNER = T.OWNER" +
            " \n" +
            "{{Count(Start)}} ORDER BY O.OBJECT_NAME {{Count(End)}}";


        /// <summary>
        /// Overrides the filtered base's filter info type, naming UserDefinedTypesFilterInfo as the
        /// filter class for this list.
        /// </summary>
        public override Type FilterInfoType
        {
            get
            {
                return typeof(UserDefinedTypesFilterInfo);
            }
        }

        public UserDefinedTypesListTrl(string location, IConnection conn)
            : base(location, conn)
        {
            TrlParser trlParser = new TrlParser(location);
            Sql = sqlClass;
            Parameters = new object[] { trlParser.Schema };
            Description = Global.GetString("User Defined Types {0}", trlParser.Schema);
            Name = Global.GetString("User Defined Types");
        }

        public static void Init()
        {
            sqlClass.Add(user81, "Oracle", "8.1", "DBA");
            sqlClass.Add(nondba81, "Oracle", "8.1", "NONDBA");
        }

        /// <summary>
        /// Row 0 is OBJECT_NAME. A type named ADDR_T in a list at location L becomes a node at L
        /// plus "/" and the encoded ADDR_T.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            return new UserDefinedTypeTrl(Location + @"/" + TrlParser.Encode(row[0]), Connection);
        }

        #region ITrlType Members

        public bool InSchema
        {
            get { return true; }
        }

        public string ParentDescription
        {
            get { return null; }
        }

        public string SubFolder
        {
            get { return null; }
        }

        public int ImageIndex
        {
            get { return (int)TrlImageListIndex.UserDefinedType; }
        }

        public int SelectedImageIndex
        {
            // The selected image is the same as the normal image.
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        public string HelpTopic
        {
            get { return null; }
        }

        public string HelpFile
        {
            get { return null; }
        }

        #endregion
    }
}
