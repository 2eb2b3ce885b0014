/*
 * Builds a connection string for the Teradata .NET provider from a TeradataConnectMediator, using
 * the provider's TdConnectionStringBuilder. Optional settings are copied only when set, so the
 * builder's own defaults apply otherwise. The global connection timeout and the response buffer
 * size are always written.
 */
using System;
using Teradata.Client.Provider;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Util;

namespace Quest.Toad.Teradata
{
    internal class TeradataReferenceClass
    {
        public static string ConnectionString(ConnectMediator mediator)
        {
            // The cast throws InvalidCastException for a mediator of another provider.
            TeradataConnectMediator tdmediator = (TeradataConnectMediator)mediator;
            TdConnectionStringBuilder connectionStringBuilder = new TdConnectionStringBuilder();

            connectionStringBuilder.UserId = tdmediator.UserName;

            // Any value set here is replaced further down by the global setting.
            if (tdmediator.ConnectionTimeout > 0)
            {
                connectionStringBuilder.ConnectionTimeout = tdmediator.ConnectionTimeout;
            }

            connectionStringBuilder.DataSource = tdmediator.HostName;

            if (tdmediator.SessionMode != SessionMode.Default)
            {
                connectionStringBuilder.SessionMode = tdmediator.SessionMode.ToString();
            }

            // A value of "<default>", compared ignoring case, leaves the character set to the
            // provider.
            if (!string.IsNullOrEmpty(tdmediator.SessionCharacterSet) && !tdmediator.SessionCharacterSet.Equals(@"<default>", StringComparison.InvariantCultureIgnoreCase))
            {
                connectionStringBuilder.SessionCharacterSet = tdmediator.SessionCharacterSet;
            }

            if (!string.IsNullOrEmpty(tdmediator.Password))
            {
                // The mediator holds the password in encrypted form; only the built string carries
                // the decrypted text.
                string decryptedPassword = Encryption.Decrypt(tdmediator.Password);
                connectionStringBuilder.Password = decryptedPassword;
            }

            if (!string.IsNullOrEmpty(tdmediator.AuthenticationString))
            {
                connectionStringBuilder.AuthenticationString = tdmediator.AuthenticationString;
            }

            // "<Default>", compared ignoring case, leaves the mechanism to the provider.
            if (!string.IsNullOrEmpty(tdmediator.AuthenticationMechanism) && !tdmediator.AuthenticationMechanism.Equals(@"<Default>", StringComparison.InvariantCultureIgnoreCase))
            {
                connectionStringBuilder.AuthenticationMechanism = tdmediator.AuthenticationMechanism;
            }

            if (!string.IsNullOrEmpty(tdmediator.AccountString))
            {
                connectionStringBuilder.AccountString = tdmediator.AccountString;
            }

            if (tdmediator.PortNumber > 0)
            {
                connectionStringBuilder.PortNumber = tdmediator.PortNumber;
            }

            if (tdmediator.IntegratedSecurity)
            {
                connectionStringBuilder.IntegratedSecurity = tdmediator.IntegratedSecurity;
            }

            if (tdmediator.DataEncryption)
            {
                connectionStringBuilder.DataEncryption = tdmediator.DataEncryption;
            }

            if (!string.IsNullOrEmpty(tdmediator.Database))
            {
                connectionStringBuilder.Database = tdmediator.Database;
            }

            // This is assigned after the mediator's timeout, so the global value is the one that
            // ends up in the string.
            connectionStringBuilder.ConnectionTimeout = Global.Settings.ConnectionTimeout;

            // Always set; the mediator's setter keeps it between 16384 and 1040000.
            connectionStringBuilder.ResponseBufferSize = tdmediator.ResponseBufferSize;

            return connectionStringBuilder.ToString();
        }
    }


}
