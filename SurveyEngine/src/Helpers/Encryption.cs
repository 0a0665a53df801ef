/*
 * Encrypts and decrypts answer strings with AES-CBC and PKCS7 padding, rebuilding the key on every
 * call from a password and a salt held in app settings. CreateSalt must run before either cipher
 * method, and decryption needs the same password and stored salt that encryption used. Text
 * becomes UTF-16 bytes, and ciphertext travels as Base64.
 */
using System;
using System.IO;

using PCLCrypto;

using Plugin.Settings;

namespace SurveyEngine.Helpers
{
    public class Encryption
    {
        /// <summary>
        /// Any failure yields an empty string. Even an empty answer encrypts to one 16-byte padding
        /// block, which is 24 Base64 characters, so an empty result means failure.
        /// </summary>
        public static string EncryptAnswer(string answer, string passWord)
        {
            try
            {
                var key = CreateKey(passWord);
                var plainBytes = GetBytes(answer);
                ICryptographicKey symmetricKeyObject = WinRTCrypto.SymmetricKeyAlgorithmProvider.OpenAlgorithm(SymmetricAlgorithm.AesCbcPkcs7).CreateSymmetricKey(key);
                // The IV is the UTF-16 bytes of an 8-character string, 16 bytes, which matches the
                // AES block size; DecryptAnswer uses the same value.
                using (var crypto = WinRTCrypto.CryptographicEngine.CreateEncryptor(symmetricKeyObject, GetBytes("vivivivi")))
                using (var ms = new MemoryStream())
                {
                    using (var cs = new CryptoStream(ms, crypto, CryptoStreamMode.Write))
                    using (var bw = new BinaryWriter(cs))
                    {
                        bw.Write(plainBytes, 0, plainBytes.Length);
                        cs.FlushFinalBlock();
                    }
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public static string DecryptAnswer(string encryptedAnswer, string passWord)
        {
            try
            {
                var bytes = Convert.FromBase64String(encryptedAnswer);
                var key = CreateKey(passWord);
                ICryptographicKey symmetricKeyObject = WinRTCrypto.SymmetricKeyAlgorithmProvider.OpenAlgorithm(SymmetricAlgorithm.AesCbcPkcs7).CreateSymmetricKey(key);
                using (var crypto = WinRTCrypto.CryptographicEngine.CreateDecryptor(symmetricKeyObject, GetBytes("vivivivi")))
                using (var ms = new MemoryStream())
                {
                    using (var cs = new CryptoStream(ms, crypto, CryptoStreamMode.Write))
                    using (var bw = new BinaryWriter(cs))
                    {
                        bw.Write(bytes, 0, bytes.Length);
                    }
                    // ms is read only after the inner using has disposed the writer and the crypto
                    // stream, which finishes the last block and removes its padding.
                    return GetString(ms.ToArray());
                }
            }
            catch (Exception)
            {
            }

            return string.Empty;
        }

        public static byte[] CreateSalt()
        {
            var bytes = WinRTCrypto.CryptographicBuffer.GenerateRandom(16);
            CrossSettings.Current.AddOrUpdateValue("Salt", GetString(bytes));
            return GetSalt();
        }

        private static byte[] GetSalt()
        {
            // With no salt stored, null reaches GetBytes, which throws, so both cipher methods
            // return an empty string.
            return GetBytes(CrossSettings.Current.GetValueOrDefault<string>("Salt", null));
        }

        private static byte[] CreateKey(string passWord)
        {
            // The 32 derived bytes give an AES-256 key, computed over 1000 iterations.
            return NetFxCrypto.DeriveBytes.GetBytes(passWord, GetSalt(), 1000, 32);
        }

        private static byte[] GetBytes(string str)
        {
            return System.Text.Encoding.Unicode.GetBytes(str);
        }

        private static string GetString(byte[] bytes)
        {
            return System.Text.Encoding.Unicode.GetString(bytes, 0, bytes.Length);
        }
    }
}
