/*
 * A top-level control that registers with TerminalManager when constructed, starts hidden, and
 * unregisters on Close, which Dispose and the finalizer both call. Show and ShowDialog make it
 * visible, bring it to the top and push a refresh. Paint adds a heavy bar along the top for thick
 * borders.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.Terminal
{
	public class RemoteForm : RemoteControl, IWindow, IDisposable
	{
		private bool isModal;
		public RemoteForm() : base()
		{
			Visible = false;
			TerminalManager.AddForm(this);
		}
		~RemoteForm()
		{
			Close();
		}
		public void Dispose()
		{
			Close();
		}

		public virtual void Show()
		{
			// Calling Show on a form that is already visible does nothing.
			if (!Visible)
			{
				isModal = false;
				Visible = true;
				TerminalManager.MakeTopmostForm(this);
				Refresh();
			}
		}
		/// <summary>
		/// Blocks, pumping Windows messages every 10 ms, until something sets DialogResult to a
		/// value other than None, then hides the form and returns that value.
		/// </summary>
		public DialogResult ShowDialog()
		{
			DialogResult = DialogResult.None;
			isModal = true;
			Visible = true;
			TerminalManager.MakeTopmostForm(this);
			Refresh();
			while (DialogResult == DialogResult.None)
			{
				Application.DoEvents();
				Thread.Sleep(10);//do not overstress cpu...
			}
			Hide();
			return DialogResult;
		}

		public override bool Visible
		{
			get
			{
				if (!base.Visible)
				{
					return false;
				}
				return true;
			}
			set
			{
				base.Visible = value;
			}
		}
		public virtual void Hide()
		{
			Visible = false;
			isModal = false;
		}

		public virtual void Close()
		{
			TerminalManager.RemoveForm(this);
		}
		public override void Paint()
		{
			base.Paint();
			if (BorderStyle == BorderStyles.BorderThick)
			{
				// At a terminal height of 640 the pen is 12 pixels wide, centred on y = 4.
				float factorY = TerminalManager.Height / 320f;
				using (SolidBrush brush = new SolidBrush(ForeColor))
				using (Pen pen = new Pen(brush, 6 * factorY))
				using (Graphics g = G)
				{
					g.DrawLine(pen, 0, 4, Bounds.Width, 4);
				}
			}
		}

		public DialogResult DialogResult { get; set; }

		public bool IsModal
		{
			get
			{
				return isModal;
			}
		}

		public void Invalidate()
		{
			Refresh();
		}
	}
}
