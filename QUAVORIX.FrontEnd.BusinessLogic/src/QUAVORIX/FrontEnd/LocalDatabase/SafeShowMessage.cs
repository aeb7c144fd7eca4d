/*
 * Wraps a business-logic object so that a warning can be shown through it and closed when the
 * wrapper is disposed. A null business object turns every call into a no-op.
 */
using System;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.SharedLogic;
using QUAVORIX.FrontEnd.BusinessLogic;
using System.Windows.Forms;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    /// <inheritdoc />
    internal class SafeShowMessage : IDisposable
    {

        private BLogic _bl;
        internal SafeShowMessage(BLogic bl)
        {
            _bl = bl;
        }

        public void WarningInformation(string msg)
        {
            _bl?.WarningInformation(msg);
        }
        private bool disposedValue;

        /// <summary>
        /// The warning is closed only on the first dispose, and only when disposing is true. After
        /// that the reference is dropped, so later WarningInformation calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    _bl?.WarningClose(false);
                }
                _bl = null;
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // 请勿更改此代码。将清理代码放入“Dispose(bool disposing)”方法中
            Dispose(disposing: true);
        }
    }
}
