using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Hashes for the request checksums ("ss" form fields and the packet hash).
/// </summary>
public class HashUtils {

	/// <summary>
	/// Lower-case hex MD5 of the text encoded in the named charset, e.g. "UTF-8".
	/// </summary>
	public static string toMd5(string text, string charset) {
		using (MD5 md5 = MD5.Create()) {
			byte[] hash = md5.ComputeHash(Encoding.GetEncoding(charset).GetBytes(text));
			StringBuilder sb = new StringBuilder();
			foreach (byte b in hash) {
				sb.Append(b.ToString("x2"));
			}
			return sb.ToString();
		}
	}
}
