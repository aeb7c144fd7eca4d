/*
 * Declares a banknote acceptor that reports notes through NoteEvent, has an integer Index, and can
 * be enabled with a timeout in seconds and a maximum amount.
 */
using System;

namespace QUAVORIX.FrontEnd.Devices.Interfaces
{
    using SharedInterfaces;

    /// <summary>
    /// Possible outcomes returned by Stack: stacked, returned, jammed, stacker full or failed.
    /// </summary>
    public enum NoteAcceptorStackResult
    {
        Stacked,
        Returned,
        Jammed,
        StackerFull,
        Failed
    }

    public delegate void NoteAcceptorEvent(NoteInfo noteInfo);

    public interface INoteAcceptor
    {
        event NoteAcceptorEvent NoteEvent;

        void Enable(int secondsTimeout, decimal maximumAmount);

        void Disable();

        void Close();

        /// <summary>
        /// Eject and Stack are the two ways a held note leaves the acceptor, and only Stack returns
        /// a detailed result.
        /// </summary>
        bool Eject();

        int Index
        { get; set; }

        NoteAcceptorStackResult Stack();
    }
}
