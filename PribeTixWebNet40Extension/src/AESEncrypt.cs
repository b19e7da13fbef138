using System;
using System.Security.Cryptography;
using System.Text;

namespace PribeTix.Helper.Net40
{
    /// <summary>
    /// AES, CBC with PKCS7 padding as Aes defaults to; key and IV are the UTF-8 bytes of the password and the iv.
    /// </summary>
    public static class AESEncrypt
    {
        private const string IvChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        /// <summary>
        /// A random string of letters and digits.
        /// </summary>
        public static string GetIv(int length)
        {
            var bytes = new byte[length];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }
            var chars = new char[length];
            for (var i = 0; i < length; i++)
            {
                chars[i] = IvChars[bytes[i] % IvChars.Length];
            }
            return new string(chars);
        }

        /// <summary>
        /// Base64 of the encrypted UTF-8 text.
        /// </summary>
        public static string Encrypt(string plain, string password, string iv)
        {
            var bytes = Encoding.UTF8.GetBytes(plain);
            using (var aes = Create(password, iv))
            using (var encryptor = aes.CreateEncryptor())
            {
                return Convert.ToBase64String(encryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        public static string Decrypt(string cypher, string password, string iv)
        {
            var bytes = Convert.FromBase64String(cypher);
            using (var aes = Create(password, iv))
            using (var decryptor = aes.CreateDecryptor())
            {
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        private static Aes Create(string password, string iv)
        {
            var aes = Aes.Create();
            aes.Key = Encoding.UTF8.GetBytes(password);
            aes.IV = Encoding.UTF8.GetBytes(iv);
            return aes;
        }
    }
}
