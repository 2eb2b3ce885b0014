/*
 * Lazily caches what the debugger learns about one JDWP reference type, identified by classId. The
 * signature, source file name and method list are each fetched from the TCP debugger on first use
 * and kept for the life of the instance. Name and Type share a single decode of the signature, run
 * when name is still null, which also fills owner when none was set. JavaSourceExists,
 * JavaNameShort and Trl read Name or Type first, so they trigger that decode, and possibly the
 * signature query, before using the results.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.Oracle.Debugger.Enums;
using Quest.Toad.Oracle.Debugger.Exceptions;
using System.IO;

namespace Quest.Toad.Oracle.Debugger.Cache
{
    internal sealed class ClassCache 
    {
        /// <summary>
        /// JDWP reference type id; it is the key for every query this class sends to the TCP
        /// debugger.
        /// </summary>
        private long classId;
        private Quest.Toad.Trl.ITrl trl = null;
        /// <summary>
        /// Written only as an out argument of DecodeSignature, so it holds its default until Name
        /// or Type has run.
        /// </summary>
        private ClassType	type;
        /// <summary>
        /// Can be set through Owner before decoding; a decode never replaces a non-null owner.
        /// </summary>
        private string		owner = null;
        private string		name = null;
		private string		signature = null;
        private string		sourceFile = null;
        private string      javaNameShort = null;
        private bool        sourceExists = false;
        /// <summary>
        /// A separate flag is needed because false is a valid cached answer and cannot mark "not
        /// yet looked up".
        /// </summary>
        private bool        sourceExistsRetrieved = false;
        private List<JdwpReferenceMethod> methods;
        private JdwpDebugger debugger;
        /// <summary>
        /// Created with a null parent; in this class it is only ever cleared, by UpdateValues.
        /// </summary>
        private VariableCacheItem itemCache = null;

        public ClassCache(JdwpDebugger debugger, long classId)
        {
            this.debugger = debugger;
            this.classId = classId;
            this.itemCache = new VariableCacheItem(debugger.TcpDebugger, null);
        }

        /// <summary>
        /// The lookup runs once; later reads return the stored result even if the owner is changed
        /// afterwards.
        /// </summary>
        internal bool JavaSourceExists
        {
            get
            {
                // Reads type and name through their properties, so the signature is decoded and
                // the owner filled before the lookup.
                if (!sourceExistsRetrieved)
                {
                    sourceExists = JdwpHelper.JavaSourceExists(this.Type, this.owner, this.Name);
                    sourceExistsRetrieved = true;
                }
                return sourceExists;
            }
        }

        /// <summary>
        /// Null marks "not computed", so a null result from JavaShortName is not kept and the
        /// helper runs again on the next read.
        /// </summary>
        internal string JavaNameShort
        {
            get
            {
                if (javaNameShort == null)
                {
                    // Name is read into a local first so the decode can fill this.owner before it
                    // is passed to the helper.
                    string decodedName = this.Name;
                    javaNameShort = JdwpHelper.JavaShortName(this.owner, decodedName);
                }
                return javaNameShort;
            }
        }

        internal long ClassId 
        {
            get { return classId; }
        }

		/// <summary>
		/// Setting an owner before the first decode keeps it, because the decode only adopts a
		/// signature owner when this field is null.
		/// </summary>
		internal string Owner 
		{
			get { return owner; }
		    set { this.owner = value; }
		}

        internal string Name 
        {
            get
            {
                // The check is on name, not type, so a decode that leaves name null is repeated on
                // every read.
                if (this.name == null)
                {
                    string owner;
                    bool isArray;
                    JdwpHelper.DecodeSignature(this.Signature, out type, out owner, out name, out isArray);
                    // An owner from the signature is adopted only when none was set and it is
                    // non-empty, so a supplied owner wins.
                    if (this.owner == null && owner != null && owner.Length > 0)
                    {
                        this.owner = owner;
                    }
                }
                return this.name;
            }
        }

        internal ClassType Type 
        {
            get 
            {
                // Same guard and decode as Name, so whichever of the two is read first does the
                // work for both.
                if (this.name == null)
                {
                    string owner;
                    bool isArray;
                    JdwpHelper.DecodeSignature(this.Signature, out type, out owner, out name, out isArray);
                    if (this.owner == null && owner != null && owner.Length > 0)
                    {
                        this.owner = owner;
                    }
                }
                return type; 
            }
        }

		/// <summary>
		/// A signature set here is used by the next decode instead of querying the VM; once name is
		/// filled, a new signature does not cause a new decode.
		/// </summary>
		internal string Signature
		{
			get
			{
				if (this.signature == null)
				{
					signature = debugger.TcpDebugger.GetReferenceTypeSignature(this.classId);
				}
				return signature;
			}
		    set { this.signature = value; }
		}

        internal string SourceFile
        {
            get
            {
                if (sourceFile == null)
                {
                    // Keeps only the bare file name, e.g. a reported "src/Foo.java" becomes "Foo".
                    sourceFile = Path.GetFileNameWithoutExtension(debugger.TcpDebugger.GetSourceFileName(classId));
                }
                return sourceFile;
            }
        }

        internal Quest.Toad.Trl.ITrl Trl
        {
            get
            {
                // No object is built for None, JavaSource, Exception or Block types, so for those
                // the getter returns null unless one was set.
                if (trl == null && Type != ClassType.None && Type != ClassType.JavaSource && 
                    Type != ClassType.Exception && Type != ClassType.Block)
                {
                    trl = Quest.Toad.Trl.TrlScheme.CreateTrl(JdwpHelper.GetTrlType(Type), 
                        debugger.Connection.Scheme.Quote(debugger.Connection, Owner, true),
                        debugger.Connection.Scheme.Quote(debugger.Connection, Name, true), debugger.Connection);
                }
                return trl;
            }
            set 
            {
                trl = value;
            }
        }

        /// <summary>
        /// The list is fetched once through the out parameter and the same instance is returned on
        /// later calls.
        /// </summary>
        internal List<JdwpReferenceMethod> GetMethods()
        {
            if (methods == null)
            {
                debugger.TcpDebugger.GetReferenceMethods(classId, out methods);
            }
            return methods;
        }

        /// <summary>
        /// Only the variable item cache is cleared; signature, name, source and methods stay
        /// cached.
        /// </summary>
        internal void UpdateValues()
        {
            itemCache.Clear();
        }
    }
}
