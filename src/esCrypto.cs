/*
 * Encrypts a UTF-8 string to bytes, and decrypts such bytes back, with Rijndael in ECB mode and
 * ISO 10126 padding. The key is the UTF-8 bytes of a string. Any exception is swallowed and null
 * is returned instead.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;

namespace dorneRen
{
    public class esCrypto
    {
        public static byte[] encrypt(string toEncrypt, string key)
        {
            try
            {
                byte[] keyArray = UTF8Encoding.UTF8.GetBytes(key);
                byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);
                
                RijndaelManaged rDel = new RijndaelManaged();
                // The key string must encode to 16, 24 or 32 bytes. Any other length throws, and
                // the method returns null.
                rDel.Key = keyArray;
                rDel.Mode = CipherMode.ECB;
                // ISO 10126 fills the padding with random bytes, so encrypting the same text twice
                // can give different final blocks. decrypt must use the same padding mode to strip
                // it.
                rDel.Padding = PaddingMode.ISO10126;

                ICryptoTransform cTransform = rDel.CreateEncryptor();

                return cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

            }
            catch { }

            return null;
        }

        public static string decrypt(byte[] toEncryptArray, string key)
        {
            try
            {
                byte[] keyArray = UTF8Encoding.UTF8.GetBytes(key);

                RijndaelManaged rDel = new RijndaelManaged();
                rDel.Key = keyArray;
                rDel.Mode = CipherMode.ECB;
                rDel.Padding = PaddingMode.ISO10126;

                ICryptoTransform cTransform = rDel.CreateDecryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

                return UTF8Encoding.UTF8.GetString(resultArray);
            }
            catch { }

            // Also reached when the key length is invalid, or when the input is null or not a
            // whole number of blocks.
            return null;
        }
    }
}
