// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;

namespace Quest.Toad.ConnectionManager
{
    public abstract partial class ConnectMediator
    {
        /// <summary>The options as XML text (the document ToXml makes); setting it reads them back.</summary>
        public string Xml
        {
            get { return ToXml().OuterXml; }
            set { var doc = new XmlDocument(); doc.LoadXml(value); FromXml(doc); }
        }
    }
}
