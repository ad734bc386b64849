using System.Configuration;
using Alrizo.Encryption;

namespace Alrizo.Configuration
{
    /// <summary>
    /// Reads the settings of the program's configuration, and protects and unprotects setting values
    /// that are kept encrypted (such as an endpoint address in appSettings).
    /// </summary>
    public static class ConfigProtect
    {
        /// <summary>
        /// The appSettings value of key, or null when it is not set.
        /// </summary>
        public static string GetAppSetting(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }

        /// <summary>
        /// The protected form of a setting value: AES under the library's key (Alrizo.Encryption.AesProtection),
        /// Base64. Null and empty values stay as they are.
        /// </summary>
        public static string Protect(string value)
        {
            if (string.IsNullOrEmpty(value)) return value;
            return AesProtection.Encrypt(value);
        }

        /// <summary>
        /// The inverse of <see cref="Protect"/>: the plain setting value of a protected one.
        /// A value that was not protected this way throws (FormatException or CryptographicException).
        /// </summary>
        public static string Unprotect(string value)
        {
            if (string.IsNullOrEmpty(value)) return value;
            return AesProtection.Decrypt(value);
        }
    }
}
