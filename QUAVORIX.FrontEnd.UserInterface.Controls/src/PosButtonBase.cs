/*
 * Supplies behaviour shared by POS buttons on top of WinForms ButtonBase: a Click event that
 * records its handlers so all can be removed at once, double-clicks raised as clicks, an
 * IButtonControl implementation whose click sets the owning form's DialogResult, and a Visible
 * property that reports the requested value. It also holds key data with per-language captions
 * applied by Translate, and declares the DrawPushed and DrawInvalid flags and the AfterPaint and
 * OnDrawPushedChanged events that derived controls raise through DoAfterPaint and
 * DrawPushedChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;


namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
	/// <summary>
	/// Enthält die grundsätzlichen Funktionen und Variabeln der POS-Buttons/Forms
	/// </summary>
	public abstract class PosButtonBase : ButtonBase, IButtonControl
	{
		#region grundsätzliche Funktionen	
		private readonly List<EventHandler> clickEvents = new List<EventHandler>();
		/// <summary>
		/// Handlers attached through a ButtonBase or Control reference bypass this list, so
		/// ClearClickEvents cannot remove them.
		/// </summary>
		public new event EventHandler Click
		{
			add
			{
				base.Click += value;
				clickEvents.Add(value);
			}
			remove
			{
				base.Click -= value;
				clickEvents.Remove(value);
			}
		}

		public void ClearClickEvents()
		{
			foreach (var ev in clickEvents)
				base.Click -= ev;

			clickEvents.Clear();
		}

		bool _doubleClickToClick = true;

		/// <summary>
		/// By default a double-click counts as another click, so two quick presses are not lost as
		/// a DoubleClick.
		/// </summary>
		protected override void OnDoubleClick(EventArgs e)
		{
			if (DoubleClickToClick)
				OnClick(e);
			else
				base.OnDoubleClick(e);
		}

		public bool DoubleClickToClick
		{
			get { return _doubleClickToClick; }
			set { _doubleClickToClick = value; }
		}

		private DialogResult _DialogResult;

		/// <summary>
		/// get or sets the dialog result of this button<br></br>
		/// if set this value is old it drops the dialog in an modal-state!!
		/// </summary>
		public DialogResult DialogResult
		{
			get { return _DialogResult; }
			set
			{
				// Values outside the DialogResult enum are ignored silently, keeping the previous
				// value.
				if (Enum.IsDefined(typeof(DialogResult), value))
					_DialogResult = value;
			}
		}

		#region IButtonControl Members

		public void NotifyDefault(bool value)
		{
			if (IsDefault != value)
				IsDefault = value;
		}

		/// <summary>
		/// Requires CanSelect; PosButton clears the Selectable style, so for it CanSelect is false
		/// and this raises no click.
		/// </summary>
		public void PerformClick()
		{
			if (CanSelect)
				OnClick(EventArgs.Empty);
		}

		#endregion
		/// <summary>
		/// The owning form's DialogResult is set before Click handlers run; for a modally shown
		/// form that closes it once the click finishes.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			// close parentform  based on dialogresult
			if (_DialogResult != DialogResult.None)
			{
				Form _Form = FindForm();
				if (_Form != null)
				{
					_Form.DialogResult = _DialogResult;
				}
			}
			// send events
			AccessibilityNotifyClients(AccessibleEvents.StateChange, -1);
			AccessibilityNotifyClients(AccessibleEvents.NameChange, -1);
			// send event
			base.OnClick(e);
		}

		private bool buttonVisible = true;

		/// <summary>
		/// Reports the last requested value, not base.Visible, which is also false while any parent
		/// is hidden.
		/// </summary>
		public new bool Visible
		{
			get { return buttonVisible; }
			set
			{
				base.Visible = value;
				buttonVisible = value;
			}
		}
		#endregion

		#region Translations

		public class Translation
		{
			public int LanguageID;
			public string Text;

			public Translation(int languageID, string text)
			{
				LanguageID = languageID;
				Text = text;
			}
		}

		public int KeyID;
		public int KeyPlaceholderID;
		public int FunctionCode;
		public int FunctionParameter;
		public int SecondaryFunctionParameter;
		public Translation[] Translations;
		public string ArticleCode;
		public int AccessLevel;

		/// <summary>
		/// An exact language match wins and ends the search; otherwise the last Language.None entry
		/// before it serves as fallback, and with neither Text stays unchanged.
		/// </summary>
		public void Translate(int languageID)
		{
			if (Translations != null)
			{
				string translatedText = null;
				foreach (Translation translation in Translations)
				{
					if (translation.LanguageID == languageID)
					{
						translatedText = translation.Text;
						break;
					}
					if (translation.LanguageID == (int) Language.None)
					{
						translatedText = translation.Text;
					}
				}
				if (translatedText != null)
					Text = translatedText;
			}
		}

		#endregion

		#region Selection Related

		public event PaintEventHandler AfterPaint;
		protected void DoAfterPaint(object sender, PaintEventArgs e)
		{
			if (AfterPaint != null)
				AfterPaint(sender, e);
		}

		public abstract bool DrawPushed { get; set; }
		public abstract bool DrawInvalid { get; set; }

		#endregion

		#region Operations Related

		public event ControlNotificationEvent OnDrawPushedChanged;
		protected void DrawPushedChanged(Control sender)
		{
			if (OnDrawPushedChanged != null)
				OnDrawPushedChanged(sender);
		}
		#endregion
	}
}
