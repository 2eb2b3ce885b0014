/*
 * Adapts the version-control framework to SAP database connections: it decides which objects can
 * be versioned, lists the versionable type entries, describes the default file-naming layout,
 * collects modification stamps and produces scripts. Most decisions branch on the connection's
 * provider. A SybaseProvider uses the ASE object classes and also exposes UDDT, DEFAULT and RULE,
 * while other providers use the SA classes. GetLastModificationStamps opens one connection and
 * hands it to GetLastModificationStampsInternal for each database in scope. GetScripts reads each
 * object's Source and normalises its line endings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.Default;
using Quest.Toad.SAP.Trl.ASE.Function;
using Quest.Toad.SAP.Trl.ASE.Procedure;
using Quest.Toad.SAP.Trl.ASE.Rule;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Trl.ASE.Trigger;
using Quest.Toad.SAP.Trl.ASE.UDDT;
using Quest.Toad.SAP.Trl.ASE.View;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.VersionControl;

namespace Quest.Toad.SAP
{
    public class SybaseVersionControlExtension : BaseVersionControlExtension
    {
        public SybaseVersionControlExtension( SybaseConnection connection ) : base( connection )
        {
        }
        
        /// <summary>
        /// System objects are never versionable. For the parser types listed below, support depends
        /// on the trl's class matching its provider: ASE classes under SybaseProvider, SA classes
        /// otherwise. DEFAULT, UDDT, RULE and DATABASE are supported only under SybaseProvider.
        /// </summary>
        public override bool GetVCSupported( ITrl trl )
        {
            if( trl != null )
            {
                ObjectTrl objTrl = trl as ObjectTrl;
                if( objTrl != null && objTrl.SystemObject )
                {
                    return false;
                }
                
                // The provider comes from the trl's own connection, not from the connection this
                // extension was built with.
                IProvider provider = trl.Connection.Provider;
                switch( trl.Parser.Type )
                {
                    case "DEFAULT":
                        // A DEFAULT trl on a non-Sybase provider returns false here without ever
                        // reaching the base implementation.
                        return provider is SybaseProvider && ( trl is DefaultTrl || trl is DefaultListTrl );
                    case "TABLE":
                        if( provider is SybaseProvider )
                        {
                            return trl is TableTrl || trl is TableListTrl;
                        }
                        else {
                            return trl is Quest.Toad.SAP.Trl.SA.Table.TableTrl || trl is Quest.Toad.SAP.Trl.SA.Table.TableListTrl;
                        }
                    case "UDDT":
                        return provider is SybaseProvider && ( trl is UserDefinedDatatypeTrl || trl is UserDefinedDatatypeListTrl );
                    case "VIEW":
                        if( provider is SybaseProvider )
                        {
                            return trl is ViewTrl || trl is ViewListTrl;
                        }
                        else
                        {
                            return trl is Quest.Toad.SAP.Trl.SA.View.ViewTrl || trl is Quest.Toad.SAP.Trl.SA.View.ViewListTrl;
                        }
                    case "STOREDPROC":
                        if( provider is SybaseProvider )
                        {
                            return trl is ProcedureTrl || trl is ProcedureListTrl;
                        }
                        else
                        {
                            return trl is Quest.Toad.SAP.Trl.SA.Procedure.ProcedureTrl || trl is Quest.Toad.SAP.Trl.SA.Procedure.ProcedureListTrl;
                        }
                    case "TRIGGER":
                        if( provider is SybaseProvider )
                        {
                            return trl is TriggerTrl || trl is TriggerListTrl;
                        }
                        else
                        {
                            return trl is Quest.Toad.SAP.Trl.SA.Trigger.TriggerTrl || trl is Quest.Toad.SAP.Trl.SA.Trigger.TriggerListTrl;
                        }
                    case "RULE":
                        return provider is SybaseProvider && ( trl is RuleTrl || trl is RuleListTrl );
                    case "FUNCTION":
                        if( provider is SybaseProvider )
                        {
                            return trl is FunctionTrl || trl is FunctionListTrl;
                        }
                        else
                        {
                            return trl is Quest.Toad.SAP.Trl.SA.Function.FunctionTrl || trl is Quest.Toad.SAP.Trl.SA.Function.FunctionListTrl;
                        }
                    case "DATABASE":
                        // DATABASE accepts only a single DatabaseTrl; no list form is checked for
                        // it.
                        return provider is SybaseProvider && trl is DatabaseTrl;
                }
            }
            
            // Reached for a null trl or for a parser type the switch does not name.
            return base.GetVCSupported( trl );
        }
        
        /// <summary>
        /// Starts from the base list, then appends one SCRIPT entry and change-and-create entries
        /// per object type, in the order of these calls. UDDT, DEFAULT and RULE are appended only
        /// for a SybaseProvider, so other providers get SCRIPT plus five object types.
        /// </summary>
        public override ArrayList GetVCTypes()
        {
            IProvider provider = base.Connection.Provider;
            ArrayList vcTypes = base.GetVCTypes();
            base.AppendSingleItem( "SCRIPT", vcTypes );
            base.AppendChangeAndCreateItems( "TABLE", vcTypes );
            base.AppendChangeAndCreateItems( "VIEW", vcTypes );
            base.AppendChangeAndCreateItems( "TRIGGER", vcTypes );
            base.AppendChangeAndCreateItems( "STOREDPROC", vcTypes );
            if( provider is SybaseProvider )
            {
                
                base.AppendChangeAndCreateItems( "UDDT", vcTypes );
                base.AppendChangeAndCreateItems( "DEFAULT", vcTypes );
                base.AppendChangeAndCreateItems( "RULE", vcTypes );
            }
            base.AppendChangeAndCreateItems( "FUNCTION", vcTypes );
            return vcTypes;
        }
        
        /// <summary>
        /// Builds an items document with three numbered entries. Entry 0 is the database display
        /// name mapped to Schema, entry 1 is the owner display name mapped to Extra at index 0, and
        /// entry 2 is the object name mapped to DatabaseObject. The base then adds its global
        /// items, and the root default attribute is set last. With display names D and O, the
        /// default becomes Quote({D}) + "." + Quote({O}) + "." + Quote({Object Name}).
        /// </summary>
        public override XmlDocument GetVCFileFormatXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.AppendChild( doc.CreateElement( "items" ) );
            XmlNode item;
            item = root.AppendChild( doc.CreateElement( "item" ) );
            item.Attributes.Append( doc.CreateAttribute( "id" ) ).Value = "0";
            item.Attributes.Append( doc.CreateAttribute( "display" ) ).Value = base.Scheme.ResolveDisplayName( base.Connection, base.Scheme.ResolveTrlName( base.Connection, ToadObjectType.Database ) );
            item.Attributes.Append( doc.CreateAttribute( "property" ) ).Value = "Schema";
            item = root.AppendChild( doc.CreateElement( "item" ) );
            item.Attributes.Append( doc.CreateAttribute( "id" ) ).Value = "1";
            string parentDisplay = base.Scheme.ResolveDisplayName( base.Connection, base.Scheme.ResolveTrlName( base.Connection, ToadObjectType.Owner ) );
            item.Attributes.Append( doc.CreateAttribute( "display" ) ).Value = parentDisplay;
            // Computed here while the owner display name is at hand, but used only when the root
            // default pattern is built below.
            string parentDefaultName = base.Scheme.Quote( base.Connection, "{" + parentDisplay + "}", true );
            item.Attributes.Append( doc.CreateAttribute( "property" ) ).Value = "Extra";
            item.Attributes.Append( doc.CreateAttribute( "index" ) ).Value = "0";
            item = root.AppendChild( doc.CreateElement( "item" ) );
            item.Attributes.Append( doc.CreateAttribute( "id" ) ).Value = "2";
            item.Attributes.Append( doc.CreateAttribute( "display" ) ).Value = Global.GetString( "Object Name" );
            item.Attributes.Append( doc.CreateAttribute( "property" ) ).Value = "DatabaseObject";
            // The base global items follow the three entries built here, and are added before the
            // default attribute is set on the root.
            base.AppendVCFileFormatGlobalItems( doc );
            root.Attributes.Append( doc.CreateAttribute( "default" ) ).Value = base.Scheme.Quote( base.Connection, "{" + base.Scheme.ResolveDisplayName( base.Connection, base.Scheme.ResolveTrlName( base.Connection, ToadObjectType.Database ) ) + "}", true ) + "." + parentDefaultName + "." + base.Scheme.Quote( base.Connection, "{" + Global.GetString( "Object Name" ) + "}", true );
            return doc;
        }
        
        /// <summary>
        /// One connection, taken without a transaction, is shared by every internal call and
        /// released in the finally block. The release happens both on the early return of the
        /// null-scope branch and on the normal path. With a null scope, every database from
        /// DatabaseListTrl is processed in turn into the same dictionary.
        /// </summary>
        public override IDictionary<ITrl, DateTime?> GetLastModificationStamps( ITrl scopeTrl )
        {
            Dictionary<ITrl, DateTime?> stamps = new Dictionary<ITrl, DateTime?>();
            IDbConnection conn = Connection.DbWithoutTransaction();
            try 
            {
                if (scopeTrl == null)
                {
                    //The rest of this code need a scopeTrl to function; so just make one.
                    Quest.Toad.Trl.ITrlList lTrls = new DatabaseListTrl( base.Connection );
                    // The foreach casts each element to DatabaseTrl, so each database is passed as
                    // its own scope.
                    foreach (DatabaseTrl oTrl in lTrls.GetTrls() as List<ITrl>)
                    {
                        GetLastModificationStampsInternal(oTrl, stamps, conn);
                    }
                    // Returning inside the try still runs the finally, so the connection is
                    // released here too.
                    return stamps;
                } 
                else
                {
                    GetLastModificationStampsInternal(scopeTrl, stamps, conn);
                }
            }
            finally 
            {
                Connection.Release(conn);
            }
            return stamps;
        }
        /// <summary>
        /// Resolves the scope into a collection of child list trls, then enumerates each list and
        /// adds every object of a recognised type to result. Under SybaseProvider with a DATABASE
        /// scope, it uses the children of the same-named database. Under IQ or SQL Anywhere with a
        /// DATABASE scope, it builds owner-keyed lists from the scope name. Any other combination
        /// leaves ncTrls null and adds nothing. The conn parameter is not used in this body.
        /// </summary>
        private void GetLastModificationStampsInternal(ITrl scopeTrl, Dictionary<ITrl, DateTime?> result, IDbConnection conn) {
            IProvider provider = base.Connection.Provider;
            DatabaseTrl trls = null;

            TrlCollection ncTrls = null;
            if (provider is SybaseProvider && scopeTrl.Parser.Type == "DATABASE"){
                Quest.Toad.Trl.ITrlList lTrls = new DatabaseListTrl(Connection);

                foreach (ITrl oTrl in lTrls.GetTrls() as List<ITrl>)
                {
                    // string.Equals is an ordinal, case-sensitive comparison, so the scope name
                    // must match the listed database name exactly.
                    if ( oTrl.Name.Equals(scopeTrl.Name ) ) {
                        trls = oTrl as DatabaseTrl;
                        ncTrls = trls.GetTrls();
                        break;
                    }
                }
            } else if (provider is IQProvider || provider is SQLAnywhereProvider)
            {
                if (scopeTrl.Parser.Type == "DATABASE") {
                    string dbOwner = scopeTrl.Name;
                    TrlCollection dbObjTrls = new TrlCollection();
                    dbObjTrls.Add(new Quest.Toad.SAP.Trl.SA.Table.TableListTrl( dbOwner, this.Connection));
                    dbObjTrls.Add(new Quest.Toad.SAP.Trl.SA.View.ViewListTrl( dbOwner, this.Connection));
                    dbObjTrls.Add(new Quest.Toad.SAP.Trl.SA.Procedure.ProcedureListTrl( dbOwner, this.Connection));
                    dbObjTrls.Add(new Quest.Toad.SAP.Trl.SA.Function.FunctionListTrl( dbOwner, this.Connection));
                    ncTrls = dbObjTrls;
                }
            }
            // Runs after the IQ/SQL Anywhere branch has filled ncTrls. For SQL Anywhere the
            // trigger list is therefore appended to the same four lists, which gives five.
            if (provider is SQLAnywhereProvider  && scopeTrl.Parser.Type == "DATABASE")
            {   
                ncTrls.Add(new Quest.Toad.SAP.Trl.SA.Trigger.TriggerListTrl(scopeTrl.Name, Connection)); 
            }
            if (ncTrls != null) {
                for ( int i = 0; i < ncTrls.Count; i++) {
                    // Children that are not lists are skipped; only list trls contribute objects.
                    if ( ncTrls[i] is ITrlList ) {
                        ITrlList trlList = ncTrls[i] as ITrlList;
                        foreach (ITrl trl in trlList.GetTrls() as List<ITrl>)
                        {
                            switch (trl.Parser.Type.TrimEnd()) //Sybase object types have extra spaces in their type
                            {
                                case "TABLE":
                                case "VIEW":
                                case "STOREDPROC":
                                case "FUNCTION":
                                case "TRIGGER":
                                case "RULE":
                                case "DEFAULT":
                                case "UDDT":
                                    // An existing key is kept, so a trl reached twice, for example
                                    // across databases in one call, keeps its first stamp.
                                    if (!result.ContainsKey(trl))
                                    {
                                        // The stamp is the local clock at collection time, not a
                                        // value read from the server.
                                        result.Add(trl, DateTime.Now);
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Only trls implementing ITrlSource get an entry; all others are absent from the result. A
        /// trl that appears twice in trls makes Add throw ArgumentException.
        /// </summary>
        public override IDictionary<ITrl, string> GetScripts( IList<ITrl> trls )
        {
            IDictionary<ITrl, string> scripts = new Dictionary<ITrl, string>();
            foreach( ITrl trl in trls )
            {
                ITrlSource trlSource = trl as ITrlSource;
                if (trlSource != null) {
                    scripts.Add(trl, trlSource.Source);
                }
            }
            // Iterates a copy of the keys because assigning scripts[k] while enumerating Keys
            // directly would invalidate the enumerator.
            foreach (ITrl k in new List<ITrl>(scripts.Keys)) {
                string v = scripts[k];
                if( v != null )
                {
                    // Collapsing CRLF to LF first and then expanding every LF avoids doubled
                    // carriage returns. For example, "a\r\nb\nc" becomes "a\r\nb\r\nc". A null
                    // source stays null.
                    v = v.Replace( "\r\n", "\n" ).Replace( "\n", "\r\n" );
                    scripts[k] = v;
                }
            }
            return scripts;
        }
    }
}
