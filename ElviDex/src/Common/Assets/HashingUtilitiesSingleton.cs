using System.Security.Cryptography;
using System.Text;

namespace ElviDex.Common.Assets
{
    /// <inheritdoc/>
    public class HashingUtilitiesSingleton : IHashingUtilities
    {
        /// <inheritdoc/>
        public string CalculateMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                var sb = new StringBuilder(hash.Length * 2);
                foreach (var b in hash)
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
