using UnityEngine;
using System.Text;

namespace WelroTro{
	/// <summary>
	/// Big-endian byte buffer. The copying constructor fills it for reading, with index as the read
	/// cursor; the sized constructor starts empty for writing, with totalLength as the write end.
	/// No read or write checks bounds beyond the array's own, so passing the end throws
	/// IndexOutOfRangeException. Strings are a 16-bit length followed by UTF-8 bytes.
	/// </summary>
	public class WelrotroByte{

		private byte[] byteData;
		private int index;
		private int totalLength;
		
		public WelrotroByte(byte[] byteData_)
	    {
	        // Copies the input so later changes to the caller's array do not affect reads.
	        byteData = new byte[byteData_.Length];
			totalLength = byteData_.Length;
	        for (int i = 0; i < byteData_.Length; ++i)
	            byteData[i] = byteData_[i];
	        index = 0;
	    }
		public WelrotroByte(int lenght){
			byteData = new byte[lenght];
			// Capacity is fixed at lenght; totalLength counts bytes written so far.
			totalLength = 0;
			index = 0;
		}
		public byte ReadByte(){
			byte returnData = byteData[index];
			index++;
			return returnData;
		}
		public char ReadChar(){
			char returnData = (char)byteData[index];
			index++;
			return returnData;
		}

		public short readShort(){
			int ch1 = ReadByte();
			int ch2 = ReadByte();
			if ((ch1 | ch2) < 0)
			{
				WelrotroLog.Debug("readShort has Error!");
			}
			// High byte first: bytes 0x01, 0x02 give 258.
			return (short)((ch1 << 8) + ch2);
		}
		public int ReadInt(){
			int ch1 = ReadByte();
			int ch2 = ReadByte();
			int ch3 = ReadByte();
			int ch4 = ReadByte();
			if ((ch1 | ch2 | ch3 | ch4) < 0)
			{
				WelrotroLog.Debug("SReadInt has Error!");
			}
			// A first byte of 0x80 or more makes the result negative through the shift.
			return ((ch1 << 24) + (ch2 << 16) + (ch3 << 8) + (ch4 << 0));
		}
		
		public long ReadLong(){
			byte[] b = new byte[8];
			for (int i = 0; i < 8; ++i)
			{
				b[i] = byteData[index];
				index++;
			}
			return (((long)b[0] << 56)
			        + ((long)(b[1] & 255) << 48)
			        + ((long)(b[2] & 255) << 40)
			        + ((long)(b[3] & 255) << 32)
			        + ((long)(b[4] & 255) << 24)
			        + ((b[5] & 255) << 16)
			        + ((b[6] & 255) << 8)
			        + ((b[7] & 255) << 0));
		}
		
		public string ReadString(){
			// The length prefix is a signed short, so strings over 32767 UTF-8 bytes do not
			// round-trip.
			short lanht = readShort ();
			byte[] returnData = new byte[lanht];
			for (int i = 0; i < lanht; ++i)
			{
				returnData[i] = byteData[index];
				index++;
			}
			
			return System.Text.Encoding.UTF8.GetString (returnData);
		}
		public byte[] GetNoReadBytes(){
			
			// Returns the unread tail from the cursor to totalLength.
			byte[] returnData = new byte[totalLength - index];
			for(int i = index; i < totalLength; i++){
				returnData[i - index] = byteData[i];
			}
			return returnData;
		}
		
		public void WriteByte(byte ch){
			byteData[totalLength] = ch;
			totalLength++;
		}
		
		public void WriteBytes(byte[] welrotroByte){
			for(int i = 0; i < welrotroByte.Length; i++){
				byteData[totalLength] = welrotroByte[i];
				totalLength++;
			}
		}
		
		public void WriteChar(char ch){
			byteData[totalLength] = (byte)ch;
			totalLength++;
		}

		public void WriteShort(short n)
		{
			for(int i = 2, j = 0; j < i; ++j)
			{
				// Writes the most significant byte first: WriteShort(258) writes 0x01 then 0x02,
				// as readShort expects.
				byte b = (byte)(n >> (i - 1 - j) * 8);
				WriteByte(b);
			}
		}
		public void WriteInt(int n)
		{
			for(int i = 4, j = 0; j < i; ++j)
			{
				byte b = (byte)(n >> (i - 1 - j) * 8);
				WriteByte(b);
			}
		}

		public void WriteLong(long n)
		{
			for(int i = 8, j = 0; j < i; ++j)
			{
				byte b = (byte)(n >> (i - 1 - j) * 8);
				WriteByte(b);
			}
		}
		public void WriteString(string str)
		{
			WelrotroLog.Debug (str);
			byte[] tempByte = System.Text.UTF8Encoding.UTF8.GetBytes (str);
			WriteShort((short)tempByte.Length);
			for(int i = 0; i < tempByte.Length; i++){
				WriteByte(tempByte[i]);
			}
		}
		
		public byte[] GetBytes(){
			// Copies only the written bytes, not the whole capacity.
			byte[] returnBytes = new byte[totalLength];
			for(int i = 0; i < totalLength; i++){
				returnBytes[i] = byteData[i];
			}
			return returnBytes;
		}
	}
}
