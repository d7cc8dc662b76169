/*
 * Hashes a string with SHA-256 over its ASCII bytes and returns the 32-byte digest as 64 lowercase
 * hex characters, two per byte through the x2 format. Characters outside ASCII are encoded as '?'
 * before hashing.
 */
using System.Security.Cryptography;
using System.Text;

namespace WelveNo.Jwt
{
    public class Encrypt
    {

        public static   string GetSHA256(string str)
        {
            SHA256 sha256 = SHA256.Create();
            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] stream = null;
            StringBuilder sb = new StringBuilder();
            stream = sha256.ComputeHash(encoding.GetBytes(str));
            for (int i = 0; i < stream.Length; i++) sb.AppendFormat("{0:x2}", stream[i]);
            return sb.ToString();
        }
    }
}
