/*
 * Exposes a Click event so that button controls can be used through this interface.
 */
using System;

namespace QUAVORIX.FrontEnd.UserInterface.Interfaces {
	public interface IPosButton {
		event System.EventHandler Click;
	}
}
