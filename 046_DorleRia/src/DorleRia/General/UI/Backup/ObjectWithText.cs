/*
 * Wraps a value so list controls display a readable label through ToString. The labels come from
 * one shared dictionary keyed by the boxed values of eMediaType, eBackupType and eAvailability.
 * The dictionary is built on first access. Because this is a struct, two wrappers around equal
 * values compare equal, which lets a new wrapper select an existing combo item.
 */
using System.Collections.Generic;

namespace DorleRia.General.UI.Backup
{
    public struct ObjectWithText
    {
        #region Dictionary

        static Dictionary<object, string> dict;

        public static Dictionary<object, string> Dict
        {
            get
            {
                // Built lazily on the first read and reused for every later lookup.
                if (dict == null)
                {
                    // Keys are boxed enums, and enum equality checks the type, so values of
                    // different enum types never collide even when their numbers match.
                    dict = new Dictionary<object, string>();

                    dict.Add(eMediaType.FileSystem, "File System");
                    dict.Add(eMediaType.Tape, "Tape");
                    dict.Add(eMediaType.TSM, "TSM");
                    dict.Add(eMediaType.VendorDLL, "Vendor DLL");
                    dict.Add(eMediaType.XBSA, "XBSA");

                    dict.Add(eBackupType.FullBackup, "Full Backup");
                    dict.Add(eBackupType.Incremental, "Incremental");
                    dict.Add(eBackupType.Delta, "Delta");

                    dict.Add(eAvailability.Online, "Online");
                    dict.Add(eAvailability.Offline, "Offline");
                }

                return dict;
            }
        }
        #endregion

        object item;
        public object Item
        {
            get { return item; }
        }
        public ObjectWithText(object item)
        {
            this.item = item;
        }

        public override string ToString()
        {
            // Throws KeyNotFoundException for any item without a dictionary entry, such as a null
            // item or a value of another type.
            return Dict[item];
        }
    }
}
