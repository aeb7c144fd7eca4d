/*
 * Exception that carries one flag, ExcludeMePermanently, which stays false unless the bool
 * constructor sets it to true.
 */
using System;

namespace QUAVORIX.RemotingHelper
{
    public class ExcludeMeException : Exception
    {
        private readonly bool excludeMePermanently;

        public ExcludeMeException()
        {
        }

        public ExcludeMeException(bool excludeMePermanently)
        {
            this.excludeMePermanently = excludeMePermanently;
        }

        public bool ExcludeMePermanently => excludeMePermanently;

    }
}
