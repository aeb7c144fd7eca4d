/*
 * Requires implementers to expose their MessageBoxParameters through one read-only property.
 */
namespace QUAVORIX.FrontEnd.UserInterface.Interfaces;

public interface IMessageBoxParameters
{
    MessageBoxParameters Parameters { get; }
}
