namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Results;

using QUAVORIX.FrontEnd.BusinessLogic.Result;

/// <summary>
/// The result of the input manager.
/// </summary>
/// <typeparam name="T">The type of the value that was input.</typeparam>
public class InputResult<T> : ResultBase<object>
{
    /// <summary>
    /// Constructor of the <see cref="InputResult{T}"/> class.
    /// </summary>
    /// <param name="type">The type of message. <see cref="MessageTypes"/></param>
    public InputResult(MessageTypes type = MessageTypes.Info) :
        this(type, null)
    {
        //Nothing to do
    }

    /// <summary>
    /// Constructor of the <see cref="InputResult{T}"/> class.
    /// </summary>
    /// <param name="type">The type of message. <see cref="MessageTypes"/></param>
    /// <param name="message">The message string that can be displayed if no input was given.</param>
    public InputResult(MessageTypes type, string message) :
        this(true, type, message)
    {
        //Nothing to do
    }

    /// <summary>
    /// Constructor of the <see cref="InputResult{T}"/> class.
    /// </summary>
    /// <param name="successfully">Whether the result was obtained successfully.</param>
    /// <param name="type">The type of message. <see cref="MessageTypes"/></param>
    /// <param name="message">The message string that can be displayed if no input was given.</param>

    public InputResult(bool successfully, MessageTypes type, string message) :
        base(successfully, type, message)
    {
        //Nothing to do
    }

    /// <summary>
    /// The value of the input result.
    /// </summary>
    public T ResultValue { get; set; }

    /// <summary>
    /// Whether the input methods were aborted.
    /// </summary>
    public bool Aborted { get; set; }
}
