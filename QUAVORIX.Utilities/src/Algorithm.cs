namespace QUAVORIX.Utilities
{
    /// <summary>
    /// Hash algorithm of Encryption.ComputeHash. Default and CustomCryptAlgorithm hash with
    /// SHA512; Sha1 and Sha256 are other spellings of SHA1 and SHA256.
    /// </summary>
    public enum Algorithm
    {
        Default = 0,
        SHA1 = 1,
        SHA256 = 2,
        SHA512 = 3,
        PBKDF2WithHmacSHA256_610000 = 4,
        CustomCryptAlgorithm = 5,
        Sha1 = SHA1,
        Sha256 = SHA256,
    }
}
