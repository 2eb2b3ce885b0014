/*
 * Holds descriptive flags for an encryption key. The four kind setters (master, dual master,
 * database, service) clear the symmetric flag whenever one of them is set to true. The symmetric
 * flag starts true and has no setter, so a key counts as symmetric only until one of those kinds
 * is assigned.
 */
namespace Quest.Toad.SAP.Trl.ASE.EncryptionKey
{
    public sealed class EncryptionKeyData
    {
        public string KeyName { get; set; }
        public string Owner { get; set; }
        private bool _masterKey = false;
        public bool IsMasterKey
        {
            get { return _masterKey; }
            set
            {
                if (value) _symetricKey = false;
                _masterKey = value; }
        }
        private bool _dualMasterKey = false;
        public bool IsDualMasterKey
        {
            get { return _dualMasterKey; }
            set
            {
                if (value) _symetricKey = false;
                _dualMasterKey = value; }
        }
        private bool _databaseKey = false;
        public bool IsDatabaseKey
        {
            get { return _databaseKey; }
            set
            {
                if (value) _symetricKey = false;
                _databaseKey = value; }
        }
        private bool _serviceKey = false;
        public bool IsServiceKey
        {
            get { return _serviceKey; }
            set
            {
                if (value) _symetricKey = false;
                _serviceKey = value; }
        }
        /// <summary>
        /// Setting a kind flag back to false does not restore this to true; once cleared it stays
        /// false.
        /// </summary>
        private bool _symetricKey = true;
        public bool IsSymetricKey
        {
            get { return _symetricKey; }
        }
        public bool IsDualControl { get; set; }
    }
}
