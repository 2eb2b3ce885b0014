/*
 * Oracle-specific proxy command builder. Its four option properties go through the base class's
 * GetProperty and SetProperty. The Actual* overrides create the real Devart OracleDataAdapter and
 * OracleCommandBuilder, and choose a Get*Command overload from the length of the parameters array.
 */
using System;
using System.Data;
using Devart.Data.Oracle;
using Quest.Toad.Db.ConnectionProxy;

namespace Quest.Toad.Oracle.Proxy
{
    [Serializable]
    public class OracleProxyCommandBuilder : ProxyConnectionCommandBuilder
    {
        public OracleProxyCommandBuilder(ProxyConnectionAdapter adapter) : base(adapter)
        {
        }

        public string UpdatingFields
        {
            get { return (string)GetProperty(); }
            set { SetProperty(value); }
        }

        public ConflictOption ConflictOption
        {
            get { return (ConflictOption)GetProperty(); }
            set { SetProperty(value); }
        }

        public bool Quoted
        {
            get { return (bool)GetProperty(); }
            set { SetProperty(value); }
        }

        public bool SetAllValues
        {
            get { return (bool)GetProperty(); }
            set { SetProperty(value); }
        }

        protected override IDbDataAdapter ActualCreateDataAdapter(IDbCommand actualCommand)
        {
            return new OracleDataAdapter((OracleCommand)actualCommand);
        }

        protected override object ActualCreateBuilder(IDbDataAdapter actualAdapter, IDbCommand actualCommand)
        {
            // A new builder starts with OverwriteChanges, quoted identifiers, and SetAllValues set
            // to false.
            return new OracleCommandBuilder((OracleDataAdapter)actualAdapter)
            {
                ConflictOption = ConflictOption.OverwriteChanges,
                Quoted = true,
                SetAllValues = false
            };
        }

        protected override IDbCommand ActualGetUpdateCommand(object actualBuilder, object[] parameters)
        {
            // A one-element array passes a bool, and a two-element array passes a string[] and a
            // bool. Any other length, including an empty array, calls the parameterless overload.
            // A wrong element type throws InvalidCastException.
            if (parameters.Length == 1)
                return ((OracleCommandBuilder)actualBuilder).GetUpdateCommand((bool)parameters[0]);
            if (parameters.Length == 2)
                return ((OracleCommandBuilder)actualBuilder).GetUpdateCommand((string[])parameters[0], (bool)parameters[1]);
            return ((OracleCommandBuilder)actualBuilder).GetUpdateCommand();
        }

        protected override IDbCommand ActualGetInsertCommand(object actualBuilder, object[] parameters)
        {
            // Uses the same dispatch as updates. OraOracleProxyCommandBuilder sends the
            // two-element form { fields, useColumnsForParameterNames }.
            if (parameters.Length == 1)
                return ((OracleCommandBuilder)actualBuilder).GetInsertCommand((bool)parameters[0]);
            if (parameters.Length == 2)
                return ((OracleCommandBuilder)actualBuilder).GetInsertCommand((string[])parameters[0], (bool)parameters[1]);
            return ((OracleCommandBuilder)actualBuilder).GetInsertCommand();
        }

        protected override IDbCommand ActualGetDeleteCommand(object actualBuilder, object[] parameters)
        {
            // Delete has no field-list overload, so a two-element array falls through to the
            // parameterless call.
            if (parameters.Length == 1)
                return ((OracleCommandBuilder)actualBuilder).GetDeleteCommand((bool)parameters[0]);
            return ((OracleCommandBuilder)actualBuilder).GetDeleteCommand();
        }
    }
}
