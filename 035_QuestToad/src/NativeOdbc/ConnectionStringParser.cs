/*
 * Splits an ODBC-style "key=value;key=value" string into DSN, user, password and driver fields,
 * and puts every other pair into a dictionary.
 */
using System;
using System.Collections.Generic;

namespace Quest.Toad.NativeOdbc {
    public sealed class ConnectionStringParser {
        public readonly string ConnectionString;
        public readonly string Dsn;
        public readonly string Username;
        public readonly string Password;
        public readonly string Driver;

        public Dictionary<string, string> ExtraParameters {
            get { return _extraParameters; }
        }

        readonly Dictionary<string, string> _extraParameters = new Dictionary<string, string>();

        public ConnectionStringParser(string connectionString) {
            ConnectionString = connectionString;
            _extraParameters.Clear();
            if (!string.IsNullOrEmpty(connectionString)) {
                // Pairs are split on ';' and then on '='. A piece that does not contain exactly
                // one '=' is dropped, so "Pwd=a=b" and "ReadOnly" are ignored and leave Password
                // null.
                string[] kv_list = connectionString.Split(';');
                foreach (string kv in kv_list) {
                    if (!string.IsNullOrEmpty(kv)) {
                        string[] ss = kv.Split('=');
                        if (ss.Length == 2) {
                            // Key names are compared ignoring case but are not trimmed, so "
                            // dsn=x" misses this branch and lands in ExtraParameters under " dsn".
                            // Values are taken verbatim, including any quotes or spaces.
                            if (ss[0].Equals("dsn", StringComparison.CurrentCultureIgnoreCase)) {
                                Dsn = ss[1];
                            } else if (ss[0].Equals("username", StringComparison.CurrentCultureIgnoreCase) ||
                                       ss[0].Equals("user", StringComparison.CurrentCultureIgnoreCase) ||
                                       ss[0].Equals("uid", StringComparison.CurrentCultureIgnoreCase)) {
                                Username = ss[1];
                            } else if (ss[0].Equals("password", StringComparison.CurrentCultureIgnoreCase) ||
                                       ss[0].Equals("pwd", StringComparison.CurrentCultureIgnoreCase)) {
                                Password = ss[1];
                            } else if (ss[0].Equals("driver", StringComparison.CurrentCultureIgnoreCase)) {
                                Driver = ss[1];
                            } else {
                                // Extra keys keep their original case, and the dictionary's
                                // default comparer is case-sensitive. A repeated key overwrites
                                // the earlier value, so "A=1;A=2" leaves "2".
                                _extraParameters[ss[0]] = ss[1];
                            }
                        }
                    }
                }
            }
        }
    }
}
