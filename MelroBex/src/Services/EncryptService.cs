/*
 * Encrypts and decrypts strings with RijndaelManaged, deriving the key from a shared secret and a
 * fixed salt through Rfc2898DeriveBytes (PBKDF2). The output is Base64 of a 4-byte IV length, the
 * IV, then the ciphertext. DecryptStringAES reads back exactly that layout through ReadByteArray,
 * so both sides must use the same secret and salt.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows;

namespace MelroBex.Services
{
    public class EncryptService
    {
        /// <summary>
        /// Because the salt is fixed, a given secret always derives the same key, which lets
        /// DecryptStringAES reproduce the key used for encryption.
        /// </summary>
        private static byte[] _salt = Encoding.UTF8.GetBytes("SALT_PLACEHOLDER");
        public static string PassEncrypt = "ENCRYPTION_PASSPHRASE_PLACEHOLDER";
        /// <summary>
        /// A null or empty plaintext returns null rather than ciphertext, and an empty secret
        /// throws ArgumentNullException.
        /// </summary>
        public static string EncryptStringAES(string plainText, string sharedSecret)
        {
            if (string.IsNullOrEmpty(plainText))
                return null;
            if (string.IsNullOrEmpty(sharedSecret))
                throw new ArgumentNullException("sharedSecret");
            string outStr = null;
            RijndaelManaged aesAlg = null;
            try
            {
                var key = new Rfc2898DeriveBytes(sharedSecret, _salt);
                aesAlg = new RijndaelManaged();
                // RijndaelManaged defaults to a 256-bit key, so 32 bytes are derived. The IV is
                // generated at random, so encrypting the same text twice gives different output.
                aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);
                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);
                using (var msEncrypt = new MemoryStream())
                {
                    // The length prefix uses BitConverter's machine byte order, and ReadByteArray
                    // reads it back the same way.
                    msEncrypt.Write(BitConverter.GetBytes(aesAlg.IV.Length), 0, 4);
                    msEncrypt.Write(aesAlg.IV, 0, aesAlg.IV.Length);
                    using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        using (var swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(plainText);

                        }
                    }
                    // Runs after the CryptoStream is disposed, so the final padded block is
                    // already written; ToArray still works on the closed MemoryStream.
                    outStr = Convert.ToBase64String(msEncrypt.ToArray());
                }
            }
            finally
            {
                // Clear the RijndaelManaged object.
                if (aesAlg != null)
                    aesAlg.Clear();
            }
            // Return the encrypted bytes from the memory stream.
            return outStr;
        }

        /// <summary>
        /// An empty cipherText or secret throws. Any failure while decrypting, such as bad Base64,
        /// a wrong secret or bad padding, shows a message box and returns null.
        /// </summary>
        public static string DecryptStringAES(string cipherText, string sharedSecret)
        {
            if (string.IsNullOrEmpty(cipherText))
                throw new ArgumentNullException("cipherText");
            if (string.IsNullOrEmpty(sharedSecret))
                throw new ArgumentNullException("sharedSecret");
            RijndaelManaged aesAlg = null;
            string plaintext = null;
            try
            {
                var key = new Rfc2898DeriveBytes(sharedSecret, _salt);
                using (var msDecrypt = new MemoryStream(Convert.FromBase64String(cipherText)))
                {
                    aesAlg = new RijndaelManaged();
                    aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);
                    // Reading the IV leaves the stream positioned at the first ciphertext byte,
                    // where the CryptoStream starts reading.
                    aesAlg.IV = ReadByteArray(msDecrypt);
                    ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);
                    using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (var srDecrypt = new StreamReader(csDecrypt))
                        {
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                if (aesAlg != null)
                    aesAlg.Clear();
            }
            return plaintext;
        }

        /// <summary>
        /// Reads a 4-byte length and then that many bytes. A short read throws SystemException, and
        /// a negative length fails when the array is created; DecryptStringAES catches both.
        /// </summary>
        private static byte[] ReadByteArray(Stream s)
        {
            var rawLength = new byte[sizeof(int)];
            if (s.Read(rawLength, 0, rawLength.Length) != rawLength.Length)
            {
                throw new SystemException("Stream did not contain properly formatted byte array");
            }

            var buffer = new byte[BitConverter.ToInt32(rawLength, 0)];
            if (s.Read(buffer, 0, buffer.Length) != buffer.Length)
            {
                throw new SystemException("Did not read byte array properly");
            }

            return buffer;
        }
    }
}
