/*
 * Adds cancellation to WebRequest.GetResponseAsync. When the token fires, the request is aborted,
 * and the resulting WebException is rethrown as OperationCanceledException.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace QUAVORIX.Admin.StandardForms.Extensions;

internal static class WebResponseExtensions
{
    public static async Task<WebResponse> GetResponseAsync(this WebRequest request, CancellationToken cancellationToken)
    {
        // Disposing the registration after the await keeps a later cancellation from aborting a
        // request that has already finished.
        using (cancellationToken.Register(request.Abort, false))
        {
            try
            {
                return await request.GetResponseAsync();
            }
            catch (WebException ex)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    throw new OperationCanceledException(ex.Message, ex, cancellationToken);
                }

                throw;
            }
        }
    }
}
