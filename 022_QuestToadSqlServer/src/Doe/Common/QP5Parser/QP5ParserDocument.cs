/*
 * Holds a script and parses it with the QP5 parser on demand, caching one XElement per set of
 * parse flags. A separate XmlDocument, built with the default flags, is cached as well. Assigning
 * Script discards every cached result, so nothing parsed from an earlier script is returned.
 * Contains only inspects the cache and never triggers a parse.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Linq;
using Quest.Toad.SqlServer.Common.Attributes;


namespace Quest.Toad.SqlServer.Doe.Common.QP5Parser
{
    public sealed class QP5ParserDocument : System.ICloneable
    {
        #region Const

        /// <summary>
        /// Flags used by Element and Document when no explicit flags are given.
        /// </summary>
        public const global::Quest.QP5.ParseInfoFlag DefaultParseInfoFlags = global::Quest.QP5.ParseInfoFlag.SetSyntacticSugarParseMode;

        #endregion

        #region Fields and properties

        private string _sScript = null;
        public string Script
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _sScript; }
            set
            {
                _sScript = value;
                // Clears the element cache and the XmlDocument together; both are rebuilt lazily
                // from the new script.
                if (_lstXElements != null)
                {
                    _lstXElements.Clear();
                    _lstXElements = null;
                }
                Document = null;
            }
        }

        private XmlDocument _xmlDocument = null;
        /// <summary>
        /// Provides XML element for Script property
        /// </summary>
        public System.Xml.Linq.XElement Element
        {
            get { return this[DefaultParseInfoFlags]; }
        }
        /// <summary>
        /// Provides XML document for Script property
        /// </summary>
        [DoNotUse("Use Element instead")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public XmlDocument Document
        {
            get
            {
                if (_xmlDocument == null)
                {
                    // Parsed once and kept until Script is assigned again.
                    _xmlDocument = QP5Parser.GetFirstChunkXmlDocument(Script, DefaultParseInfoFlags);
                }
                return _xmlDocument;
            }
            [System.Diagnostics.DebuggerStepThrough]
            private set { _xmlDocument = value; }
        }

        private Dictionary<global::Quest.QP5.ParseInfoFlag, XElement> _lstXElements = null;
        public XElement this[global::Quest.QP5.ParseInfoFlag parseInfoFlag]
        {
            get
            {
                XElement xElement = null;
                if (_lstXElements == null)
                {
                    _lstXElements = new Dictionary<global::Quest.QP5.ParseInfoFlag, XElement>(3);
                }

                // A parse that yields no document is not stored, so the next read for those flags
                // parses again.
                if (!_lstXElements.TryGetValue(parseInfoFlag, out xElement))
                {
                    XmlDocument xmlDocumentTemp = QP5Parser.GetFirstChunkXmlDocument(Script, parseInfoFlag);
                    if (xmlDocumentTemp != null)
                    {
                        xElement = QP5Parser.ConvertToElement(xmlDocumentTemp);
                        // Stores through the private setter, which relies on the dictionary
                        // created above.
                        this[parseInfoFlag] = xElement;
                    }
                }
                return xElement;
            }
            private set { _lstXElements[parseInfoFlag] = value; }
        }

        public bool Contains(global::Quest.QP5.ParseInfoFlag parseInfoFlag)
        {
            bool bContains = false;
            if (_lstXElements != null)
            {
                bContains = _lstXElements.ContainsKey(parseInfoFlag);
            }
            return bContains;
        }
        #endregion

        #region IDisposable members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Assigning null through the setter also drops both caches.
                Script = null;
            }
         }
        #endregion

        #region ICloneable members

        public object Clone()
        {
            // MemberwiseClone shares the XmlDocument reference; the element dictionary is copied,
            // but the XElement instances stay shared.
            QP5ParserDocument qp5ParserDocumentClon = (QP5ParserDocument)MemberwiseClone();
            if (_lstXElements != null)
            {
                qp5ParserDocumentClon._lstXElements = new Dictionary<global::Quest.QP5.ParseInfoFlag, XElement>(_lstXElements);
            }
            return qp5ParserDocumentClon;
        }

        #endregion
    }
}
