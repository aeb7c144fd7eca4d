namespace QUAVORIX.Utilities.Identity
{
    /// <summary>
    /// A client known to the identity service by its id, secret and public key.
    /// </summary>
    public interface IIdentity
    {
        string ClientId { get; }
        string ClientSecret { get; }
        string PublicKey { get; }
        void ResetIdentity();
    }
}
