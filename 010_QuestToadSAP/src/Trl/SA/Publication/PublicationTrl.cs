/*
 * Represents one publication as a node with no child tabs, keeping the PublicationData it was
 * created with so Clone can reuse it. It has no query text to register, so Init does nothing.
 */
using System;
using System.Text;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using System.Windows.Forms;
using System.Data.Common;
using Quest.FastData;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP;

namespace Quest.Toad.SAP.Trl.SA.Publication
{
    /// <summary>
    /// Publication TRL repository for SA databases.
    /// </summary>
    public sealed class PublicationTrl : BaseDatabaseObjectWithSourceTrl, ICloneable
    {
        private PublicationData publicationData;

        /// <summary>
        /// Constructor of the Publication TRL.
        /// </summary>
        /// <param name="database"></param>                    /// <param name="name"></param>
        /// <param name="owner"></param>        /// <param name="publicationData"></param>
        /// <param name="conn"></param>
        public PublicationTrl(string database, string name, string owner, Object publicationData, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(PublicationTrl), database, name, owner, null, null, publicationData, conn), conn)
        {
            // The data object must be a PublicationData or null, otherwise the cast throws.
            this.publicationData = (PublicationData)publicationData;
        }

        /// <summary>
        /// Description.
        /// </summary>
        public override string Description
        {
            get { return Global.GetString("Publication - ") + this.Parser.DatabaseObject; }
        }
        public PublicationData PublicationData
        {
            get
            {
                return publicationData;
            }
        }
        public override TrlCollection GetTrls()
        {
            // Returns null rather than an empty collection, so the node offers no child tabs.
            return null;
        }
        /// <summary>
        /// Initialize.
        /// </summary>
        public static void Init()
        {
        }

        /// <summary>
        /// ImageIndex.
        /// </summary>
        public override Int32 ImageIndex
        {
            get { return 113; }
        }
        public object Clone()
        {
            // Parser.Schema goes back in as the database and Parser.Extra[0] as the owner
            // argument, with the same payload.
            return new PublicationTrl(Parser.Schema, Name, Parser.Extra[0].ToString(), PublicationData, Connection);
        }
    }
}
