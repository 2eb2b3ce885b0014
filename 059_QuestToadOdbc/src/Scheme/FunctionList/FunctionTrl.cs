/*
 * Represents one function in the ODBC browser tree. The function name and an optional owner are
 * encoded in the trl string. It supplies the description, drop SQL, a script and the child tabs.
 * Child tabs come from the scheme definition for this trl's type, plus database-level lists when
 * this type is the scheme's schema type, plus a script tab when the connection supports procedure
 * source. Catalog access borrows a non-pooled connection and rolls back and releases it in
 * finally.
 */
using System;
using System.Text;
using Quest.FastData;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Odbc.Dov;
using Quest.Toad.Odbc.Scheme.TableList;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.FunctionList
{
    public sealed class FunctionTrl : ObjectTrl, ITrlDrop, ITrlDropOption, ICloneable, ITrlSource
    {
        /// <summary>
        /// The name and owner are folded into the location string, which later reads parse back.
        /// </summary>
        public FunctionTrl(string trl, string functionName, string owner, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(FunctionTrl), trl, functionName, owner), conn)
        {
        }

        public override string Description => "Function " + FunctionWithOwner;
        public string FunctionWithOwner
        {
            get
            {
                // With owner "LIB" and name "F1" this gives "LIB.F1"; an empty owner gives just
                // "F1".
                if (string.IsNullOrEmpty(Owner))
                    return Name;
                return Owner + "." + Name;
            }
        }

        public string Owner
        {
            get
            {
                // The owner is the first extra part of the trl string and is empty when there is
                // none.
                if (Parser.Extra == null || Parser.Extra.Length == 0)
                    return string.Empty;
                return Parser.Extra[0];
            }
        }

        public override string Name => Parser.DatabaseObject;

        public object DropOptions => null;
        public object GenerateSqlDropOptions => DropOptions;
        public string GetDropSql(object options)
        {
            StringBuilder sb = new StringBuilder();
            // The object name comes from TrlScheme, so any quoting or qualification follows its
            // rules.
            sb.Append("DROP function ");
            sb.Append(TrlScheme.ObjectName(this));
            return sb.ToString();
        }
        public static void CreateFunction(object sender, ITrl[] trls)
        {
            // Only a palette sender does anything: it opens an editor on the "iseries_func"
            // snippet bound to the palette's connection and current schema.
            if (sender is ObjectPaletteControl paletteControl)
            {
                string template = "iseries_func";
                var editor = new EditorForm();
                editor.InsertSnippet(template);
                ((DocumentForm) editor).Connection = paletteControl.Connection;
                editor.SelectedDatabase = paletteControl.CurrentSchema;
                Global.MainForm.AddDocument(editor);
            }
        }
        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        public object Clone()
        {
            // Rebuilds from Location and Connection alone, with null name and owner.
            return new FunctionTrl(this.Location, null, null, this.Connection);
        }

        public string Source => RecreateSource;
        public string RecreateSource
        {
            get
            {
                // Without procedure-source support, a localized SQL comment is returned instead of
                // a script.
                if (((OdbcToadConnection) Connection).SupportProcedureSource)
                {
                    FunctionSourceTrl sourceTrl = new FunctionSourceTrl(this);
                    return sourceTrl.Source;
                }
                return Global.GetString("/*Toad doesn't support scripting functions for this database.*/");
            }
        }

        public override int ImageIndex => 87;
        public override int SelectedImageIndex => 87;
        public override int StateImageIndex => -1;
        public override TrlCollection GetTrls()
        {
            var trls = new TrlCollection();
            var scheme = ((OdbcToadConnection) this.Connection).SchemeDefinition;
            // Tab definitions are looked up by the type parsed from this trl's location.
            var functions = scheme.GetType( this.Parser.Type );

            foreach ( var def in functions.TabTrls )
            {
                // Each tab is added only if its definition can handle this connection.
                if ( def.CanHandle( this.Connection ) )
                    trls.Add( def.BaseTrlImplementation.CreateTrl( this.Connection, this.Location, def ) );
            }

            //include the database-level objects if they are tabs for this definition.
            if ( scheme.SchemaType == functions )
            {
                // A copy of this trl's parser has its object cleared and its type switched, so
                // each schema-level list is built at the parent schema location.
                TrlParser parser = new TrlParser( this );
                parser.DatabaseObject = null;
                foreach ( TypeTrlDefinition def in scheme.Types )
                {
                    if ( def.InSchema )
                    {
                        parser.Type = def.Id;
                        trls.Add( def.BaseTrlImplementation.CreateTrl( this.Connection, parser.Trl, def ) );
                    }
                }
            }

            // The script tab comes last, and only when source is supported.
            if ( ( (OdbcToadConnection)this.Connection ).SupportProcedureSource )
                trls.Add( new FunctionSourceTrl( this ) );

            return trls;
        }

        /// <summary>
        /// Counts catalog rows whose type is Input or Input/Output, ignoring case. For example,
        /// Input, Output and Input/Output give 2, and rows with a null type are skipped.
        /// </summary>
        public int NumberOfColumnParameters
        {
            get
            {
                int count = 0;
                var nativeConn = (NativeOdbcConnection)Connection.Db( ConnectionType.NonPooled );
                try
                {
                    FastTable parameters = nativeConn.GetProcedureColumns( Parser.Schema, Name );
                    foreach ( FastRow row in parameters.Rows )
                    {
                        if ( ( row["COLUMN_TYPE_NAME"] != null ) &&
                             ( ( (object)row["COLUMN_TYPE_NAME"] ).ToString().Equals( "Input", StringComparison.InvariantCultureIgnoreCase ) || 
                               ( (object)row["COLUMN_TYPE_NAME"] ).ToString().Equals( "Input/Output", StringComparison.InvariantCultureIgnoreCase ) ) )
                            count++;
                    }
                }
                finally
                {

                    Connection.RollbackConnection( nativeConn );
                    Connection.Release( nativeConn );
                }
                return count;
            }
        }
    }
}
