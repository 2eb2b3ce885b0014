using Quest.QP5;
using System;
using System.Text;

namespace Quest.Toad.DB2Utility
{
    /// <summary>
    /// Rewrites scripts by inserting sync points between statements.
    /// </summary>
    public class SyncpointGenerator
    {
        #region static members
        //Duplicate the #SYNC thing
        private static string syncBase = "#SYNC ";

        //Define various delimiting constants
        private static readonly string newline = Environment.NewLine;
        private static readonly string doubleNewline = Environment.NewLine + Environment.NewLine;



        /// <summary>
        /// Public method which takes the script, the language and the terminator, and returns a new script modified so it can be fed into schema compare.
        /// </summary>
        /// <param name="script"></param>
        /// <param name="language"></param>
        /// <param name="terminator"></param>
        /// <returns></returns>
        public static string RewriteScript(string script, Language language, string terminator)
        {
            //Nothing to rewrite in an empty script.
            if (string.IsNullOrEmpty(script))
            {
                return script;
            }

            //This is a StringBuilder we'll maintain because, well, we need to modify it.
            StringBuilder sb = new StringBuilder(script);

            //What we'll append after generating it.
            string insert;

            //This is the current count of our SyncPoint marker. We'll add 10 each time we create a new one.
            int count = 0;

            //Track the amount of offset because of the inserts. We could use the math coop but we'd have to subtract either way.
            int lengthAdjust = 0;

            //We need a temporary variable to track the point we've seen thus far.
            int thisTokenLocation;

            //if we see a createtable, make this true.
            bool wasCreateTable = false;

            //A terminator plus two newlines.
            string terminatorPlusTwo = terminator + doubleNewline;


            //Our Position management. These allow us to track tokens and add newlines where we need them.
            int tableDefinitionEndsLocation = 0;
            Chunk previousChunk = null;


            //Initialize the parser
            Quest.QP5.Shell.Init(0);


            //Open a the Shell to parse this thing
            Shell sh = new Shell(language);

            //This is important.
            sh.SetParseInfoVersion(ParseInfoVersion.DB2_V9_7);
            sh.SetLanguageExtensions(LanguageExtensions.DB2_V9_7);

            sh.ChunkTerminator = terminator;


            //For each chunk in this script
            foreach (Chunk c in sh.Chunks(script))
            {
                //Store where this thing started
                thisTokenLocation = c.Offset + lengthAdjust;

                //If the previous chunk was a table, track where we saw the end of the table
                if (previousChunk != null && tableDefinitionEndsLocation <= 0)
                {
                    tableDefinitionEndsLocation = thisTokenLocation;
                }

                //if this chunk is a beginning or ending token, mark off that we just handled the script.
                if (c.ChunkType == ChunkTypes.BEGINNING_TOKEN || (int)c.ChunkType == 890)
                {
                    //Determine how many characters we need to yank away
                    int charsToRemove = c.Text.Length;

                    //Skip the whitespace and terminators following the token
                    int x = thisTokenLocation + charsToRemove;
                    {
                        // The removal is widened past trailing whitespace and terminator
                        // characters. Only the first character of the terminator is compared, so a
                        // terminator longer than one character is matched one character at a time.
                        for (; x < sb.Length; ++x)
                        {
                            //If we hit a newline, keep counting them meticulously!
                            if (char.IsWhiteSpace(sb[x]) || sb[x] == terminator[0])
                            {
                                continue;
                            }

                            //We didn't hit a newline!.
                            break;
                        }
                        //We only care about the newlines before we hit something.
                        charsToRemove = x - thisTokenLocation;
                    }

                    //remove as needed and count the length difference
                    sb.Remove(thisTokenLocation, charsToRemove);
                    // The removal shifts every later offset left, so it is subtracted here.
                    lengthAdjust -= charsToRemove;
                    c.Dispose();
                    continue;
                }

                //These are the characters that don't contribute to syncpoints.
                if (c.ChunkType == ChunkTypes.COMMENT ||
                    c.ChunkType == ChunkTypes.COMMENT_BLOCK ||
                    c.ChunkType == ChunkTypes.COMMENT_LINE ||
                    (int)c.ChunkType == 510 ||
                    ((int)c.ChunkType == 141 && (int)c.ChunkSubtype != 1002))
                {
                    c.Dispose();
                    continue;
                }

                //We found a CreateTable file but our previous token was CreateTable. No extra tables!
                if (c.ChunkType == ChunkTypes.CREATE_TABLE_STATEMENT && wasCreateTable)
                {
                    //Throw away the previous token
                    if (previousChunk != null)
                    {
                        previousChunk.Dispose();
                    }
                    previousChunk = c;
                    tableDefinitionEndsLocation = 0;
                    continue;
                }

                //We found something new! Generate new syncpoints!

                //If there was a previous token to analyze, let's make sure we won't end up with two tokens sharing a line. This rewrite makes CreateTables greatly more readable
                if (previousChunk != null && tableDefinitionEndsLocation >= 0)
                {
                    //increment the count
                    count += 10;

                    //generate our syncpoint token for this statement
                    insert = syncBase + count + terminatorPlusTwo;

                    //If we don't already have two newlines here, begin shoving them in
                    while (!EndsWithDoubleNewline(sb, tableDefinitionEndsLocation, terminator))
                    {
                        // Inserting at the same spot and then advancing past it keeps the added
                        // newlines ahead of the marker.
                        sb.Insert(tableDefinitionEndsLocation, newline);
                        tableDefinitionEndsLocation += newline.Length;
                        lengthAdjust += newline.Length;
                    }

                    //Insert the token
                    sb.Insert(tableDefinitionEndsLocation, insert);
                    lengthAdjust += insert.Length;
                }

                //If we just moved into a createtable statement, flag this thing so we know we probably have two in a row.
                wasCreateTable = c.ChunkType == ChunkTypes.CREATE_TABLE_STATEMENT;

                //Make sure we don't leak memory
                if (previousChunk != null)
                {
                    previousChunk.Dispose();
                }

                //Store our current chunk and reset the end of the table definition.
                previousChunk = c;
                tableDefinitionEndsLocation = 0;
            }


            //Our Stream ended! We might have an unused chunk, let's check
            if (previousChunk != null)
            {
                //Throw it away
                previousChunk.Dispose();


                //Force as many newlines as we need, working from the end
                while (!EndsWithDoubleNewline(sb, sb.Length, terminator))
                {
                    sb.Append(newline);
                }
                //generate the syncpoint token
                count += 10;

                //Append it to output
                sb.Append(syncBase + count + terminatorPlusTwo);
            }
            // A script that has only comments or block tokens gets no markers at all.
            return sb.ToString();
        }

        /// <summary>
        /// Returns whether a given location in a stringbuilder ends with two newlines
        /// </summary>
        /// <param name="_Script"></param>
        /// <param name="_offset"></param>
        /// <returns></returns>
        private static bool EndsWithDoubleNewline (StringBuilder _Script, int _offset, string _stmtdelim)
        {
            //Here's the string we are building for comparison
            string thisString = string.Empty;

            //Ensure that we are at the end of the statement
            bool endsWithTerm = false;

            //Build a string of the four characters preceding this position
            for (int x = _offset - doubleNewline.Length; x < _offset; x++)
            {
                if (x < 0) { break; }
                thisString += _Script[x].ToString();
            }

            //If it's a double newline, let the caller know
            if (thisString.CompareTo(doubleNewline) == 0)
            {
                endsWithTerm = true;
            }

            return endsWithTerm;
        }

        #endregion
    }
}
