/*
 * Base property bag for the utility option objects, carrying connection, object identity,
 * schema/name, instance version and mode settings that the grid does not show. Setting ObjectType
 * calls OnPropertiesUpdated, so a change of object type is announced to listeners.
 */
using System;
using System.ComponentModel;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.SpaceAdmin;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Base
{
    /// <summary>
    /// This is the base object to all utilities
    /// </summary>
    public class DB2BaseUtilObject : GlobalizedObject
    {
        [Browsable(false)]
        [PropertyChangeAttribute(true)]
        public IConnection Connection { get; set; }

        [Browsable(false)]
        public UtilTypeEnum UtilityType { get; set; }

        [Browsable(false)]
        [PropertyChangeAttribute(true)]
        public DB2ObjTypeEnum ObjectType
        {
            get
            {
                return objectType;
            }
            set
            {
                // The value is stored before OnPropertiesUpdated runs, so handlers read the new
                // type; the call is made even when the value is unchanged.
                objectType = value;
                OnPropertiesUpdated(this, null);
            }
        }

        //Database we will use this for a way to identify both the database name and the database alias
        //when contructing the appropriate tool statement
        [Browsable(false)]
        public virtual string Database { get; set; }

        [Browsable(false)]
        public string Schema { get; set; }

        [Browsable(false)]
        public string Name { get; set; }

        [Browsable(false)]
        public int Icon { get; set; }
        [Browsable(false)]
        public Boolean Selected { get; set; }

        [Browsable(false)]
        public SpaceAdminObject SpaceAdminObject { get; set; }

        [Browsable(false)]
        [PropertyChangeAttribute(true)]
        public ReorgModeEnum ReorgMode { get; set; }

        [Browsable(false)]
        [PropertyChangeAttribute(true)]
        public CopyModeEnum CopyMode { get; set; }

        [Browsable(false)]
        public DatabaseVersion DB2InstanceVersion { get; set; }

        private DB2ObjTypeEnum objectType;
        /// <summary>
        /// The parameterless constructor sets Icon to -1; the schema/name constructor does not, so
        /// Icon stays 0 there.
        /// </summary>
        public DB2BaseUtilObject()
        { Icon = -1; }

        public DB2BaseUtilObject(string objSchema, string objName)
        {
            Schema = objSchema;
            Name = objName;
        }

        /// <summary>
        /// TableSpace is an alias of Tablespace with the same value 0, so either name parses to the
        /// same value.
        /// </summary>
        public enum ReorgModeEnum
        {
            Tablespace = 0,
            Index = 1,
            // names the DB2 plug-in uses
            TableSpace = Tablespace,
        }

        public enum CopyModeEnum
        {
            Tablespace = 0,
            Index = 1
        }
    }
}
