using System.Security.Cryptography;
using System.Text;

/// <summary>
/// MD5 of a string (its UTF-8 bytes), as upper-case hex.
/// </summary>
public class MD5_Encoding
{
	public string getMD5ofStr(string input)
	{
		using (MD5 md5 = MD5.Create())
		{
			byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
			StringBuilder hex = new StringBuilder(hash.Length * 2);
			for (int i = 0; i < hash.Length; i++)
			{
				hex.Append(hash[i].ToString("X2"));
			}
			return hex.ToString();
		}
	}
}
