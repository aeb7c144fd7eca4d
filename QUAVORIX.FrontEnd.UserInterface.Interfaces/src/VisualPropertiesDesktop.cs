/*
 * Supplies fixed desktop values for IVisualProperties. They are set once in the constructor and
 * are read-only to callers afterwards.
 */
using System.Drawing;

namespace QUAVORIX.FrontEnd.UserInterface.Interfaces {
	/// <summary>
	/// All visual propepties for Desktop application
	/// </summary>
	public class VisualPropertiesDesktop : IVisualProperties{
		public VisualPropertiesDesktop() {
			// Larger than the portable value of 0.8.
			this.ScrollbarWidth = 1.2f;
			this.NumericPadSize = new SizeF(11f, 11.8f);
			this.ConfirmCustomerAgeSize = new SizeF(14.7f, 14f);
		}

		public float ScrollbarWidth{get; private set;}
		public SizeF NumericPadSize {get; private set;}
		public SizeF ConfirmCustomerAgeSize {get; private set;}
	}
}
