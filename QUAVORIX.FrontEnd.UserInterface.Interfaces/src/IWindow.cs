using System;
using System.Windows.Forms;

namespace QUAVORIX.FrontEnd.UserInterface.Interfaces {
	/// <summary>
	/// This is a window abstraction. A window is any kind of graphic element on the screen,
	/// may it be a window form, a user control, a panel, etc.
	/// </summary>
	public interface IWindow : IDisposable {
		/// <summary>
		/// True when shown through ShowDialog.
		/// </summary>
		bool IsModal { get; }
		string Name { get; }

		void Close();
		void Invalidate();
		void Show();
		DialogResult ShowDialog();
	}
}
