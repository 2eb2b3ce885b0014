using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
	#region Pack
	/// <summary>
	/// CHANGED TO INHERIT Dictionary instead IDictionary
	/// because <see cref="DataContractSerializer"/> does not work properly in ListEditor.ParsStringToArray
	/// HINT.Deserialization is OK, but the first call of Serialization always fails
	/// </summary>
	[CollectionDataContract]
	public class CNSNodesCollectionPack : Dictionary<SQLObject, NodeCollection>, ICNSNodesCollectionPack
	{
	}

    /// <summary>
    /// A map from object type to pair collection, scoped to the ParentID node.
    /// </summary>
    public class CNSPairsCollectionPack : Dictionary<SQLObject, PairCollection>, ICNSPairsCollectionPack
    {
        /// <summary>
        /// Represents the parent node of states collection. 
        /// For compare database - the owner is a database or all entities
        /// For compare schemas - the owner is a schema or all entities
        /// </summary>
        public NodeId ParentID { get; set; }

        /// <summary>
        /// Creates an empty collection for the type the first time it is requested and returns the
        /// same instance on later calls.
        /// </summary>
        public PairCollection GetOrCreate(SQLObject type)
        {
            if (ContainsKey(type))
            {
                return this[type];
            }

            var coll = new PairCollection(type);
            Add(type, coll);
            return coll;
        }
    }
    #endregion

    #region Editor
    public class CNSNodesCollectionUIEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Edits the collection in place through the modal form. Any value that is not a
        /// NodeCollection returns null.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var coll = value as NodeCollection;
            if (coll == null)
            {
                return null;
            }

            CNSNodesCollectionUIEditorForm.Execute(coll);
            return coll;
        }
    }
    #endregion
}
