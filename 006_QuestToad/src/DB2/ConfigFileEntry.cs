/*
 * Holds one entry read from a DB2 config file, either from the databases section (name, host,
 * port, user, password) or the dsncollection section (alias, name, host, port). The constructor
 * used fixes SectionType, and that decides the display text. ToString gives the alias for
 * dsncollection entries and "name/host:port" for databases entries, and CompareTo orders entries
 * by that text.
 */
using System;

//Namespace and classes implementation for parsing a DB2 config file
namespace Quest.Toad.DB2
{
    public class ConfigFileEntry : IComparable
    {
        public string Alias { get; set; }
        public string Name { get; set; }
        public string Host { get; set; }
        public string Port { get; set; }
        /// <summary>
        /// Plain concatenation, so Host "db1" and Port "50000" give "db1:50000", and a null part
        /// just leaves that side of the colon empty.
        /// </summary>
        public string HostAndPort { get { return Host + ":" + Port; } }
        public string UserId { get; set; }

        private string password;
        public string Password
        {
            get
            {
                // Any non-empty stored password reads back as a fixed run of asterisks, and null
                // or empty reads back as empty; PasswordUnhashed is the only way to get the stored
                // value.
                if (!string.IsNullOrEmpty(password))
                {
                    return "********";
                }
                return string.Empty;
            }
            set
            {
                password = value;
            }
        }

        public string PasswordUnhashed
        {
            get { return password; }
        }

        private ConfigSectionType sectionType;
        public ConfigSectionType SectionType { get { return sectionType; } }

        /// <summary>
        /// Leaves every string null and sectionType at its enum default.
        /// </summary>
        public ConfigFileEntry()
        {
        }

        public ConfigFileEntry(string name, string host, string port, string userId, string password)
        {
            Alias = string.Empty;
            Name = name;
            Host = host;
            Port = port;
            UserId = userId;
            Password = password;
            sectionType = ConfigSectionType.databases;
        }

        public ConfigFileEntry(string alias, string name, string host, string port)
        {
            Alias = alias;
            Name = name;
            Host = host;
            Port = port;
            sectionType = ConfigSectionType.dsncollection;
        }

        public override string ToString()
        {
            if (sectionType == ConfigSectionType.dsncollection)
            {
                return Alias;
            }
            else if (sectionType == ConfigSectionType.databases)
            {
                return Name + "/" + this.HostAndPort;
            }
            // Any other section type also displays the alias.
            return Alias;
        }


        /// <summary>
        /// Compares display strings with the current culture's string ordering; obj must be
        /// non-null because its ToString is called directly.
        /// </summary>
        public int CompareTo(object obj)
        {
            return ToString().CompareTo(obj.ToString());
        }
    }
}
