using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ClientConfig
{
    /// <summary>
    /// The protocol's password encoding: DES (CBC, PKCS7) of the UTF-8 text, as Base64.
    /// The server stores and compares the encoded text, so the same input always gives the same output.
    /// </summary>
    public static class ConvetSecurityCode
    {
        private static readonly byte[] _key = Encoding.ASCII.GetBytes("DsptchPw");
        private static readonly byte[] _iv = Encoding.ASCII.GetBytes("CnsleIV8");

        public static string EncryptDES(string text)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(_key, _iv), CryptoStreamMode.Write))
                {
                    byte[] data = Encoding.UTF8.GetBytes(text ?? string.Empty);
                    cs.Write(data, 0, data.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }
    }
}
