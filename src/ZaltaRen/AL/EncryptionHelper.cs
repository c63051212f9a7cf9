/*
 * Encrypts and decrypts the secrets kept in the settings file (DROPBOX_AppSecret and
 * DROPBOX_TokenSecret) with AES. The key comes from the given text through PBKDF2 with a random
 * salt; the stored text is Base64 of salt, IV and cipher text. An empty text stays empty.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ZaltaRen.AL
{
    public static class EncryptionHelper
    {
        private const int LunghezzaSalt = 16;

        /// <summary>
        /// Cifra il testo con la chiave indicata
        /// </summary>
        public static string Encrypt(string testo, string chiave)
        {
            if (string.IsNullOrEmpty(testo)) return "";

            byte[] salt = new byte[LunghezzaSalt];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(salt);
            }

            using (Aes aes = CreaAes(chiave, salt))
            using (var ms = new MemoryStream())
            {
                aes.GenerateIV();
                ms.Write(salt, 0, salt.Length);
                ms.Write(aes.IV, 0, aes.IV.Length);
                using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] dati = Encoding.UTF8.GetBytes(testo);
                    cs.Write(dati, 0, dati.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// Decifra il testo prodotto da Encrypt con la stessa chiave
        /// </summary>
        public static string Decrypt(string testo, string chiave)
        {
            if (string.IsNullOrEmpty(testo)) return "";

            byte[] dati = Convert.FromBase64String(testo);
            byte[] salt = new byte[LunghezzaSalt];
            Array.Copy(dati, salt, LunghezzaSalt);

            using (Aes aes = CreaAes(chiave, salt))
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(dati, LunghezzaSalt, iv, 0, iv.Length);
                aes.IV = iv;
                int inizio = LunghezzaSalt + iv.Length;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(dati, inizio, dati.Length - inizio));
                }
            }
        }

        private static Aes CreaAes(string chiave, byte[] salt)
        {
            Aes aes = Aes.Create();
            using (var kdf = new Rfc2898DeriveBytes(chiave, salt, 10000))
            {
                aes.Key = kdf.GetBytes(32);
            }
            return aes;
        }
    }
}
