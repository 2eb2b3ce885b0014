/*
 * Reassembles statement text that DB2 on z/OS returns split across the rows of a FastTable, and
 * rewrites that table in place. BuildStmts groups consecutive rows by SECTNO and STMTNO, joins
 * their STMT bytes, drops continuation and header rows, and hands each group to decodeText.
 * BuildQmfQuery joins every APPLDATA row into the first row and calls DecodeQmfText. Both decoders
 * pick a code page through xlateCCSID and getStmtDecoder, convert the bytes to characters, splice
 * host variable names into their markers, and store TEXT and SHOTTEXT on the row they keep. The
 * byte, char and decoder buffers live in fields and are reused, so all calls on one instance share
 * them.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

using Quest.FastData;
using Quest.Toad.Exceptions;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.DB
{
    /// <summary>
    /// Rebuilds DB2 streamed packed statement text into correct SQL statement text
    /// </summary>
    public sealed class DBSQLStmtBuilder_ZOS
    {
        /// <summary>
        /// Used only to name the statement kind in the error raised when no encoding can be loaded.
        /// </summary>
        private readonly string m_type;
        /// <summary>
        /// Changed in place by both Build methods: continuation rows are removed, and the rows that
        /// are kept get TEXT and SHOTTEXT.
        /// </summary>
        private readonly FastTable m_table;
        /// <summary>
        /// Reused byte buffer that only grows, so it can hold bytes from a longer earlier
        /// statement; iHVSTMTOffset, not the buffer length, marks where the current statement's
        /// bytes end.
        /// </summary>
        private byte[] m_hexStmt;
        /// <summary>
        /// Code page of m_stmtDecoder, set by getStmtDecoder; when the page a statement needs
        /// differs from it, a new decoder is made.
        /// </summary>
        private int m_iDecoderCP;
        private Decoder m_stmtDecoder;
        /// <summary>
        /// Reused char output buffer, grown only when a statement needs more room than it has.
        /// </summary>
        private char[] m_charStmt;
        /// <summary>
        /// Buffer of 256 chars for one decoded host variable name, created on first use.
        /// </summary>
        private char[] m_HVName;

        /// <summary>
        /// DB2 coded character set identifiers (CCSID)
        /// </summary>
        private static readonly int[] DB2CCSIDs = new[] { 273, 277, 278, 280, 284, 285, 297, 420, 423, 424, 838, 871, 880, 905, 1025 };

        /// <summary>
        /// The table is held by reference and changed later by the Build methods.
        /// </summary>
        public DBSQLStmtBuilder_ZOS(string type, FastTable table)
        {
            m_type = type;
            m_table = table;
        }

        /// <summary>
        /// Rebuild the SQL statment text 
        /// </summary>
        public void BuildStmts()
        {
            int iStmtCol = m_table.Columns.IndexOf("STMT");
            int iSectCol = m_table.Columns.IndexOf("SECTNO");
            int iStmtnoCol = m_table.Columns.IndexOf("STMTNO");
            int iSeqnoCol = m_table.Columns.IndexOf("SEQNO");
            int iLanguage = 0;
            int stmtCount;

            // Does nothing for an empty table or when STMT, SECTNO or STMTNO is missing; SEQNO is
            // not checked here and is read only for header rows.
            if ((stmtCount = m_table.Rows.Count) > 0 && iStmtCol != -1 && iSectCol != -1 && iStmtnoCol != -1)
            {
                FastRow row;
                FastRow stmt = m_table.Rows[0];
                // Starting capacity is twice the first row's STMT length; the list grows as
                // needed.
                ArrayList hexAccum = new ArrayList(((byte[])stmt[iStmtCol]).Length * 2);
                int iCurrent = 0;
                // -1 means no group is open, so the first row always starts a group and no decode
                // is pending yet.
                int iSect = -1;
                int iStmtno = -1;
                int iFormat;
                bool frmt2 = true;

                // The CCSID list is read from the first row only and applies to every statement.
                // Only the part before the first comma is used: "285,1208" gives 285, which
                // xlateCCSID turns into 20285.
                string s = stmt["EBCDIC_CCSIDS"].ToString();

                if ((iFormat = s.IndexOf(',')) < 0)
                {
                    iFormat = s.Length;
                }

                // An empty string gives iFormat 0 and leaves iLanguage at 0; a parse failure is
                // swallowed with the same result, and decodeText then uses 37 for non-ASCII text.
                if (iFormat > 0)
                {
                    try
                    {
                        iLanguage = int.Parse(s.Substring(0, iFormat));
                        iLanguage = xlateCCSID(iLanguage);
                    }
                    catch
                    {
                    }
                }

                // Runs once per original row. Each pass either advances iCurrent or removes a row,
                // and a removal shifts the next row into index iCurrent, so every row is visited
                // exactly once.
                for (int i = 0; i < stmtCount; i++)
                {
                    row = m_table.Rows[iCurrent];
                    // A change in SECTNO or STMTNO closes the open group; a row with the same keys
                    // continues it.
                    if (iSect != (int)row[iSectCol] || iStmtno != (int)row[iStmtnoCol])
                    {
                        if (iStmtno != -1)
                        {
                            // Decodes the finished group into its first row before the new group
                            // starts.
                            decodeText(stmt, hexAccum, ref iLanguage, ref frmt2);
                        }
                        stmt = row;
                        iSect = (int)stmt[iSectCol];
                        iStmtno = (int)stmt[iStmtnoCol];
                        hexAccum.Clear();
                        hexAccum.AddRange((byte[])stmt[iStmtCol]);
                        // Rows with section 0 and statement 0 are not statements. They are
                        // removed, and iStmtno is reset so they are never decoded.
                        if (iSect == 0 && iStmtno == 0)
                        {
                            // SEQNO may arrive as int or short, so both are tested. A header row
                            // with SEQNO 0 sets frmt2 when it has at least 43 bytes and byte 42 is
                            // 0xF1 or 0x31.
                            if (stmt[iSeqnoCol] is int && (int)stmt[iSeqnoCol] == 0 ||
                                stmt[iSeqnoCol] is short && (short)stmt[iSeqnoCol] == 0)
                            {
                                // frmt2 check; remove stmt
                                if (hexAccum.Count >= 43 && ((byte)hexAccum[42] == 0xF1 || (byte)hexAccum[42] == 0x31))
                                {
                                    frmt2 = true;
                                }
                                else
                                {
                                    frmt2 = false;
                                }
                            }
                            // The removal shifts the next row into iCurrent, so iCurrent is not
                            // advanced.
                            m_table.Rows.Remove(stmt);
                            iStmtno = -1;
                        }
                        else
                        {
                            // The group's first row stays in the table and later receives TEXT and
                            // SHOTTEXT.
                            iCurrent++;
                        }
                    }
                    else
                    {
                        // A continuation row: its bytes are appended in table order and the row is
                        // deleted, and the next row slides into the same index.
                        hexAccum.AddRange((byte[])row[iStmtCol]);
                        m_table.Rows.Remove(row);
                    }
                }

                // Flushes the last open group, which no key change closed.
                if (iStmtno != -1)
                {
                    decodeText(stmt, hexAccum, ref iLanguage, ref frmt2);
                }
            }
        }

        /// <summary>
        /// Rebuild the QMF query text
        /// </summary>
        public void BuildQmfQuery()
        {
            int iDataCol = m_table.Columns.IndexOf("APPLDATA");
            int iSeqCol = m_table.Columns.IndexOf("SEQ");
            int iCcsidCol = m_table.Columns.IndexOf("EBCDIC_CCSIDS");
            int iLanguage = 0;
            int rowCount = m_table.Rows.Count;

            // Needs at least one row plus the APPLDATA, SEQ and EBCDIC_CCSIDS columns. SEQ is only
            // checked to exist; rows are joined in their current table order.
            if (rowCount > 0 && iDataCol != -1 && iSeqCol != -1 && iCcsidCol != -1)
            {
                FastRow first = m_table.Rows[0];
                // Same CCSID parsing as in BuildStmts: the value before the first comma is
                // translated, and any failure leaves 0.
                string s = first[iCcsidCol].ToString();
                int iFormat = s.IndexOf(',');

                if (iFormat < 0)
                {
                    iFormat = s.Length;
                }

                if (iFormat > 0)
                {
                    try
                    {
                        iLanguage = int.Parse(s.Substring(0, iFormat));
                        iLanguage = xlateCCSID(iLanguage);
                    }
                    catch
                    {
                    }
                }

                FastRow row;
                int iCurrent = 0;
                // Starting capacity is the first row's data length times the row count.
                ArrayList hexAccum = new ArrayList(((byte[])first[iDataCol]).Length * rowCount);
                bool isFirst = true;

                // The first row stays at index 0 and iCurrent becomes 1. Each later row is read at
                // index 1, appended and removed, so the following row moves into index 1.
                for (int i = 0; i < rowCount; i++)
                {
                    row = m_table.Rows[iCurrent];
                    hexAccum.AddRange((byte[])row[iDataCol]);
                    if (isFirst)
                    {
                        isFirst = false;
                        iCurrent++;
                    }
                    else
                    {
                        m_table.Rows.Remove(row);
                    }
                }

                // The data from all rows is decoded as one text into the first row.
                DecodeQmfText(first, hexAccum, ref iLanguage);
            }
        }

        /// <summary>
        /// Determines what the "supported" CCSID for the CCSID is based on list above.
        /// Depending on the mainframe support and JVM code pages, an exception could be thrown.
        /// This function makes the best guess.
        /// </summary>
        /// <param name="ccsid">EBCDIC CCSID of the SQL statement</param>
        /// <returns>An appropriate CCSID for bulding statement text.</returns>
        private int xlateCCSID(int ccsid)
        {
            // Walks DB2CCSIDs in ascending order. An exact match returns the CCSID plus 20000, and
            // the first larger entry ends the search with the input unchanged. For example, 285
            // gives 20285, 300 stops at 420 and stays 300, and 2000 passes every entry and stays
            // 2000.
            foreach (int currCCSID in DB2CCSIDs)
            {
                if (ccsid == currCCSID)
                {
                    return ccsid + 20000;   // EBCDIC CP + 20000 = equivalent ASCII CP
                }

                if (ccsid < currCCSID)
                {
                    return ccsid;
                }
            }

            return ccsid;
        }

        /// <summary>
        /// Decodes one statement's accumulated bytes into text on row. iECCSID and frmt2 are passed
        /// by ref, so a code-page fallback or a detected format carries over to later statements.
        /// </summary>
        private void decodeText(FastRow row, ArrayList hexAccum, ref int iECCSID, ref bool frmt2)
        {
            int iByteLen;
            int iCharsUsed;
            int iHVSTMTOffset, iHVNumber, iHVCount;
            int iCharsDecoded, iBytesUsed;
            bool complete;
            bool inError = false;

            if (m_hexStmt == null || m_hexStmt.Length < hexAccum.Count)
            {
                m_hexStmt = new byte[hexAccum.Count];
            }

            hexAccum.CopyTo(m_hexStmt);
            iHVSTMTOffset = hexAccum.Count;

            // Header: a 4-byte big-endian total length at offset 0, followed by a count of text
            // bytes whose width decides where the text starts. Every branch below assigns frmt2,
            // which replaces the value from the caller's header-row check.
            iByteLen = decode4ByteNumber(m_hexStmt, 0);
            iCharsDecoded = decode4ByteNumber(m_hexStmt, 4);
            // Worked case: length 64 with bytes 4-7 = 00 00 00 38 reads 56, and 56 <= 60 selects
            // the 4-byte form, so the text starts at offset 8.
            if (iCharsDecoded <= iByteLen - 4)     // new z/OS formats after Version 8; use next value
            {
                frmt2 = true;
            }
            else
            {
                // Otherwise bytes 4-5 are read as a 2-byte count, so 00 38 gives 56 and the text
                // starts at offset 6.
                iCharsDecoded = decode2ByteNumber(m_hexStmt, 4);
                if (iCharsDecoded <= iByteLen - 4)     // 'new' z/OS format after Version 8; use next value
                {
                    frmt2 = false;
                }
                else
                {
                    // If neither count fits, all bytes after the 8-byte header are taken as text.
                    iCharsDecoded = iByteLen - 8; // try old z/OS format V7
                    frmt2 = true;
                }
            }

            int iStart;
            if (frmt2)
            {
                iStart = 8;
            }
            else
            {
                iStart = 6;
            }

            int codepage;
            // When the first two text bytes are both below 128, the text is decoded as 1208, which
            // getStmtDecoder maps to Encoding.UTF8. Otherwise the translated CCSID is used, or 37
            // when it is 0.
            if (m_hexStmt[iStart] < 128 && m_hexStmt[iStart + 1] < 128)
                codepage = 1208;
            else
                codepage = iECCSID == 0 ? 37 : iECCSID;

            // The cached decoder is replaced only when the code page changes; getStmtDecoder may
            // also set iECCSID to 37 as a fallback.
            if (m_stmtDecoder == null || m_iDecoderCP != codepage)
            {
                m_stmtDecoder = getStmtDecoder(codepage, ref iECCSID);
            }

            // Sized by the byte count iCharsDecoded and grown only when too small.
            if (m_charStmt == null || m_charStmt.Length < iCharsDecoded)
            {
                m_charStmt = new char[iCharsDecoded];
            }
            try
            {
                // flush is true, so the decoder keeps no partial state between statements;
                // iCharsUsed gives the number of chars actually produced.
                m_stmtDecoder.Convert(m_hexStmt, iStart, iCharsDecoded, m_charStmt, 0, m_charStmt.Length, true, out iBytesUsed, out iCharsUsed, out complete);
            }
            catch (Exception ex)
            {
                // On failure the text becomes a localized error message. A hex dump with the
                // CCSID, total length, start and count is written to StmtBuilder.txt, overwriting
                // any earlier file.
                string statementItemError = Global.GetString("*** Error encountered converting statement text.");
                iCharsUsed = statementItemError.Length;
                if (iCharsUsed > m_charStmt.Length)
                {
                    m_charStmt = new char[iCharsUsed];
                }

                statementItemError.CopyTo(0, m_charStmt, 0, iCharsUsed);
                string hex = FormatHex(m_hexStmt, iHVSTMTOffset);
                string errorFile = Path.Combine(Global.ApplicationDataDirectory, "StmtBuilder.txt");
                File.WriteAllText(errorFile, "Exception encountered decoding statement text:" + Environment.NewLine + Environment.NewLine + ex.Message + Environment.NewLine + Environment.NewLine +
                    string.Format("EBCDIC CCSID = {0}, stmtlength = {1}, index = {2}, length = {3}", iECCSID, iHVSTMTOffset, iStart, iCharsDecoded) + Environment.NewLine + Environment.NewLine +
                    "Statement: " + Environment.NewLine + Environment.NewLine + hex + Environment.NewLine);
                // inError skips the host-variable step, because the text now holds only the error
                // message.
                inError = true;
            }

            string strStmt = new string(m_charStmt, 0, iCharsUsed);

            // The host-variable section follows the text directly and is read only if more than 8
            // bytes remain after it.
            iHVNumber = iStart + iCharsDecoded;
            iHVCount = 0;

            if (!inError && iHVSTMTOffset > iHVNumber + 8)
            {
                // A 2-byte entry count sits at the start of the section, and the entries begin 4
                // bytes later.
                if ((iHVCount = decode2ByteNumber(m_hexStmt, iHVNumber)) > 0)
                {
                    iHVNumber += 4;

                    int iHVOffset = iHVNumber;
                    int iPos = 0;
                    int iParseChars = 0;
                    int iNumChars = 0;

                    bool hvFrmt2;
                    bool singlequoted;
                    bool doublequoted;
                    int iQuesstPos;
                    int iHVParmByteLength = 0;

                    if (m_HVName == null)
                    {
                        m_HVName = new char[256];
                    }

                    //system can't find off the last end, add a space
                    strStmt = strStmt.Insert(strStmt.Length, " ");

                    // Each entry starts with its own 2-byte length; iPos points at the next entry
                    // and becomes iHVOffset after each pass. The loop also stops when fewer than 5
                    // bytes remain.
                    for (int j = 0; j < iHVCount && iHVSTMTOffset > iHVOffset + 4; iHVOffset = iPos, j++)
                    {
                        iByteLen = decode2ByteNumber(m_hexStmt, iHVOffset);
                        iPos = iHVOffset + iByteLen;

                        // An entry shorter than 23 bytes, or one that runs past the data, ends
                        // processing of all remaining host variables.
                        if (iHVSTMTOffset < iPos || iByteLen < 23)
                        {      // error in host variable structure; end processing
                            break;
                        }

                        iPos = iHVOffset + iByteLen;

                        // A nonzero value at entry offset 4 selects the ": H" marker form; zero
                        // selects the ":H " form.
                        if (decode2ByteNumber(m_hexStmt, iHVOffset + 4) > 0)
                            hvFrmt2 = true;
                        else
                            hvFrmt2 = false;
                        // The name's byte length is at entry offset 20 and its bytes start at
                        // offset 22; a length that is not positive stops processing.
                        if ((iHVParmByteLength = decode2ByteNumber(m_hexStmt, iHVOffset + 20)) <= 0)
                        {
                            break;
                        }

                        try
                        {
                            m_stmtDecoder.Convert(m_hexStmt, iHVOffset + 22, iHVParmByteLength, m_HVName, 0, m_HVName.Length, true, out iBytesUsed, out iNumChars, out complete);
                        }
                        catch (Exception ex)
                        {
                            // Writes a dump like the one for text failures, then stops the loop
                            // through complete = false; the text built so far is kept.
                            string hex = FormatHex(m_hexStmt, iHVSTMTOffset);
                            string errorFile = Path.Combine(Global.ApplicationDataDirectory, "StmtBuilder.txt");
                            File.WriteAllText(errorFile, "Exception encountered decoding host variables:" + Environment.NewLine + Environment.NewLine + ex.Message + Environment.NewLine + Environment.NewLine +
                                string.Format("EBCDIC CCSID = {0}, stmtlength = {1}, index = {2}, length = {3}", iECCSID, iHVSTMTOffset, iHVOffset + 22, iHVParmByteLength) + Environment.NewLine + Environment.NewLine +
                                "Statement: " + Environment.NewLine + Environment.NewLine + hex + Environment.NewLine);

                            complete = false;
                        }

                        // A partial or empty name also stops processing.
                        if (!complete || iNumChars == 0)
                        {
                            break;
                        }

                        singlequoted = false;
                        doublequoted = false;
                        iQuesstPos = 0;

                        //search for the host variable marker, starting after the last one found
                        for (int i = iParseChars; i < strStmt.Length - 2; i++)
                        {
                            if (!singlequoted && !doublequoted)
                            {
                                // Looks for ':' followed by " H" or "H ", depending on the entry's
                                // form. The search starts at iParseChars, just past the last
                                // replaced marker, so entries match markers in order. The space
                                // appended before the loop lets a marker at the very end still fit
                                // the i < Length - 2 bound.
                                if (strStmt[i] == ':' && ((hvFrmt2 && strStmt[i + 1] == ' ' && strStmt[i + 2] == 'H') ||
                                                        (!hvFrmt2 && strStmt[i + 1] == 'H' && strStmt[i + 2] == ' ')))
                                {
                                    // The name is inserted right after the colon.
                                    iQuesstPos = i + 1;
                                    break;
                                }
                                continue;
                            }
                            if (!doublequoted && strStmt[i] == '\'')
                            {
                                singlequoted = singlequoted ? false : true;
                            }
                            else if (!singlequoted && strStmt[i] == '"')
                            {
                                doublequoted = doublequoted ? false : true;
                            }
                        }

                        // When no marker is left, the remaining entries are skipped.
                        if (iQuesstPos <= 0)
                        {
                            break;
                        }


                        // Worked case for ":H " with name X: inserting gives ":XH ", and removing
                        // one char at iParseChars drops the H, leaving ":X ". For ": H", the two
                        // chars " H" are removed.
                        strStmt = strStmt.Insert(iQuesstPos, new string(m_HVName, 0, iNumChars));
                        // The next search resumes right after the inserted name.
                        iParseChars = iQuesstPos + iNumChars;
                        if (hvFrmt2)
                        {
                            strStmt = strStmt.Remove(iParseChars, 2);
                        }
                        else
                        {
                            strStmt = strStmt.Remove(iParseChars, 1);
                        }
                    }
                }
            }

            // Trim drops the appended space and any padding.
            strStmt = strStmt.Trim();

            // TEXT gets the full statement, and SHOTTEXT gets at most its first 800 characters.
            row["TEXT"] = strStmt;
            row["SHOTTEXT"] = strStmt.Substring(0, strStmt.Length > 800 ? 800 : strStmt.Length);
        }

        /// <summary>
        /// Decodes QMF query bytes from offset 0 with no length header. It always uses the
        /// translated CCSID, or 37 when that is 0, with no UTF-8 test. It then runs the same
        /// host-variable splice as decodeText and stores TEXT and SHOTTEXT the same way.
        /// </summary>
        private void DecodeQmfText(FastRow row, ArrayList hexAccum, ref int iECCSID)
        {
            int iTotalByteLens;
            int iCharsUsed;
            int iHVSTMTOffset, iHVNumber, iHVCount;
            int iBytesUsed;
            bool complete;
            bool inError = false;

            if (m_hexStmt == null || m_hexStmt.Length < hexAccum.Count)
            {
                m_hexStmt = new byte[hexAccum.Count];
            }

            hexAccum.CopyTo(m_hexStmt);
            iHVSTMTOffset = hexAccum.Count;
            // The span to convert is the buffer's length, starting at offset 0.
            iTotalByteLens = m_hexStmt.Length;
            int iStart = 0;
            int iLanguage = iECCSID == 0 ? 37 : iECCSID;
            if (m_stmtDecoder == null || m_iDecoderCP != iLanguage)
            {
                m_stmtDecoder = getStmtDecoder(iLanguage, ref iECCSID);
            }

            if (m_charStmt == null || m_charStmt.Length < iTotalByteLens)
            {
                m_charStmt = new char[iTotalByteLens];
            }

            try
            {
                m_stmtDecoder.Convert(m_hexStmt, iStart, iTotalByteLens, m_charStmt, 0, m_charStmt.Length, true, out iBytesUsed, out iCharsUsed, out complete);
            }
            catch (Exception ex)
            {
                // Same fallback as in decodeText: an error message replaces the text and a hex
                // dump goes to StmtBuilder.txt.
                string statementItemError = Global.GetString("*** Error encountered converting statement text.");
                iCharsUsed = statementItemError.Length;
                if (iCharsUsed > m_charStmt.Length)
                {
                    m_charStmt = new char[iCharsUsed];
                }

                statementItemError.CopyTo(0, m_charStmt, 0, iCharsUsed);
                string hex = FormatHex(m_hexStmt, iHVSTMTOffset);
                string errorFile = Path.Combine(Global.ApplicationDataDirectory, "StmtBuilder.txt");
                File.WriteAllText(errorFile, "Exception encountered decoding statement text:" + Environment.NewLine + Environment.NewLine + ex.Message + Environment.NewLine + Environment.NewLine +
                    string.Format("EBCDIC CCSID = {0}, stmtlength = {1}, index = {2}, length = {3}", iECCSID, iHVSTMTOffset, iStart, iTotalByteLens) + Environment.NewLine + Environment.NewLine +
                    "Statement: " + Environment.NewLine + Environment.NewLine + hex + Environment.NewLine);
                inError = true;
            }

            string strStmt = new string(m_charStmt, 0, iCharsUsed);

            // The host-variable section is looked for after the converted span, with the same
            // layout and checks as in decodeText.
            iHVNumber = iStart + iTotalByteLens;// move to the start of string.
            iHVCount = 0;
            if (!inError && iHVSTMTOffset > iHVNumber + 8)
            {
                if ((iHVCount = decode2ByteNumber(m_hexStmt, iHVNumber)) > 0)
                {
                    iHVNumber += 4;

                    int iHVOffset = iHVNumber;
                    int iPos = 0;
                    int iParseChars = 0;
                    int iNumChars = 0;

                    bool hvFrmt2;
                    bool singlequoted;
                    bool doublequoted;
                    int iQuesstPos;
                    int iHVParmByteLength = 0;

                    if (m_HVName == null)
                    {
                        m_HVName = new char[256];
                    }

                    //system can't find off the last end, add a space
                    strStmt = strStmt.Insert(strStmt.Length, " ");

                    for (int j = 0; j < iHVCount && iHVSTMTOffset > iHVOffset + 4; iHVOffset = iPos, j++)
                    {
                        iTotalByteLens = decode2ByteNumber(m_hexStmt, iHVOffset);
                        iPos = iHVOffset + iTotalByteLens;

                        if (iHVSTMTOffset < iPos || iTotalByteLens < 23)
                        {      // error in host variable structure; end processing
                            break;
                        }

                        iPos = iHVOffset + iTotalByteLens;

                        if (decode2ByteNumber(m_hexStmt, iHVOffset + 4) > 0)
                            hvFrmt2 = true;
                        else
                            hvFrmt2 = false;
                        if ((iHVParmByteLength = decode2ByteNumber(m_hexStmt, iHVOffset + 20)) <= 0)
                        {
                            break;
                        }

                        try
                        {
                            m_stmtDecoder.Convert(m_hexStmt, iHVOffset + 22, iHVParmByteLength, m_HVName, 0, m_HVName.Length, true, out iBytesUsed, out iNumChars, out complete);
                        }
                        catch (Exception ex)
                        {
                            string hex = FormatHex(m_hexStmt, iHVSTMTOffset);
                            string errorFile = Path.Combine(Global.ApplicationDataDirectory, "StmtBuilder.txt");
                            File.WriteAllText(errorFile, "Exception encountered decoding host variables:" + Environment.NewLine + Environment.NewLine + ex.Message + Environment.NewLine + Environment.NewLine +
                                string.Format("EBCDIC CCSID = {0}, stmtlength = {1}, index = {2}, length = {3}", iECCSID, iHVSTMTOffset, iHVOffset + 22, iHVParmByteLength) + Environment.NewLine + Environment.NewLine +
                                "Statement: " + Environment.NewLine + Environment.NewLine + hex + Environment.NewLine);

                            complete = false;
                        }

                        if (!complete || iNumChars == 0)
                        {
                            break;
                        }

                        singlequoted = false;
                        doublequoted = false;
                        iQuesstPos = 0;

                        //search for the host variable marker, starting after the last one found
                        for (int i = iParseChars; i < strStmt.Length - 2; i++)
                        {
                            if (!singlequoted && !doublequoted)
                            {
                                if (strStmt[i] == ':' && ((hvFrmt2 && strStmt[i + 1] == ' ' && strStmt[i + 2] == 'H') ||
                                                        (!hvFrmt2 && strStmt[i + 1] == 'H' && strStmt[i + 2] == ' ')))
                                {
                                    iQuesstPos = i + 1;
                                    break;
                                }
                                continue;
                            }
                            if (!doublequoted && strStmt[i] == '\'')
                            {
                                singlequoted = singlequoted ? false : true;
                            }
                            else if (!singlequoted && strStmt[i] == '"')
                            {
                                doublequoted = doublequoted ? false : true;
                            }
                        }

                        if (iQuesstPos <= 0)
                        {
                            break;
                        }


                        strStmt = strStmt.Insert(iQuesstPos, new string(m_HVName, 0, iNumChars));
                        iParseChars = iQuesstPos + iNumChars;
                        if (hvFrmt2)
                        {
                            strStmt = strStmt.Remove(iParseChars, 2);
                        }
                        else
                        {
                            strStmt = strStmt.Remove(iParseChars, 1);
                        }
                    }
                }
            }

            strStmt = strStmt.Trim();

            row["TEXT"] = strStmt;
            row["SHOTTEXT"] = strStmt.Substring(0, strStmt.Length > 800 ? 800 : strStmt.Length);
        }

        /// <summary>
        /// Returns a decoder for iLang and records its code page in m_iDecoderCP. 1208 maps to UTF8
        /// directly; any other page is looked up with Encoding.GetEncoding. If the lookup fails,
        /// the method falls back to 37 and sets iECCSID to 37 so later statements use it. If 37
        /// itself cannot be loaded, it throws an InformationException that names iECCSID and
        /// m_type.
        /// </summary>
        private Decoder getStmtDecoder(int iLang, ref int iECCSID)
        {
            if (iLang == 1208)
            {
                m_iDecoderCP = 1208;
                return Encoding.UTF8.GetDecoder();
            }

            Encoding codepage;
            try
            {
                try
                {
                    codepage = Encoding.GetEncoding(iLang);
                }
                catch (Exception ex)
                {
                    if (iLang != 37)
                    {
                        codepage = Encoding.GetEncoding(37);
                        iECCSID = 37;
                    }
                    else
                    {
                        throw ex;
                    }
                }
            }
            catch
            {
                throw new InformationException(Global.GetString("Encoding {0} unavailable for {1} SQL statement translation.", iECCSID, m_type));
            }

            // The encoding's own CodePage is stored, and callers compare against it to decide
            // whether the decoder can be reused.
            m_iDecoderCP = codepage.CodePage;
            return codepage.GetDecoder();
        }

        /// <summary>
        /// Reads a big-endian signed 32-bit value at iStart whatever the host byte order; 00 00 01
        /// 2C gives 300.
        /// </summary>
        private int decode4ByteNumber(byte[] stmt, int iStart)
        {
            byte[] bytes;
            if (BitConverter.IsLittleEndian)
            {
                bytes = new[] { stmt[iStart + 3], stmt[iStart + 2], stmt[iStart + 1], stmt[iStart] };
            }
            else
            {
                bytes = new[] { stmt[iStart], stmt[iStart + 1], stmt[iStart + 2], stmt[iStart + 3] };
            }

            return BitConverter.ToInt32(bytes, 0);
        }

        /// <summary>
        /// Reads a big-endian 16-bit value padded to 32 bits, so the result is never negative: 01
        /// 2C gives 300 and FF FF gives 65535.
        /// </summary>
        private int decode2ByteNumber(byte[] stmt, int iStart)
        {
            byte[] bytes;
            if (BitConverter.IsLittleEndian)
            {
                bytes = new[] { stmt[iStart + 1], stmt[iStart], (byte)0, (byte)0 };
            }
            else
            {
                bytes = new[] { (byte)0, (byte)0, stmt[iStart], stmt[iStart + 1] };
            }

            return BitConverter.ToInt32(bytes, 0);
        }

        /// <summary>
        /// Renders the first hexLength bytes of m_hexStmt as hex for the error dumps. Bytes are
        /// grouped 4 at a time with spaces between groups, and each line holds 8 groups, or 32
        /// bytes.
        /// </summary>
        private string FormatHex(byte[] hex, int hexLength)
        {
            var retVal = string.Empty;
            var strLength = 0;
            var rowValue = 0;

            for (int i = 0; i < hexLength; i++)
            {
                retVal += m_hexStmt[i].ToString("X2");
                if (++strLength >= 4)
                {
                    if (++rowValue >= 8)
                    {
                        retVal += Environment.NewLine;
                        rowValue = 0;
                    }
                    else
                        retVal += " ";
                    strLength = 0;
                }
            }

            return retVal;
        }
    }
}
