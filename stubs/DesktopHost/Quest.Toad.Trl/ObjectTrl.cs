// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.Trl
{
    /// <summary>A database object node (table, view, procedure...): its children are its detail tabs.</summary>
    public partial class ObjectTrl : CachedTrl
    {
        public virtual int ImageIndex { get { return _imageIndex; } set { _imageIndex = value; } }
        private int _imageIndex = -1;
        public virtual int SelectedImageIndex { get { return ImageIndex; } }
        public virtual int StateImageIndex { get { return -1; } }
        /// <summary>The folder the object is shown under in its list (null: directly in the list).</summary>
        public virtual string SubFolder { get { return _subFolder; } set { _subFolder = value; } }
        private string _subFolder;
        /// <summary>The comment read with the object list (saves a query per object).</summary>
        public string CachedComment { get; set; }
        /// <summary>Whether the object belongs to the database itself.</summary>
        public virtual bool SystemObject { get; set; }
        public ObjectTrl(string location, IConnection conn) : base(location, conn) { }
        public ObjectTrl(ITrlParser parser, IConnection conn) : base(parser, conn) { }
    }
}
