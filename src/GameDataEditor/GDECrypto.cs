/*
 * Turns an encrypted byte array back into a UTF-8 string with Rijndael in CBC mode. The key is 32
 * bytes derived by Rfc2898DeriveBytes from Pass and Salt, and IV is also used, so all three fields
 * must be set before Decrypt is called. Any failure is logged and gives an empty string.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

namespace GameDataEditor
{
    [Serializable]
    public class GDECrypto
    {
        public const int KEY_LENGTH = 256;

        public byte[] Salt;
        public byte[] IV;
        public string Pass;

        public GDECrypto()
        { }

        public string Decrypt(byte[] cipherTextBytes) {
            string plainText = string.Empty;
            try {
                Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(Pass, Salt);
                // KEY_LENGTH is counted in bits, so 256 / 8 gives a 32-byte derived key.
                byte[] keyBytes = key.GetBytes(KEY_LENGTH / 8);
                byte[] plainTextBytes = new byte[cipherTextBytes.Length];

                using (RijndaelManaged rijndaelManaged = new RijndaelManaged()) {
                    rijndaelManaged.Mode = CipherMode.CBC;
                    using (ICryptoTransform decryptor = rijndaelManaged.CreateDecryptor(keyBytes, IV)) {
                        using (MemoryStream memoryStream = new MemoryStream(cipherTextBytes)) {
                            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read)) {
                                // Padding is removed while reading, so the plaintext cannot be
                                // longer than the ciphertext-sized buffer, and byteCount gives its
                                // real length.
                                int byteCount = cryptoStream.ReadAtLeast(plainTextBytes, plainTextBytes.Length, false);
                                plainText = Encoding.UTF8.GetString(plainTextBytes, 0, byteCount);
                            }
                        }
                    }
                }
            }
            catch (Exception error) {
                Debug.LogException(error);
            }
            return plainText;
        }
    }
}
