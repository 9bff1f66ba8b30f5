using System;
using System.Text;

/// <summary>
/// Turns saved strings into Base64 of their UTF-8 bytes and back.
/// </summary>
public class DataCrypto
{
	public static string StringToUTF8ByteAndToBase64(string value)
	{
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
	}

	public static byte[] Base64ToUTF8Byte(string value)
	{
		return Convert.FromBase64String(value);
	}

	public static string UTF8ByteToString(byte[] bytes)
	{
		return Encoding.UTF8.GetString(bytes);
	}
}
