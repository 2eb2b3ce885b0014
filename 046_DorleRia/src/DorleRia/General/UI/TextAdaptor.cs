// Own code: a text read as a sequence of items (tokens): each item's dictionary id (4 bytes each), start offset
// and length, for the texts comparer.
using System;

namespace DorleRia.General.UI
{
    public class TextAdaptor
    {
        public byte[] m_abyteID;
        public int[] m_anStart;
        public int[] m_anLength;

        public int Count
        {
            get { return m_anStart == null ? 0 : m_anStart.Length; }
        }

        public int GetID(int nIndex)
        {
            return BitConverter.ToInt32(m_abyteID, nIndex * sizeof(int));
        }
    }
}
