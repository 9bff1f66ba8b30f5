/*
 * Collects single bytes in an in-memory stream through a BinaryWriter, and copies them all out
 * into a new array on request.
 */
using System.IO;

public class ByteArrayTool
{
	private MemoryStream stream;
	private BinaryWriter writer;
	
	
	public ByteArrayTool()
	{
		stream = new MemoryStream();
		writer = new BinaryWriter(stream);
	}
	
	public void writeByte(byte value)
	{
		writer.Write(value);
	}
	
	public byte[] GetAllBytes()
	{
		byte[] data = new byte[stream.Length];
		// Rewinds before reading, because writing leaves the position at the end; reading moves it
		// back to the end.
		stream.Position = 0;
		stream.Read(data,0,data.Length);
		return data;
	}
}
