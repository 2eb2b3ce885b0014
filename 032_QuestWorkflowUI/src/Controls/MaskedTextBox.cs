/*
 * TextBox that sends every edit through a MaskedTextProvider built from Mask and keeps the Time
 * property in step with the text. Key presses for Back, Delete and Space are handled directly
 * against the provider. All typed text goes through UpdateText, which checks digit ranges per slot
 * and then parses the text back into Time. Setting Time formats it with Mask and loads it into the
 * provider. That means Mask must be set before Time, so that maskProvider exists.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Text.RegularExpressions;

namespace Quest.WorkflowUI.Controls
{
	[ContentProperty("Text")]
	[Localizability(LocalizationCategory.Text)]
	public class MaskedTextBox : TextBox
	{
		public static readonly DependencyProperty MaskProperty =
			DependencyProperty.Register("Mask", typeof(string), typeof(MaskedTextBox),
				new UIPropertyMetadata(OnMaskPropertyChanged));	
		
		public static readonly DependencyProperty TimeProperty =
			DependencyProperty.Register("Time", typeof(TimeSpan), typeof(MaskedTextBox),
				new UIPropertyMetadata(OnTimePropertyChanged));

		/// <summary>
		/// Created only in OnMaskPropertyChanged. Every other member reads it, so it is null until
		/// Mask has been assigned.
		/// </summary>
		private  System.ComponentModel.MaskedTextProvider maskProvider;

		public string Mask
		{ 
			get { return (string)GetValue(MaskProperty); } 
			set { SetValue(MaskProperty, value); } 
		}
		
		public TimeSpan Time
		{ 
			get { return (TimeSpan)GetValue(TimeProperty); } 
			set { SetValue(TimeProperty, value); } 
		}
		
		protected override void OnPreviewKeyDown(KeyEventArgs e)
		{
			base.OnPreviewKeyDown(e);

			int position = this.SelectionStart;
			int length = this.SelectionLength;

			switch(e.Key)
			{
				// With no selection, the caret steps back one place and then to the nearest edit
				// position at or before it, so literal separators are skipped over.
				case Key.Back:
				{
					if(length == 0)
						RemoveChar(GetEditPositionTo(position -=1));
					else
						RemoveRange(position, length);
					
					e.Handled = true;
					break;
				}
				case Key.Delete:
				{
					// Removes the first edit position at or after the caret. If there is none, it
					// removes the caret position itself.
					if(length == 0)
						RemoveChar(GetEditPositionFrom(position));
					else
						RemoveRange(position, length);
					
					e.Handled = true;
					break;
				}
				case Key.Space:
				{
					// IsValidTextForPosition rejects a space because int.TryParse fails on it. The
					// UpdateText branch therefore only moves the caret to the next edit position
					// and redraws.
					if(length != 0 && IsValidKey(e.Key, position))
						RemoveRange(position, length);
					else
						UpdateText(" ", position);
					
					e.Handled = true;
					break;
				}
				default:
				{
					// Clears a selection that the key could replace. The event is left unhandled,
					// so OnPreviewTextInput then writes the new character at the freed position.
					if(length != 0 && IsValidKey(e.Key, position))
						RemoveRange(position, length);
					
					break;
				}
			}
		}

		protected override void OnPreviewTextInput(TextCompositionEventArgs e)
		{
			// Marked handled even when read-only, so the base TextBox never inserts text itself;
			// only the provider changes the content.
			e.Handled = true;

			if(!IsReadOnly)
			{
				int position = SelectionStart;
				position = UpdateText(e.Text, position);
				base.OnPreviewTextInput(e);
			}
		}
		
		private static void OnMaskPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			MaskedTextBox mTextBox = (MaskedTextBox)d;
			// Every letter becomes the provider's required-digit character. For example,
			// "HH:mm:ss" becomes "00:00:00", while the unchanged Mask still serves as the DateTime
			// format when Time is set.
			var mask = Regex.Replace(mTextBox.Mask, "[a-zA-Z]", "0");
			mTextBox.maskProvider = new MaskedTextProvider(mask) { ResetOnSpace = false };
			mTextBox.maskProvider.Set(mTextBox.Text);
			mTextBox.RefreshText(mTextBox.SelectionStart);
		}
		
		private static void OnTimePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			MaskedTextBox mTextBox = (MaskedTextBox)d;
			// The TimeSpan's ticks become a DateTime so that Mask can be applied as a date-time
			// format string.
			mTextBox.Text = new DateTime((e.NewValue as TimeSpan?).Value.Ticks).ToString(mTextBox.Mask);
			mTextBox.maskProvider.Set(mTextBox.Text);
			mTextBox.RefreshText(mTextBox.SelectionStart);
		}
		
		private int GetEditPositionFrom(int startPosition)
		{
			int position = maskProvider.FindEditPositionFrom(startPosition, true);
			
			if(position != -1)
				return position;
			
			return startPosition;
		}
		
		/// <summary>
		/// Returns -1 when no edit position lies at or before endPosition.
		/// </summary>
		private int GetEditPositionTo(int endPosition)
		{
			while(endPosition >= 0 && !maskProvider.IsEditPosition(endPosition))
				endPosition--;
			
			return endPosition;
		}
		
		private bool IsValidKey(Key key, int position)
		{
			// The virtual-key code is cast straight to char. For the top-row digit keys this
			// equals the digit character.
			char c = (char)KeyInterop.VirtualKeyFromKey(key);
			MaskedTextResultHint result;
			return maskProvider.VerifyChar(c, position, out result);
		}
		
		private void RefreshText(int position)
		{
			// When unfocused, the text shows literals but no prompt characters. When focused,
			// ToDisplayString includes the prompts.
			if(!IsFocused)
				Text = maskProvider.ToString(false, true);
			else
				Text = maskProvider.ToDisplayString();
			
			SelectionStart = position;
		}
		
		private void RemoveRange(int position, int selectionLength)
		{
			// The end index is inclusive. For example, a selection starting at 3 with length 2
			// removes positions 3 to 4.
			if(maskProvider.RemoveAt(position, position + selectionLength - 1))
				RefreshText(position);
		}
		
		private void RemoveChar(int position)
		{
			if (maskProvider.RemoveAt(position))
				RefreshText(position);
		}
		
		private int UpdateText(string text, int position)
		{
			// Only edits inside the current text. Past the end, the text is just redrawn at that
			// position.
			if (position < Text.Length)
			{
				position = GetEditPositionFrom(position);
				
				if(IsValidTextForPosition(text, position))
				{
					// Tries to overwrite first, then to insert. On success the caret moves one
					// place and is then pushed past any literal.
					if(maskProvider.Replace(text, position) || maskProvider.InsertAt(text, position))
						position++;
				}
				
				position = GetEditPositionFrom(position);
			}
			
			RefreshText(position);
			
			TimeSpan chariTime = Time;
			
			// Assigning Time raises OnTimePropertyChanged, which reformats Text and reloads the
			// provider.
			if(TimeSpan.TryParse(Text, out chariTime))
				Time = chariTime;
			
			return position;
		}
		
		private bool IsValidTextForPosition(string text, int position)
		{
			try
			{
				int number;
				
				if(!int.TryParse(text, out number))
					return false;
				
				// Slots 0–1, 3–4 and 6–7 are digits; any other position is rejected. Slot 0 allows
				// 0–2. Slot 1 allows any digit unless slot 0 holds 2 or more. For example, "2"
				// then "5" fails because 2 is not below 2 and 5 exceeds 4.
				switch (position)
				{
					case 0:
						return number <= 2;
					case 1:
						return GetNumberFromPosition(0) < 2 || number <= 4;
					case 3:
						return number <= 5;
					case 4:
						return number <= 9;
					case 6:
						return number <= 5;
					case 7:
						return number <= 9;
					default:
						return false;
				}
			}
			catch 
			{ 
				// GetNumberFromPosition throws when slot 0 holds a prompt rather than a digit.
				// That case lands here, so the digit is rejected.
				return false; 
			}
		}
		
		private int GetNumberFromPosition(int position)
		{
			return int.Parse(Text[position].ToString());
		}
	}
}
