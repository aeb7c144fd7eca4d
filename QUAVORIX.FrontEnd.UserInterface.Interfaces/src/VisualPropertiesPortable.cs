/*
 * Supplies fixed portable values for IVisualProperties. Because the setters are private, these
 * values are assigned only in the constructor.
 */
using System.Drawing;

namespace QUAVORIX.FrontEnd.UserInterface.Interfaces {
	/// <summary>
	/// All visual propepties for Portable/mobile application
	/// </summary>
	public class VisualPropertiesPortable : IVisualProperties{
		public VisualPropertiesPortable() {
			this.ScrollbarWidth = 0.8f;
			// Smaller than the desktop pad, which is 11 by 11.8 against 5 by 5.35 here.
			this.NumericPadSize = new SizeF(5f, 5.35f);
			this.ConfirmCustomerAgeSize = new SizeF(6.65f, 6.31f);
		}
		public float ScrollbarWidth{get; private set;}
		public SizeF NumericPadSize {get; private set;}
		public SizeF ConfirmCustomerAgeSize {get; private set;}
	}
}
