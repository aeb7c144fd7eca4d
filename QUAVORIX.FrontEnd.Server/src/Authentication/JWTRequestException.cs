/*
 * Exception with a message and an optional PayloadError string set after construction.
 */
using System;

namespace QUAVORIX.FrontEnd.Server.Authentication
{
    public class JWTRequestException : Exception
    {
        public string PayloadError { get; set; }

        public JWTRequestException(string message) : base(message) { }
    }
}
