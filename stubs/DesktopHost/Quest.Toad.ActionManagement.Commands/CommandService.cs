// Stand-in for the desktop program's command service (Quest.Toad.ActionManagement.Commands, not here): runs a
// program command on a connection (raised for whoever hosts it).
using System;

namespace Quest.Toad.ActionManagement.Commands
{
    public partial class CommandService
    {
        public event EventHandler<DBCommandEventArgs> DBCommandExecuted;

        public void ExecuteDBCommand(EnumToadExtCommands command, Quest.Toad.Db.Connection connection, object parameter, object context)
        {
            EventHandler<DBCommandEventArgs> handler = DBCommandExecuted;
            if (handler != null)
                handler(this, new DBCommandEventArgs { Command = command, Connection = connection, Parameter = parameter, Context = context });
        }
    }

    public partial class DBCommandEventArgs : EventArgs
    {
        public EnumToadExtCommands Command { get; set; }
        public Quest.Toad.Db.Connection Connection { get; set; }
        public object Parameter { get; set; }
        public object Context { get; set; }
    }
}
