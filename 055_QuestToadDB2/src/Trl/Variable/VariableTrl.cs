/*
 * Node for a single global variable. It exposes child nodes for properties, dependencies and
 * script history, and it builds the variable's drop statement. The module name, when present, is
 * the first extra segment parsed from the trl. Its presence switches the drop statement from a
 * plain DROP VARIABLE to ALTER MODULE ... DROP VARIABLE.
 */
using System;

using Quest.Toad.Db;
using Quest.Toad.DB2.Trl;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.Trl.DropObjects;

namespace Quest.Toad.DB2.Trl.Variable
{
    public sealed class VariableTrl : DB2ObjectTrl, ITrlDrop, ITrlSource, ITrlDropOption
    {
        public VariableTrl(string trl, IConnection conn) : base(trl, conn)
        {
            
            // Uses the same image index as the variable list.
            ImageIndex = 751;
        }
        protected internal override TrlCollection CreateTlrCollection()
        {
            TrlCollection tlrCollection = new TrlCollection();
            tlrCollection.Add(new VariablePropertyTrl(Location + "/PROPERTIES", Connection));
            tlrCollection.Add(new VariableDependencyTrl(Location + "/DEPENDENCY", Connection));
            tlrCollection.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, this.Connection));
            return tlrCollection;
            
        }
        public override string Module
        {
            // Null when the trl carries no extra segment, which means the variable is not inside a
            // module.
            get { return Parser.HasExtra() ? Parser.Extra[0] : null; }
        }

        #region ITrlDrop Members

        /// <summary>
        /// The options argument is not read. With schema S, name V and no module, the result is
        /// DROP VARIABLE with S and V each quoted by DoubleQuote, then the statement terminator.
        /// With module M, the result is ALTER MODULE S.M, a CRLF, then DROP VARIABLE V and the
        /// terminator. The module name has only trailing blanks trimmed.
        /// </summary>
        public string GetDropSql(object options)
        {
            string moduleName = Parser.HasExtra() ? Parser.Extra[0] : null;
            if (string.IsNullOrEmpty(moduleName))
            {
                return string.Format(
                    "DROP VARIABLE {0}.{1}{2}",
                    DB2TrlParser.DoubleQuote(Parser.Schema.Trim()),
                    DB2TrlParser.DoubleQuote(Parser.DatabaseObject.Trim()),
                    DB2Settings.Instance.StatementTerminator);
            }
            return string.Format("ALTER MODULE {0}.{1}\r\n  DROP VARIABLE {2}{3}",
                    DB2TrlParser.DoubleQuote(Parser.Schema.Trim()),
                    DB2TrlParser.DoubleQuote(moduleName.TrimEnd()),
                    DB2TrlParser.DoubleQuote(Parser.DatabaseObject.Trim()),
                    DB2Settings.Instance.StatementTerminator);
        }
        public object DropOptions
        {
            // A new VariableDropOption is created on every read.
            get { return new VariableDropOption(); }
        }
        object ITrlDropOption.GenerateSqlDropOptions
        {
            get { return DropOptions; }
        }

        #endregion
    }
}
