/*
 * Highlights the differences between two SyntaxEditor controls, Source and Target, both line by
 * line and character by character. Merge is the entry point. It resets the highlighting styles and
 * replaces the named span layers in both editors. It then diffs Source against Target and colors
 * Target, and diffs the other way to color Source. LoadDiffs walks each diff item, tags and colors
 * the affected lines with a bit mask, and adds a span covering each whole block. For modified
 * blocks it also calls PerformCharDiffs to mark changed characters. Both editors must be assigned
 * before Merge is called.
 */
using ActiproSoftware.ComponentModel;
using ActiproSoftware.SyntaxEditor;
using System;
using System.Drawing;
using System.Windows.Forms;
using DorleRia.General.Sys;

namespace DorleRia.General.UI.Diff_Usage
{
	class diffwrapper
	{
		//--------------------------------------------------------------------------
		private ActiproSoftware.SyntaxEditor.SyntaxEditor m_syntaxSource;
		private ActiproSoftware.SyntaxEditor.SyntaxEditor m_syntaxTarget;
		/// <summary>
		/// Reads and writes insertColor. A new value reaches the insert style only on the next
		/// Merge, which copies colors into the styles; LoadDiffs reads it for line back colors.
		/// </summary>
		public System.Drawing.Color mod
		{
			set { insertColor = value; }
			get { return insertColor ;}
		}

		/// <summary>
		/// Reads and writes characterDifferenceColor, which Merge copies into the character-level
		/// style.
		/// </summary>
		public System.Drawing.Color dif
		{
			set { characterDifferenceColor = value; }
			get { return characterDifferenceColor ;}
		}
		string filename_source  = string.Empty;
		string filename_target =string.Empty;
		bool trimSpaces = true;
		bool ignoreSpaces = true;
		bool ignoreCase = true;
		/// <summary>
		/// Passed to the top and bottom borders of block edges by SetLineBorders; it starts as
		/// Color.Empty.
		/// </summary>
		System.Drawing.Color borderColor = System.Drawing.Color.Empty;
		System.Drawing.Color deleteColor = System.Drawing.Color.Empty;
		System.Drawing.Color insertColor = System.Drawing.Color.Cyan;
		System.Drawing.Color modificationColor = System.Drawing.Color.AliceBlue;
		System.Drawing.Color characterDifferenceColor = System.Drawing.Color.LightSteelBlue;
		static System.Drawing.Color DefaultDelColor = System.Drawing.Color.LightSalmon;
		static System.Drawing.Color DefaultInsColor = System.Drawing.Color.PaleGreen;
		static System.Drawing.Color DefaultModColor = System.Drawing.Color.WhiteSmoke;
		static System.Drawing.Color DefaultCharDiffColor = System.Drawing.Color.Yellow;
		/// <summary>
		/// Stored in DocumentLine.Tag for lines of a modified block: the item's position in the
		/// diff array and its mask. DiffDatas has the same layout and is stored on inserted lines.
		/// </summary>
		struct DiffData
		{
			public int DiffIndex;
			public int differenceMaskt;

			public DiffData(int diffIndex, int diffMask)
			{
				DiffIndex = diffIndex;
				differenceMaskt = diffMask;
			}
		}

		struct DiffDatas
		{
			public int DiffIndex;
			public int differenceMaskt;

			public DiffDatas(int diffIndex, int diffMask)
			{
				DiffIndex = diffIndex;
				differenceMaskt = diffMask;
			}
		}


		/// <summary>
		/// Mask bits kept on each tagged line. GetdifferenceMaskt sets exactly one of the low three
		/// bits to give the kind of change. IsBlock marks any line inside a block, and BlockStart
		/// and BlockEnd mark its first and last lines, so a one-line block carries both.
		/// </summary>
		const int differenceMasktInsert = 0x1;
		const int differenceMasktDelete = 0x2;
		const int differenceMasktModify = 0x4;
		const int differenceMasktIsBlock = 0x8;
		const int differenceMasktBlockStart = 0x10;
		const int differenceMasktBlockEnd = 0x20;

	

		/// <summary>
		/// Shared styles used by every span indicator that LoadDiffs and PerformCharDiffs add;
		/// Merge resets their colors and font flags before each run.
		/// </summary>
		HighlightingStyle insertStyle;
		HighlightingStyle deleteStyle;
		HighlightingStyle modifyStyle;
		HighlightingStyle charDiffStyle;

		//--------------------------------------------------------------------------
		public diffwrapper()
		{
			// Every style gets a black foreground. Only the insert style is made italic here, and
			// Merge later resets it to non-italic.
			modifyStyle = new HighlightingStyle("modifyStyle", "modifyStyle", Color.Black, modificationColor);
			charDiffStyle = new HighlightingStyle("charDiffStyle", "charDiffStyle", Color.Black, characterDifferenceColor);
			insertStyle = new HighlightingStyle("insertStyle", "insertStyle", Color.Black, insertColor);
			deleteStyle = new HighlightingStyle("DeleteStyle", "DeleteStyle", Color.Black, deleteColor);

			ResetHighlightingStyle(insertStyle, insertColor, false, true, false, false);
			ResetHighlightingStyle(charDiffStyle, characterDifferenceColor, false, false, false, false);
			ResetHighlightingStyle(modifyStyle, modificationColor, false, false, false, false);
		}

		//--------------------------------------------------------------------------
		public void Merge()
		{
			// Copies the current colors into the styles so that values set through mod and dif
			// take effect; deleteStyle is left as built.
			ResetHighlightingStyle(insertStyle, insertColor, false, false, false, false);
			ResetHighlightingStyle(charDiffStyle, characterDifferenceColor, false, false, false, false);
			ResetHighlightingStyle(modifyStyle, modificationColor, false, false, false, false);

			// Removing and re-adding both named layers clears every span left by an earlier Merge.
			// LoadDiffs and PerformCharDiffs look these layers up by name, so they must exist
			// first. The character layer gets priority 1 and the line layer 0.
			SpanIndicatorLayer layer1 = m_syntaxSource.Document.SpanIndicatorLayers["CharDiffLayer"];
			SpanIndicatorLayer layer2 = m_syntaxTarget.Document.SpanIndicatorLayers["CharDiffLayer"];
            
			if( layer1 != null )
				m_syntaxSource.Document.SpanIndicatorLayers.Remove(layer1);
			if( layer2 != null ) 
				m_syntaxTarget.Document.SpanIndicatorLayers.Remove(layer2);

			layer1 = new SpanIndicatorLayer( "CharDiffLayer", 1); 
			layer2 = new SpanIndicatorLayer( "CharDiffLayer", 1); 
           
			m_syntaxTarget.Document.SpanIndicatorLayers.Add( layer1 );
			m_syntaxSource.Document.SpanIndicatorLayers.Add( layer2);
            
			layer1 = m_syntaxTarget.Document.SpanIndicatorLayers["LineDiffLayer"];
			layer2 = m_syntaxSource.Document.SpanIndicatorLayers["LineDiffLayer"];
			if( layer2 != null)
				m_syntaxSource.Document.SpanIndicatorLayers.Remove(layer2);
			if( layer1 != null)
				m_syntaxTarget.Document.SpanIndicatorLayers.Remove(layer1);
			layer1 = new SpanIndicatorLayer( "LineDiffLayer",0); 
			layer2 = new SpanIndicatorLayer( "LineDiffLayer",0); 
			m_syntaxTarget.Document.SpanIndicatorLayers.Add( layer1 );
			m_syntaxSource.Document.SpanIndicatorLayers.Add( layer2 );

			// The Source text is split on CRLF only. PerformCharDiffs indexes this array with
			// StartA, so the A-side line numbers must match this split.
			string str = m_syntaxSource.Document.Text;
			string[] lst = str.Split(new string[]{"\r\n"}, StringSplitOptions.None);

			// Item start lines can run past the last Target line, so AdjustDiffLineOffsets clamps
			// them before LoadDiffs uses StartB as a line index.
			my.utils.Diff.Item[] d = my.utils.Diff.DiffText(str, m_syntaxTarget.Document.Text);
			AdjustDiffLineOffsets(m_syntaxTarget, d);
			LoadDiffs(lst, m_syntaxTarget, d);
            
			// Same steps reversed: the Target text becomes the A side and Source receives the
			// highlights.
			string str1 = m_syntaxTarget.Document.Text;
			string[] lst1 = str1.Split(new string[]{"\r\n"}, StringSplitOptions.None);

			my.utils.Diff.Item[] d1 = my.utils.Diff.DiffText(str1, m_syntaxSource.Document.Text);
			AdjustDiffLineOffsets(m_syntaxSource, d1);
			LoadDiffs(lst1, m_syntaxSource, d1);
		}

		//--------------------------------------------------------------------------
		private void ResetHighlightingStyle(HighlightingStyle style, Color backColor,
			bool bold, bool italic, bool strikeout, bool underline)
		{
			style.BackColor = backColor;
			if( bold ) 
				style.Bold = DefaultableBoolean.True;
			else 
				style.Bold = DefaultableBoolean.False;

			if( italic )
				style.Italic = DefaultableBoolean.True;
			else
				style.Italic = DefaultableBoolean.False;

			if( strikeout )
				style.StrikeOutStyle = HighlightingStyleLineStyle.Solid;
			else 
				style.StrikeOutStyle = HighlightingStyleLineStyle.None;

			if( underline )
				style.UnderlineStyle = HighlightingStyleLineStyle.Solid;
			else 
				style.UnderlineStyle = HighlightingStyleLineStyle.None;

		}

		//--------------------------------------------------------------------------
		private void AdjustDiffLineOffsets(ActiproSoftware.SyntaxEditor.SyntaxEditor editor, my.utils.Diff.Item[] diffs)
		{
			// Clamps StartB to the last line index in place. For example, with 10 lines a StartB
			// of 12 becomes 9.
			for( int i = 0; i<diffs.Length; i++ ) 
			{ 
				if( diffs[i].StartB >= editor.Document.Lines.Count)
					diffs[i].StartB = editor.Document.Lines.Count - 1;
			}
		}

		//--------------------------------------------------------------------------
		private int GetdifferenceMaskt(my.utils.Diff.Item diff)
		{
			// Classifies an item by its counts. No inserted lines means delete; this is checked
			// first, so an item with both counts zero is a delete. No deleted lines means insert,
			// and both counts nonzero means modify.
			int mask=0;
			if( diff.insertedB == 0 )
				mask = differenceMasktDelete;
			else if( diff.deletedA == 0 )
				mask =  differenceMasktInsert;
			else
				mask = differenceMasktModify;
			return mask;
		}

		//--------------------------------------------------------------------------
		private Color differenceMasktToColor(int mask)
		{
			// The insert bit wins, then the delete bit; any other mask, modify included, gets
			// modificationColor.
			if( ( mask & differenceMasktInsert ) == differenceMasktInsert )
				return insertColor;
			else if( ( mask & differenceMasktDelete) == differenceMasktDelete )
				return deleteColor;
			else
				return modificationColor;
		}

		//--------------------------------------------------------------------------
		private ActiproSoftware.SyntaxEditor.DocumentLine GetLine(ActiproSoftware.SyntaxEditor.SyntaxEditor editor, int index)
		{
			// An ArgumentOutOfRangeException from the indexer yields the last line instead. Any
			// other exception is rethrown unchanged.
			try 
			{
				return editor.Document.Lines[index];
			}
			catch (System.ArgumentOutOfRangeException)
			{
				// If the index is out-of-range, return the last line
                return editor.Document.Lines[editor.Document.Lines.Count - 1];
			}
			catch (Exception)
			{
				throw;
			}
		}

		//--------------------------------------------------------------------------
		private void LoadDiffs(string[] lines, ActiproSoftware.SyntaxEditor.SyntaxEditor editor, my.utils.Diff.Item[] diffs)
		{
			// Painting is suspended for the whole pass and resumed in finally, even if a line
			// lookup or a span add throws.
			editor.SuspendPainting();
			try 
			{
				int mask, i1=0, j1=0;
				// Counts every item, deletes included, so the index stored in a line's Tag equals
				// that item's position in diffs.
				int diffIndex = 0;
				foreach (my.utils.Diff.Item diff in diffs) 
				{
					mask = GetdifferenceMaskt(diff);
					if( mask == differenceMasktInsert ) 
					{
						for( int i = diff.StartB; i < diff.StartB + diff.insertedB; i++) 
						{ 
							i1 = mask | differenceMasktIsBlock;
							if( i == diff.StartB)
								i1 |= differenceMasktBlockStart;
							if( i == diff.StartB + diff.insertedB - 1)
								i1 |= differenceMasktBlockEnd;
							
							ActiproSoftware.SyntaxEditor.DocumentLine line = GetLine(editor, i);
							line.Tag = new DiffDatas(diffIndex, i1);
							line.BackColor = differenceMasktToColor(i1);
							SetLineBorders(line, i1);
						}
                        
						if(SpanIndicatorRequired(insertStyle)) 
						{
							// The span runs from the start of the block's first line to the end of
							// its last line, so one indicator covers the whole inserted block.
							int off = GetLine(editor, diff.StartB).StartOffset;
							int len = GetLine(editor, diff.StartB + diff.insertedB - 1).EndOffset - off;
							if( len > 0 )
								editor.Document.SpanIndicatorLayers["LineDiffLayer"].Add( new ActiproSoftware.SyntaxEditor.HighlightingStyleSpanIndicator(insertStyle.Key, insertStyle), off, len);
						}
					}
					else if( mask == differenceMasktDelete ) 
					{
						// A delete has insertedB == 0, so the end line index is StartB - 1.
						// GetLine still returns a line for that index, and the later check
						// filters the span out.
						if(SpanIndicatorRequired(deleteStyle)) 
						{
							int off = GetLine(editor, diff.StartB).StartOffset;
							int len = GetLine(editor, diff.StartB + diff.insertedB - 1).EndOffset - off;
							if( len > 0 && diff.insertedB > 0 )
								editor.Document.SpanIndicatorLayers["LineDiffLayer"].Add( new ActiproSoftware.SyntaxEditor.HighlightingStyleSpanIndicator(deleteStyle.Key, deleteStyle), off, len);
						}
					}
					else 
					{
						// Same per-line tagging as for inserts, but with the modify bit. StartB 2
						// and insertedB 1 give a single line tagged 0x3C.
						for( int i = diff.StartB; i < diff.StartB + diff.insertedB; i++) 
						{ 
							j1 = mask | differenceMasktIsBlock;
							if( i == diff.StartB)
								j1 |= differenceMasktBlockStart;
							if( i == diff.StartB + diff.insertedB - 1)
								j1 |= differenceMasktBlockEnd;
							
							ActiproSoftware.SyntaxEditor.DocumentLine line = GetLine(editor, i);
							line.Tag = new DiffData(diffIndex, j1);
							line.BackColor = differenceMasktToColor(j1);
							SetLineBorders(line, j1);
						}
                        
						if(SpanIndicatorRequired(modifyStyle)) 
						{
							int off = GetLine(editor, diff.StartB).StartOffset;
							int len = GetLine(editor, diff.StartB + diff.insertedB - 1).EndOffset - off;
							if( len > 0 )
							{
								try
								{
									// An ArgumentOutOfRangeException here is caught and only its
									// message is read, so processing goes on to the character
									// diff.
									editor.Document.SpanIndicatorLayers["LineDiffLayer"].Add( new ActiproSoftware.SyntaxEditor.HighlightingStyleSpanIndicator(modifyStyle.Key, modifyStyle), off, len);
								}
								catch(ArgumentOutOfRangeException ex)
								{
									string str = ex.Message;
								}
							}
						}
						// Only modified blocks get character-level marks, since they are the only
						// blocks with lines on both sides to compare.
						PerformCharDiffs(diff, lines, editor);
					}

					diffIndex++;
				}
			}
			finally 
			{
				editor.ResumePainting();
			}
		}

		//--------------------------------------------------------------------------
		private void PerformCharDiffs(my.utils.Diff.Item parentDiff, string[] lines, ActiproSoftware.SyntaxEditor.SyntaxEditor editor)
		{
			{
				// Pairs A-side and B-side lines one to one from the start of the block. With
				// deletedA 2 and insertedB 5, only the first two lines are compared, and the other
				// three keep only the line highlight.
				int count = System.Math.Min(parentDiff.deletedA,  parentDiff.insertedB);
				for(int i = 0; i<count; i++)
				{
					// Line StartA+i of the other document's text is compared with line StartB+i of
					// this editor, honoring IgnoreCase.
					my.utils.Diff.Item[] diffs = my.utils.Diff.DiffChars(lines[parentDiff.StartA + i], GetLine(editor, parentDiff.StartB + i).Text, ignoreCase);
					foreach( my.utils.Diff.Item diff1 in diffs)
					{
						// Only character runs present on the B side are marked. The offset is the
						// line's start offset plus the run's StartB: a line starting at offset 120
						// with a run at 5 of length 3 marks offsets 125 to 127.
						if(diff1.insertedB > 0)
							editor.Document.SpanIndicatorLayers["CharDiffLayer"].Add( new ActiproSoftware.SyntaxEditor.HighlightingStyleSpanIndicator(charDiffStyle.Key, charDiffStyle), GetLine(editor, parentDiff.StartB + i).StartOffset + diff1.StartB, diff1.insertedB);
					}
				}
			}
		}

		//--------------------------------------------------------------------------
		private bool SpanIndicatorRequired(ActiproSoftware.SyntaxEditor.HighlightingStyle style)
		{
			// Returns true for every style, so each branch of LoadDiffs always tries to add its
			// span.
			return true;
		}

		//--------------------------------------------------------------------------
		private void SetLineBorders(ActiproSoftware.SyntaxEditor.DocumentLine line, int mask)
		{
			// Borders go only on a block's first line (top) and last line (bottom), not between
			// the lines inside it.
			if( ( mask & differenceMasktBlockStart ) == differenceMasktBlockStart)
				line.BorderTopColor = borderColor; 
			if( ( mask & differenceMasktBlockEnd ) == differenceMasktBlockEnd )
				line.BorderBottomColor = borderColor;
		}
		//--------------------------------------------------------------------------
		public ActiproSoftware.SyntaxEditor.SyntaxEditor Source
		{
			get
			{
				return m_syntaxSource;
			}
			set
			{
				m_syntaxSource = value;
			}
		}

		//--------------------------------------------------------------------------
		public ActiproSoftware.SyntaxEditor.SyntaxEditor Target
		{
			get
			{
				return m_syntaxTarget;
			}
			set
			{
				m_syntaxTarget = value;
			}
		}

		//--------------------------------------------------------------------------
		public string SourceFileText
		{
			// Holds a string only; Merge reads the editors' text, not this value.
			get
			{
				return filename_source;
			}
			set
			{
				filename_source = value;
			}
		}

		//--------------------------------------------------------------------------
		public string TargetFileText
		{
			get
			{
				return filename_target;
			}
			set
			{
				filename_target = value;
			}
		}
		//--------------------------------------------------------------------------
		public bool TrimSpaces
		{
			get
			{
				return trimSpaces;
			}
			set
			{
				trimSpaces = value;
			}
		}

		//--------------------------------------------------------------------------
		public bool IgnoreSpaces
		{
			get
			{
				return ignoreSpaces;
			}
			set
			{
				ignoreSpaces = value;
			}
		}

		//--------------------------------------------------------------------------
		public bool IgnoreCase
		{
			// Passed to DiffChars for the character comparison; the line-level DiffText call in
			// Merge does not receive it.
			get
			{
				return ignoreCase;
			}
			set
			{
				ignoreCase = value;
			}
		}
	}
}
