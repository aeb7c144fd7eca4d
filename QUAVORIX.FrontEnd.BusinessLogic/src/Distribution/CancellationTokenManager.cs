/*
 * Wraps an optional CancellationTokenSource so distribution tasks can read a token, test for
 * cancellation and request it. A null source acts as never cancelled: the token is
 * CancellationToken.None and CancellationRequested is false.
 */
using System.Diagnostics.Eventing.Reader;
using System.Threading;


namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution {
    public class CancellationTokenManager : ICancellationTokenManager {
        private CancellationTokenSource _cts;

        public CancellationTokenManager(CancellationTokenSource cts) {
            _cts = cts;
        }
        public CancellationToken Token { get { return _cts != null ? _cts.Token : CancellationToken.None; } }
        public bool CancellationRequested { get { return _cts != null && _cts.IsCancellationRequested; } }
        public void Cancel() {
            if (_cts != null) {
                _cts.Cancel();
            }
        }
    }
}
