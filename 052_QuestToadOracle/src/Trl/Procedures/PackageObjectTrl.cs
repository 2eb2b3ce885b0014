/*
 * Stands for one member inside a package. Its location is the package's location plus the encoded
 * member name. Code language, debug support and source text all come from the owning PackageTrl,
 * so every source property returns the whole package text. Its only child lists the member's
 * arguments.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Db;

namespace Quest.Toad.Oracle.Trl.Procedures
{
    public sealed class PackageObjectTrl : BaseTrl, ITrlCode, ITrlSource, ITrlList, ICloneable
    {
        #region Fields

        private PackageTrl packageTrl;
        private string objectName;

        #endregion

        #region Ctor

        /// <summary>
        /// All three arguments are required; a null one raises ArgumentNullException.
        /// </summary>
        public PackageObjectTrl(PackageTrl packageTrl, string objectName, IConnection connection)
            :
            base(packageTrl.Location + "/" + TrlParser.Encode(objectName), connection)
        {
            if (packageTrl == null)
            {
                throw new ArgumentNullException("packageTrl");
            }
            if (objectName == null)
            {
                throw new ArgumentNullException("objectName");
            }
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }
            this.packageTrl = packageTrl;
            this.objectName = objectName;
        }

        #endregion

        #region Overriden

        internal string ObjectName
        {
            get { return objectName; }
        }

        internal PackageTrl PackageTrl
        {
            get { return packageTrl; }
        }

        /// <summary>
        /// Compares equal to its own PackageTrl. The reverse comparison does not follow this rule.
        /// </summary>
        public override bool Equals(object obj)
        {
            PackageTrl other = obj as PackageTrl;
            if (other != null)
            {
                return packageTrl.Equals(other);
            }
            return base.Equals(obj);
        }

        /// <summary>
        /// Uses the package's hash, which keeps it consistent with Equals returning true against
        /// the package. All members of one package share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return (packageTrl.GetHashCode());
        }

        #endregion

        #region ITrlCode Members

        public string Language
        {
            get { return packageTrl.Language; }
        }

        public bool CanDebugInformation()
        {
            return packageTrl.CanDebugInformation();
        }

        #endregion

        /// <summary>
        /// Like RecreateSource, this returns the full package source, not just this member's text.
        /// </summary>
        public string TextFromServer
        {
            get { return this.Source; }
        }

        #region ITrlSource Members

        public string Source
        {
            get { return packageTrl.Source; }
        }

        public string RecreateSource
        {
            get { return this.Source; }
        }

        #endregion

        #region ITrlList Members

        /// <summary>
        /// The single child lists arguments under this node's location plus "/PARAMS".
        /// </summary>
        public TrlCollection GetTrls()
        {
            return new TrlCollection(new ProceduresArgumentsTrl(this.Location + "/PARAMS", Connection));
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// The clone refers to the same PackageTrl instance and connection.
        /// </summary>
        public object Clone()
        {
            return new PackageObjectTrl(packageTrl, objectName, Connection);
        }

        #endregion
    }
}
