/*
 * Carries an Abort flag for an authorization event; it stays false until a handler sets it.
 */
using System;

namespace QUAVORIX.FrontEnd.DeviceManager.Events
{
    public class AbortAuthorizationEventArgs : EventArgs
    {
        public AbortAuthorizationEventArgs()
        {
            Abort = false;
        }

        public bool Abort { get; set; }
    }
}
