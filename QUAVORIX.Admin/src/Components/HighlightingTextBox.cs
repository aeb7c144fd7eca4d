using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin.Components
{
	/// <summary>
	/// Text editor for templates: a RichTextBox that colours the markup of SyntaxMode (tags,
	/// attribute values, comments), knows the cursor as row and column, and offers Find, Find next
	/// and Goto line through FindDialogForm.
	/// </summary>
	public class HighlightingTextBox : RichTextBox
	{
		private SyntaxModes syntaxMode = SyntaxModes.None;
		private string lastFindText = string.Empty;
		private bool highlighting;

		public HighlightingTextBox()
		{
			AcceptsTab = true;
			DetectUrls = false;
		}

		public bool CaseSensitive { get; set; }
		public bool FilterAutoComplete { get; set; }
		public int TabSize { get; set; } = 4;

		public int MaxUndoRedoSteps { get; set; } = 50;

		public SyntaxModes SyntaxMode
		{
			get { return syntaxMode; }
			set { syntaxMode = value; Highlight(); }
		}

		/// <summary>Character index of the caret; setting it moves the caret and drops the selection.</summary>
		public int CursorPosition
		{
			get { return SelectionStart; }
			set { Select(Math.Max(0, Math.Min(value, TextLength)), 0); }
		}

		/// <summary>Row and column of the caret, both counted from 0.</summary>
		public void GetRowColumn(out int row, out int column)
		{
			row = GetLineFromCharIndex(SelectionStart);
			column = SelectionStart - GetFirstCharIndexFromLine(row);
		}

		/// <summary>Moves the caret to the row and column given from 0, within the text.</summary>
		public void SetRowColumn(int row, int column)
		{
			string[] lines = Lines;
			if (lines.Length == 0)
				return;
			row = Math.Max(0, Math.Min(row, lines.Length - 1));
			int start = GetFirstCharIndexFromLine(row);
			CursorPosition = start + Math.Max(0, Math.Min(column, lines[row].Length));
			ScrollToCaret();
			Focus();
		}

		public void Find()
		{
			using (FindDialogForm dlg = new FindDialogForm())
			{
				dlg.FindText = SelectionLength > 0 ? SelectedText : lastFindText;
				if (dlg.ShowDialog(FindForm()) != DialogResult.OK || dlg.FindText.Length == 0)
					return;
				lastFindText = dlg.FindText;
			}
			FindNext();
		}

		/// <summary>Selects the next place of the last searched text after the caret, wrapping to the start.</summary>
		public void FindNext()
		{
			if (lastFindText.Length == 0)
			{
				Find();
				return;
			}
			RichTextBoxFinds options = CaseSensitive ? RichTextBoxFinds.MatchCase : RichTextBoxFinds.None;
			int from = Math.Min(SelectionStart + SelectionLength, TextLength);
			int pos = from < TextLength ? base.Find(lastFindText, from, options) : -1;
			if (pos < 0 && from > 0)
				pos = base.Find(lastFindText, 0, options);
			if (pos < 0)
				MessageBox.Show(FindForm(), Trl.T("Text not found"), Trl.T("Find"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			else
				ScrollToCaret();
		}

		public void GotoLine()
		{
			using (FindDialogForm dlg = new FindDialogForm())
			{
				dlg.SetGotoLineText();
				int row, column;
				GetRowColumn(out row, out column);
				dlg.FindText = (row + 1).ToString();
				int line;
				if (dlg.ShowDialog(FindForm()) == DialogResult.OK && int.TryParse(dlg.FindText.Trim(), out line))
					SetRowColumn(line - 1, 0);
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Highlight();
		}

		/// <summary>
		/// Colours the whole text again: tags blue, attribute values dark red, comments green, the
		/// rest black. The caret, the selection and the Modified flag stay as they were.
		/// </summary>
		private void Highlight()
		{
			if (highlighting || syntaxMode == SyntaxModes.None)
				return;
			highlighting = true;
			bool modified = Modified;
			int selStart = SelectionStart, selLength = SelectionLength;
			try
			{
				SelectAll();
				SelectionColor = ForeColor;
				string text = Text;
				foreach (Match tag in Regex.Matches(text, @"<[^<>]*>"))
				{
					ColorRange(tag.Index, tag.Length, System.Drawing.Color.Blue);
					foreach (Match value in Regex.Matches(tag.Value, "\"[^\"]*\"|'[^']*'"))
						ColorRange(tag.Index + value.Index, value.Length, System.Drawing.Color.DarkRed);
				}
				foreach (Match comment in Regex.Matches(text, @"<!--.*?-->", RegexOptions.Singleline))
					ColorRange(comment.Index, comment.Length, System.Drawing.Color.Green);
			}
			finally
			{
				Select(selStart, selLength);
				Modified = modified;
				highlighting = false;
			}
		}

		private void ColorRange(int start, int length, Color color)
		{
			Select(start, length);
			SelectionColor = color;
		}
	}
}
