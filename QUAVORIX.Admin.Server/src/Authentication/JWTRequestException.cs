/*
 * Exception with a message and a settable PayloadError string alongside it.
 */
using System;

namespace QUAVORIX.Admin.Server.Authentication
{
    public class JWTRequestException : Exception
    {
        public string PayloadError { get; set; }

        public JWTRequestException(string message):base(message){}

    }
}
