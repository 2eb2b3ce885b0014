/*
 * Emits the statements that point the current schema register at a base schema and updates the
 * shared CNSScript register state that ScriptAction compares against. In reset mode, which the
 * one-argument constructor selects, it acts only when a schema is recorded and afterwards clears
 * both the recorded schema and the recorded path. Otherwise it records the schema it resolved. It
 * contributes no messages and has no pair.
 */
using System.Collections.Generic;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class ScriptActionResetRegisters : IScriptAction
    {
        private readonly ICNSRootManager _rm;
        private readonly bool _toReset;
        public string Schema { get; set; }
        public ScriptActionResetRegisters(ICNSRootManager rootManager)
            : this(true, rootManager)
        {
        }

        public ScriptActionResetRegisters(bool toReset, ICNSRootManager rootManager)
        {
            this._rm = rootManager;
            this._toReset = toReset;
        }

        public ICNSPair Pair => null;

        public IList<string> GetScript()
        {
            var scriptBuilder = new ScriptBuilder(true);

            // Since && binds tighter than ||, reset mode acts only when a schema is recorded,
            // while non-reset mode also acts when Schema is set.
            if (CNSScript.CurrentSchema != null || !this._toReset && this.Schema != null)
            {
                var schemaName = this.Schema;
                // Fallback order is Schema, then the connection's default schema, then the login,
                // then the OS user name; the last two are upper-cased, so login db2inst1 becomes
                // DB2INST1.
                if (string.IsNullOrEmpty(schemaName))
                {
                    schemaName = _rm.ServerForExecute.Connection.Parameters.DefaultSchemaAuth;
                }

                if (string.IsNullOrEmpty(schemaName))
                {
                    schemaName = _rm.ServerForExecute.Connection.Parameters.Login;
                    if (string.IsNullOrEmpty(schemaName))
                    {
                        schemaName = System.Environment.UserName;
                    }
                    schemaName = schemaName.ToUpperInvariant();
                }

                // The chosen name goes through the execution server's Mapper before it is compared
                // or written.
                schemaName = ((ICNSContainer)_rm.ServerForExecute).Mapper.GetMappedOrEqual(NodeId.Create(schemaName, SQLObject.Schema, null), null).Name;

                bool quote = (QuotingTypeInd)_rm.PLSettings.GetOption(PlOptionIdx.Quoting) == QuotingTypeInd.Quote;
                // Nothing is written when the mapped name already equals the recorded schema, but
                // the state update below still runs.
                if (schemaName != CNSScript.CurrentSchema)
                {
                    scriptBuilder.AppendFormat(null, "SET CURRENT SCHEMA = {0}{1}", schemaName.Quote(quote), ((CNS2RootManager)_rm).StatementDelimiter);

                    // On DB2 for z/OS the SQLID is also set, using the unquoted name inside a
                    // string literal.
                    if (_rm.DBType == DBInd.DB2ZOS)
                    {
                        scriptBuilder.AppendFormat(null, "SET CURRENT SQLID = '{0}'{1}", schemaName, ((CNS2RootManager)_rm).StatementDelimiter);
                    }

                }

                if (this._toReset)
                {
                    CNSScript.CurrentSchema = null;
                    CNSScript.CurrentPath = null;
                }
                else
                {
                    CNSScript.CurrentSchema = schemaName;
                }
            }

            return scriptBuilder.BuiltScriptList;
        }

        #region Implementation of IScriptAction

        public IEnumerable<string> Messages
        {
            get { yield break; }
        }

        public ScriptActionType ActionType => ScriptActionType.None;

        #endregion
    }
}
