/*
 * Represents a single external environment node created by ExternalEnvironmentListTrl, holding the
 * ExternalEnvironmentData built from its catalog row. The constructor passes that data into the
 * trl string and also keeps a typed reference, which the ExternalEnvironmentData property exposes
 * and Clone passes on, so a clone holds the same data object. The node has no children, as GetTrls
 * returns null.
 */
using Quest.Toad.Cmd;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Db;

namespace Quest.Toad.SAP.Trl.SA.ExternalEnvironment
{
    public sealed class ExternalEnvironmentTrl : BaseDatabaseObjectWithSourceTrl, System.ICloneable
    {
        private ExternalEnvironmentData externalEnvironmentData;

        /// <summary>
        /// Used when access the View from a Cluster node
        /// </summary>
        public ExternalEnvironmentTrl(string database, string name, string owner, object externalEnvironmentData, IConnection conn)
          : base(TrlStrings.CreateNewStringTrl(typeof(ExternalEnvironmentTrl), database, name, owner, null, null, externalEnvironmentData, conn), conn)
        {
            // The cast throws InvalidCastException if any other type is passed; a null argument
            // stays null.
            this.externalEnvironmentData = (ExternalEnvironmentData)externalEnvironmentData;
        }

        public override string Description
        {
            get { return Global.GetString("ExternalEnvironment - ") + Parser.DatabaseObject; }
        }

        public ExternalEnvironmentData ExternalEnvironmentData
        {
            get { return this.externalEnvironmentData; }
        }

        public override TrlCollection GetTrls()
        {
            return null;
        }

        public static void Init()
        {
        }

        public override int ImageIndex
        {
            get
            {
                return (int)ImageEnum.Event;
            }
        }

        /// <summary>
        /// Clone a new object of this trl
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Parser.Extra[0] is supplied as the owner argument of the new node.
            return new ExternalEnvironmentTrl(Parser.Schema, Name, Parser.Extra[0].ToString(),
                                              ExternalEnvironmentData, Connection);
        }
    }
}
