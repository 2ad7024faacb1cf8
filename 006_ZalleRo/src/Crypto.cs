/*
 * Encrypts and decrypts strings with Triple DES in ECB mode with PKCS7 padding, using one static
 * key string shared by both methods. Encrypt turns UTF-8 text into Base64 ciphertext, and Decrypt
 * reverses it. Both must be called with the same useHashing value, because that flag decides
 * whether the key bytes are the MD5 hash of the key string or its raw UTF-8 bytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ZalleRo
{
    public class Crypto
    {
        /// <summary>
        /// Without hashing, the UTF-8 length of this string must be a valid Triple DES key size (16
        /// or 24 bytes), or setting tdes.Key throws.
        /// </summary>
        private static string key = "YOUR_ENCRYPTION_KEY";
        public static String Encrypt(string secureUserData, bool useHashing)
        {
            byte[] keyArray;
            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(secureUserData);

            // MD5 yields 16 bytes, which Triple DES accepts as a two-part key.
            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));
                hashmd5.Clear();
            }
            else
                keyArray = UTF8Encoding.UTF8.GetBytes(key);

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateEncryptor();
            // PKCS7 pads to whole 8-byte blocks. Five bytes of text become 8 bytes of ciphertext
            // and 8 bytes become 16, which is 12 and 24 Base64 characters.
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();

            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        public static String Decrypt(string cipherString, bool useHashing)
        {
            byte[] keyArray;
            // Invalid Base64 throws FormatException here, outside the try below, so only
            // decryption failures are turned into the fixed message.
            byte[] toEncryptArray = Convert.FromBase64String(cipherString);
            byte[] resultArray;

            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));
                hashmd5.Clear();
            }
            else
                keyArray = UTF8Encoding.UTF8.GetBytes(key);

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;
            try
            {
                ICryptoTransform cTransform = tdes.CreateDecryptor();
                resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            }
            catch (Exception ex)
            {
                ZalleRoAPI.s_logger.Error(String.Format("Decrypt: failed to decrypt value. Exception thrown: {0}", 
                    ex));
                // Failure is signaled only by this fixed text and the log entry, not by an
                // exception.
                return "הפענוח נכשל";
            }
            
            tdes.Clear();

            return UTF8Encoding.UTF8.GetString(resultArray);
        }
    }
}
