/*
 * Holds a DB2SyncMsgId and optional string parameters, and turns them into text only when Message
 * is read. Type is derived from the numeric id rather than stored.
 */
using System;
using System.Diagnostics;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    #region CNS2SyncMessage

    [DebuggerDisplay("{Type}: {Message}")]
    public class CNS2SyncMessage : ICNSSyncMessage
    {
        #region Data

        private readonly DB2SyncMsgId m_syncID;
        private readonly string[] m_arrParams;

        #endregion

        #region Constructors

        public CNS2SyncMessage(DB2SyncMsgId id)
        {
            m_syncID = id;
        }

        public CNS2SyncMessage(DB2SyncMsgId id, params string[] parameters)
        {
            m_syncID = id;
            m_arrParams = parameters;
        }

        #endregion

        #region Properties

        public DB2SyncMsgId MsgID
        {
            get { return m_syncID; }
        }

        #endregion

        #region Implementation of ICNSSyncMessage

        public string Message
        {
            get
            {
                // The key is "SyncMessage_" followed by the enum member name, or by the number if
                // the value has no name.
                string sMessage = PLHelper.GetResString("SyncMessage_" + m_syncID.ToString());
                if (m_arrParams != null)
                {
                    // The one-argument constructor leaves m_arrParams null, so such messages skip
                    // Format and any braces in the resource text stay as written.
                    sMessage = string.Format(sMessage, m_arrParams);
                }
                return sMessage;
            }
        }

        public SyncMessageType Type
        {
            // Integer division by 100 picks the category: 205 and 299 give 2, 300 gives 3, and ids
            // below 100 give 0.
            get { return (SyncMessageType)((int)m_syncID / 100); }
        }

        #endregion
    }

    #endregion
}
