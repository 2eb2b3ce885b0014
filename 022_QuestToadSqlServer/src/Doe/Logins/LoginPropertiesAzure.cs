using System.Text;
using Quest.Toad.SqlServer.Doe.Common.Enums;
using Quest.Toad.SqlServer.Trl.Logins;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Doe.Logins
{
    /// <summary>
    /// A login of an Azure SQL server: only SQL authentication with a password; no default
    /// database, policy options or server roles.
    /// </summary>
    public sealed class LoginPropertiesAzure : LoginProperties
    {
        public LoginPropertiesAzure(ITrl loginTrl, EnumActionType actionType)
            : base(loginTrl, actionType)
        {
        }

        protected override void Load(ITrl loginTrl)
        {
            Name = loginTrl.Parser.Schema;
            LoginPropertiesTrl properties = new LoginPropertiesTrl(loginTrl.Location + "/PROPERTIES", loginTrl.Connection);
            object data = properties.Data;
            if (properties.Exception != null)
                throw properties.Exception;
            Enabled = properties.Enabled;
        }

        protected override string GetCreateScript()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("CREATE LOGIN ").Append(Quote(Name)).Append(" WITH PASSWORD = ").Append(Literal(Password));
            return sb.ToString();
        }
    }
}
