namespace WelroTro
{
	/// <summary>
	/// Answer of an http request as text: success, the text (null on failure), the error (null on success).
	/// </summary>
	public delegate void WelrotroHttpTextDelegate(bool success, string text, string error);

	/// <summary>
	/// Answer of an http request as bytes: success, the bytes (null on failure), the error (null on success).
	/// </summary>
	public delegate void WelrotroHttpBytesDelegate(bool success, byte[] bytes, string error);
}
