using System;
using System.Security.Cryptography;

namespace Alrizo.Utility
{
    /// <summary>
    /// Turns a password into the form the deploy management service stores: a salted hash.
    /// </summary>
    public static class PasswordUtility
    {
        private const int SaltSize = 16;
        private const int HashSize = 32;
        private const int Iterations = 10000;

        /// <summary>
        /// A salted PBKDF2 (HMAC-SHA256) hash of the password, as Base64 of the random salt followed by the hash.
        /// </summary>
        public static string EncyptBase64(string password)
        {
            if (password == null) throw new ArgumentNullException(nameof(password));
            var salt = new byte[SaltSize];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(salt);
            byte[] hash;
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, salt, Iterations, HashAlgorithmName.SHA256))
                hash = pbkdf2.GetBytes(HashSize);
            var stored = new byte[SaltSize + HashSize];
            Buffer.BlockCopy(salt, 0, stored, 0, SaltSize);
            Buffer.BlockCopy(hash, 0, stored, SaltSize, HashSize);
            return Convert.ToBase64String(stored);
        }

        /// <summary>
        /// Whether the password gives the stored form (EncyptBase64) again with that form's salt.
        /// </summary>
        public static bool Verify(string password, string stored)
        {
            byte[] bytes;
            try { bytes = Convert.FromBase64String(stored ?? string.Empty); }
            catch (FormatException) { return false; }
            if (bytes.Length != SaltSize + HashSize) return false;
            var salt = new byte[SaltSize];
            Buffer.BlockCopy(bytes, 0, salt, 0, SaltSize);
            byte[] hash;
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, salt, Iterations, HashAlgorithmName.SHA256))
                hash = pbkdf2.GetBytes(HashSize);
            int diff = 0;
            for (int i = 0; i < HashSize; i++)
                diff |= hash[i] ^ bytes[SaltSize + i];
            return diff == 0;
        }
    }
}
