using System.Collections.Generic;

namespace Quest.Toad.SqlServer.Db
{
    /// <summary>An object named by its owner (schema) and name.</summary>
    public sealed class DbObject
    {
        public DbObject(string objectOwner, string objectName)
        {
            ObjectOwner = objectOwner;
            ObjectName = objectName;
        }

        public string ObjectOwner { get; private set; }
        public string ObjectName { get; private set; }

        /// <summary>Adds the object to the list unless it is in it already.</summary>
        public static void AddObjectToList(List<DbObject> list, string owner, string name)
        {
            foreach (DbObject item in list)
                if (item.ObjectOwner == owner && item.ObjectName == name)
                    return;
            list.Add(new DbObject(owner, name));
        }

        public override string ToString()
        {
            return "[" + ObjectOwner + "].[" + ObjectName + "]";
        }
    }
}
