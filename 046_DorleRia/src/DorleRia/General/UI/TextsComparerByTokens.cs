using System;
using System.Collections;
using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;
using ActiproSoftware.SyntaxEditor;

namespace DorleRia.General.UI
{
	/// <summary>
	/// Compares two token streams token by token.
	/// </summary>
	public class TextsComparerByTokens : TextsComparerByItems
	{
		/// <summary>
		/// TextsComparerByTokens constructor. It will pass through all tokens
		/// in both tokenstreams and prepares to laterquick compare.
		/// Also create dictionary of found tokens.
		/// </summary>
		/// <param name="tokenstream1">First tokenstream for compare.</param>
		/// <param name="tokenstream2">Second tokenstream for compare.</param>
		public TextsComparerByTokens(TokenStream tokenstream1, TokenStream tokenstream2)
		{
			this.RefreshDictionary(tokenstream1, tokenstream2);
		}

		#region Public Methods & Functions

		/// <summary>
		/// RefreshDictionary() pass through all tokens in tokenstreams, prepares replacement and adds
		/// tokens do abs dictionary.
		/// </summary>
		/// <param name="tokenstream1"></param>
		/// <param name="tokenstream2"></param>
		public void RefreshDictionary(TokenStream tokenstream1, TokenStream tokenstream2)
		{
			// A null stream leaves that side's previous arrays in place.
			if (tokenstream1 != null)
				this.RefreshDictionary(tokenstream1, this.m_txtadaptorFirst);
			if (tokenstream2 != null)
				this.RefreshDictionary(tokenstream2, this.m_txtadaptorSecond);
		}

		/// <summary>
		/// Compares tokenstreams and creates a LCS-sequences.
		/// </summary>
		/// <param name="tokenstream1"></param>
		/// <param name="tokenstream2"></param>
		/// <param name="bRefreshDictionary"></param>
		/// <param name="anLCSFirst">sequence of token replacement for first tokenstream</param>
		/// <param name="anLCSSecond">sequence of token replacement for second tokenstream</param>
		/// <returns>Identical tokens count</returns>
		public int Compare(TokenStream tokenstream1, TokenStream tokenstream2, Boolean bRefreshDictionary,
			out int[] anLCSFirst, out int[] anLCSSecond)
		{
			if (bRefreshDictionary)
				this.RefreshDictionary(tokenstream1, tokenstream2);

			return base.Compare(out anLCSFirst, out anLCSSecond);
		}

		#endregion

		private void RefreshDictionary(TokenStream tokenstream, TextAdaptor txtadaptor)
		{
			// There are two passes. The first counts non-whitespace tokens to size the arrays and
			// the second fills them. Both skip whitespace, so the counts match.
			int			nCounter= 0;
			IToken		token;
			// Position is reset because the stream may have been read before.
			tokenstream.Position= 0;
			while (!(token = tokenstream.Read()).IsDocumentEnd)
			{
				if (!token.IsWhitespace)
					nCounter++;
			}

			if (m_htblDictionary == null)
				m_htblDictionary = new Hashtable(nCounter*2/3);

			int		nMaximum= m_htblDictionary.Count - 1;
			int		nIndex= -1;
			txtadaptor.m_abyteID= new byte[nCounter*TypeHelper.TypeSizeof.Int32Size];
			txtadaptor.m_anStart= new int[nCounter];
			txtadaptor.m_anLength= new int[nCounter];

			tokenstream.Position= 0;
			while (!(token = tokenstream.Read()).IsDocumentEnd)
			{
				if (token.IsWhitespace)
					continue;

				string	text1= tokenstream.Document.GetTokenText(token);
				// The dictionary is shared by both streams and kept across refreshes, so equal
				// token text gets the same id in either text. Ids are dense from 0: a first text
				// "a b a" gives 0,1,0, and a second text "b c" then gives 1,2.
				object	oFound= m_htblDictionary[text1];
				int		nReplaceToken;

				if (oFound == null)
				{
					m_htblDictionary.Add(text1, ++nMaximum);
					nReplaceToken= nMaximum;
				}
				else
					nReplaceToken= (int) oFound;

				// Token k's id occupies Int32Size bytes starting at byte k*Int32Size. Start and
				// length at index k map it back to the text.
				ConvertHelper.Int32ToByteArray(nReplaceToken, ref txtadaptor.m_abyteID, ++nIndex*TypeHelper.TypeSizeof.Int32Size);
				txtadaptor.m_anStart[nIndex]= token.StartOffset;
				txtadaptor.m_anLength[nIndex]= token.Length;
			}
		}
	}
}
