/*
 * States of a background authorization: suspended, in progress or enqueued.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic
{
    internal enum BackgroundAuthorizationStatus
    {
        Suspended,
        InProgress,
        Enqueued
    }
}
