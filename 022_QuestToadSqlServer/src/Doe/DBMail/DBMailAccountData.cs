/*
 * Editor object for a Database Mail account: its name and description, the sending address,
 * display and reply address, the SMTP server and port, SSL, and the credentials. Two instances are
 * equal when their properties are equal, leaving out the properties named in
 * CompareIgnorePropertiesNames, and the hash code is taken over the same properties.
 */
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SqlServer.Doe.Base;
using Quest.Toad.SqlServer.Doe.Utils;

namespace Quest.Toad.SqlServer.Doe.DBMail
{
    /// <summary>
    /// A Database Mail account (msdb.dbo.sysmail_account with its SMTP server): the address mail
    /// goes out from and how the SMTP server is reached.
    /// </summary>
    public sealed class DBMailAccountData : BaseGlobalizedObject
    {
        public DBMailAccountData()
        {
            // A new account starts on port 25, the standard SMTP port; every other property keeps
            // its type default.
            Port = 25;
        }

        [PropertyOrder(10), GlobalizedCategory("Account"), GlobalizedName("Account name")]
        public string AccountName { get; set; }

        [PropertyOrder(20), GlobalizedCategory("Account"), GlobalizedName("Description")]
        public string Description { get; set; }

        [PropertyOrder(30), GlobalizedCategory("Outgoing mail"), GlobalizedName("E-mail address")]
        public string EmailAddress { get; set; }

        [PropertyOrder(40), GlobalizedCategory("Outgoing mail"), GlobalizedName("Display name")]
        public string DisplayName { get; set; }

        [PropertyOrder(50), GlobalizedCategory("Outgoing mail"), GlobalizedName("Reply e-mail")]
        public string ReplyToAddress { get; set; }

        [PropertyOrder(60), GlobalizedCategory("Outgoing mail"), GlobalizedName("Server name")]
        public string ServerName { get; set; }

        [PropertyOrder(70), GlobalizedCategory("Outgoing mail"), GlobalizedName("Port number")]
        public int Port { get; set; }

        [PropertyOrder(80), GlobalizedCategory("Outgoing mail"), GlobalizedName("Requires a secure connection (SSL)")]
        public bool EnableSsl { get; set; }

        [PropertyOrder(90), GlobalizedCategory("Authentication"), GlobalizedName("Windows authentication with the Database Engine's credentials")]
        public bool UseDefaultCredentials { get; set; }

        [PropertyOrder(100), GlobalizedCategory("Authentication"), GlobalizedName("User name")]
        public string UserName { get; set; }

        /// <summary>
        /// PasswordPropertyText makes the property grid mask the text as it is typed.
        /// </summary>
        [PropertyOrder(110), GlobalizedCategory("Authentication"), GlobalizedName("Password"), PasswordPropertyText(true)]
        public string Password { get; set; }

        /// <summary>
        /// Any non-DBMailAccountData, including null, is unequal; otherwise the properties are
        /// compared one by one, except those in CompareIgnorePropertiesNames.
        /// </summary>
        public override bool Equals(object obj)
        {
            DBMailAccountData other = obj as DBMailAccountData;
            return other != null && DoeUtils.EqualsByProperties(this, other, CompareIgnorePropertiesNames);
        }

        public override int GetHashCode()
        {
            // Uses the same ignore list as Equals, so two equal accounts get the same hash code;
            // change the two together.
            return DoeUtils.GetHashCodeByProperties(this, CompareIgnorePropertiesNames);
        }
    }
}
