/*
 * Builds the creation script for one login on the login's Script page. It makes a CreateLike login
 * properties object for the login named in this TRL's path and appends that object's script. Azure
 * connections use the Azure properties class and all others use the standard one. Both branches
 * set the same two script options before generating the script.
 */
using System.Linq;
using System.Text;
using Quest.Toad.Data.Sql.Data;
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Common;
using Quest.Toad.SqlServer.Doe.Logins;
using Quest.Toad.SqlServer.Doe.Utils;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl.Logins
{
	public class LoginObjectScriptTrl : BaseObjectScriptTrl
	{
		public LoginObjectScriptTrl(string trlPath, IConnection iconn)
			: base(trlPath, iconn) {
		}

		protected override Quest.Toad.SqlServer.Common.ScriptClass GetScriptFromDoeObject(Quest.Toad.SqlServer.Doe.Base.ScriptOptions scriptOptions) {
			StringBuilder script = new StringBuilder();
			if(Utils.IsAzure(this.BaseTrl.Connection)) {
				LoginPropertiesAzure azurePropTrl = new LoginPropertiesAzure(this.BaseTrl, Quest.Toad.SqlServer.Doe.Common.Enums.EnumActionType.CreateLike) {
					ScriptOptions = scriptOptions
				};
				// Passwords are kept out of the script text. These settings are made on the
				// options object reached through the properties object, after the caller's
				// scriptOptions has been assigned to it.
				azurePropTrl.ScriptOptions.ShowPasswordOpenly = false;
				azurePropTrl.ScriptOptions.ScriptForScriptPage = true;
				script.Append(azurePropTrl.GetScript());
			} else {
				LoginProperties prop = new LoginProperties(this.BaseTrl, Quest.Toad.SqlServer.Doe.Common.Enums.EnumActionType.CreateLike) {
					ScriptOptions = scriptOptions
				};
				prop.ScriptOptions.ShowPasswordOpenly = false;
				prop.ScriptOptions.ScriptForScriptPage = true;
				script.Append(prop.GetScript());
			}
			return new ScriptClass(script);
		}

		public override string DatabaseName
		{
			get { return null; }
		}

		public override ITrl BaseTrl
		{
			// Calls LoginTrl.GetTrl on every read, using this TRL's connection and its schema
			// segment, which holds the login name. GetScriptFromDoeObject reads it twice per call.
			get { return LoginTrl.GetTrl(this.Connection, this.Parser.Schema); }
		}

		public override Quest.Toad.Db.ToadObjectType ObjectType {
			get {
				return ToadObjectType.Security_Login;
			}
		}

		public override Quest.Toad.SqlServer.Doe.Common.ExtendedProperties.ExtendedPropsObjectInfo ExtendedPropInfo {
			get {
				return null;
			}
		}

		public static LoginObjectScriptTrl GetLoginObjectScriptTrl(string baseTrlLocation, IConnection connection)
		{
			// The script TRL is the base login TRL path with "/SCRIPT" appended, so a base
			// location "X" becomes "X/SCRIPT".
			string objectScriptTrlLocation = baseTrlLocation + "/SCRIPT";
			return new LoginObjectScriptTrl(objectScriptTrlLocation, connection);
		}
	}
}
