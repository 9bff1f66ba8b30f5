// Helper of the Texture2D stand-in: reads the size of PNG and JPEG files and writes RGBA pixels as PNG or baseline JPEG files.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    internal static class ImageFiles
    {
        // ---- reading the size ----

        public static bool ReadSize(byte[] data, out int width, out int height)
        {
            width = height = 0;
            if (data == null || data.Length < 24)
            {
                return false;
            }
            if (data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
            {
                width = BigEndian(data, 16, 4);
                height = BigEndian(data, 20, 4);
                return width > 0 && height > 0;
            }
            if (data[0] != 0xFF || data[1] != 0xD8)
            {
                return false;
            }
            // JPEG: walk the markers to the frame header (SOF0..SOF15, but not DHT, JPG or DAC).
            int at = 2;
            while (at + 9 < data.Length && data[at] == 0xFF)
            {
                int marker = data[at + 1];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    height = BigEndian(data, at + 5, 2);
                    width = BigEndian(data, at + 7, 2);
                    return width > 0 && height > 0;
                }
                at += 2 + BigEndian(data, at + 2, 2);
            }
            return false;
        }

        static int BigEndian(byte[] data, int at, int count)
        {
            int value = 0;
            for (int i = 0; i < count; i++)
            {
                value = (value << 8) | data[at + i];
            }
            return value;
        }

        // ---- PNG ----

        public static byte[] EncodePng(byte[] rgba, int width, int height)
        {
            var file = new MemoryStream();
            file.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            var header = new byte[13];
            PutBigEndian(header, 0, width);
            PutBigEndian(header, 4, height);
            header[8] = 8;
            header[9] = 6;
            WriteChunk(file, "IHDR", header);
            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true))
            {
                // Each row with filter 0, the top row first.
                for (int row = height - 1; row >= 0; row--)
                {
                    z.WriteByte(0);
                    z.Write(rgba, row * width * 4, width * 4);
                }
            }
            WriteChunk(file, "IDAT", packed.ToArray());
            WriteChunk(file, "IEND", new byte[0]);
            return file.ToArray();
        }

        static void PutBigEndian(byte[] data, int at, int value)
        {
            data[at] = (byte)(value >> 24);
            data[at + 1] = (byte)(value >> 16);
            data[at + 2] = (byte)(value >> 8);
            data[at + 3] = (byte)value;
        }

        static void WriteChunk(Stream file, string type, byte[] data)
        {
            var chunk = new byte[8 + data.Length];
            PutBigEndian(chunk, 0, data.Length);
            for (int i = 0; i < 4; i++)
            {
                chunk[4 + i] = (byte)type[i];
            }
            Array.Copy(data, 0, chunk, 8, data.Length);
            file.Write(chunk, 0, chunk.Length);
            var crc = new byte[4];
            PutBigEndian(crc, 0, (int)Crc32(chunk, 4, chunk.Length - 4));
            file.Write(crc, 0, 4);
        }

        static uint Crc32(byte[] data, int at, int count)
        {
            uint crc = 0xFFFFFFFF;
            for (int i = at; i < at + count; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            return ~crc;
        }

        // ---- baseline JPEG ----
        // Three components (Y, Cb, Cr) without subsampling, one quantization table, and
        // Huffman tables of fixed code lengths (4 bits for DC sizes, 8 bits for AC symbols),
        // which JPEG allows as any table is declared in the file.

        static readonly int[] zigzag = MakeZigzag();
        static readonly int[] quant = MakeQuant();
        static readonly double[,] cosines = MakeCosines();
        static readonly byte[] acSymbols = MakeAcSymbols();

        static int[] MakeZigzag()
        {
            var order = new List<int>();
            for (int s = 0; s < 15; s++)
            {
                int low = Math.Max(0, s - 7), high = Math.Min(s, 7);
                for (int k = 0; k <= high - low; k++)
                {
                    int row = s % 2 == 1 ? low + k : high - k;
                    order.Add(row * 8 + (s - row));
                }
            }
            return order.ToArray();
        }

        static int[] MakeQuant()
        {
            var q = new int[64];
            for (int i = 0; i < 64; i++)
            {
                q[i] = 4 + 2 * (i / 8 + i % 8);
            }
            return q;
        }

        static double[,] MakeCosines()
        {
            var c = new double[8, 8];
            for (int u = 0; u < 8; u++)
            {
                for (int x = 0; x < 8; x++)
                {
                    c[u, x] = (u == 0 ? Math.Sqrt(0.5) : 1.0) * Math.Cos((2 * x + 1) * u * Math.PI / 16) / 2;
                }
            }
            return c;
        }

        static byte[] MakeAcSymbols()
        {
            var symbols = new List<byte> { 0x00, 0xF0 };
            for (int run = 0; run < 16; run++)
            {
                for (int size = 1; size <= 10; size++)
                {
                    symbols.Add((byte)((run << 4) | size));
                }
            }
            return symbols.ToArray();
        }

        public static byte[] EncodeJpeg(byte[] rgba, int width, int height)
        {
            var file = new MemoryStream();
            file.Write(new byte[] { 0xFF, 0xD8 }, 0, 2);
            var table = new byte[65];
            for (int k = 0; k < 64; k++)
            {
                table[1 + k] = (byte)quant[zigzag[k]];
            }
            WriteSegment(file, 0xDB, table);
            WriteSegment(file, 0xC0, new byte[]
            {
                8, (byte)(height >> 8), (byte)height, (byte)(width >> 8), (byte)width, 3,
                1, 0x11, 0, 2, 0x11, 0, 3, 0x11, 0
            });
            var huffman = new List<byte> { 0x00 };
            var counts = new byte[16];
            counts[3] = 12;
            huffman.AddRange(counts);
            for (int s = 0; s < 12; s++)
            {
                huffman.Add((byte)s);
            }
            huffman.Add(0x10);
            counts = new byte[16];
            counts[7] = (byte)acSymbols.Length;
            huffman.AddRange(counts);
            huffman.AddRange(acSymbols);
            WriteSegment(file, 0xC4, huffman.ToArray());
            WriteSegment(file, 0xDA, new byte[] { 3, 1, 0x00, 2, 0x00, 3, 0x00, 0, 63, 0 });

            var acCode = new int[256];
            for (int i = 0; i < acSymbols.Length; i++)
            {
                acCode[acSymbols[i]] = i;
            }
            var bits = new BitWriter(file);
            var previousDc = new int[3];
            var block = new double[3][];
            for (int by = 0; by < height; by += 8)
            {
                for (int bx = 0; bx < width; bx += 8)
                {
                    ReadBlock(rgba, width, height, bx, by, block);
                    for (int c = 0; c < 3; c++)
                    {
                        int[] coefficients = Transform(block[c]);
                        int diff = coefficients[0] - previousDc[c];
                        previousDc[c] = coefficients[0];
                        int size = SizeOf(diff);
                        bits.Write(size, 4);
                        bits.Write(Amplitude(diff, size), size);
                        int run = 0;
                        for (int k = 1; k < 64; k++)
                        {
                            int v = coefficients[zigzag[k]];
                            if (v == 0)
                            {
                                run++;
                                continue;
                            }
                            for (; run > 15; run -= 16)
                            {
                                bits.Write(acCode[0xF0], 8);
                            }
                            size = SizeOf(v);
                            bits.Write(acCode[(run << 4) | size], 8);
                            bits.Write(Amplitude(v, size), size);
                            run = 0;
                        }
                        if (run > 0)
                        {
                            bits.Write(acCode[0x00], 8);
                        }
                    }
                }
            }
            bits.Flush();
            file.Write(new byte[] { 0xFF, 0xD9 }, 0, 2);
            return file.ToArray();
        }

        static void WriteSegment(Stream file, int marker, byte[] data)
        {
            int length = data.Length + 2;
            file.Write(new byte[] { 0xFF, (byte)marker, (byte)(length >> 8), (byte)length }, 0, 4);
            file.Write(data, 0, data.Length);
        }

        // One 8x8 block of Y, Cb and Cr, shifted to be centred on 0; the image's top row first, edges repeated.
        static void ReadBlock(byte[] rgba, int width, int height, int bx, int by, double[][] block)
        {
            for (int c = 0; c < 3; c++)
            {
                block[c] = new double[64];
            }
            for (int i = 0; i < 64; i++)
            {
                int x = Math.Min(bx + i % 8, width - 1);
                int y = height - 1 - Math.Min(by + i / 8, height - 1);
                int at = (y * width + x) * 4;
                double r = rgba[at], g = rgba[at + 1], b = rgba[at + 2];
                block[0][i] = 0.299 * r + 0.587 * g + 0.114 * b - 128;
                block[1][i] = -0.168736 * r - 0.331264 * g + 0.5 * b;
                block[2][i] = 0.5 * r - 0.418688 * g - 0.081312 * b;
            }
        }

        // Forward DCT (rows, then columns) and quantization.
        static int[] Transform(double[] samples)
        {
            var rows = new double[64];
            for (int y = 0; y < 8; y++)
            {
                for (int u = 0; u < 8; u++)
                {
                    double sum = 0;
                    for (int x = 0; x < 8; x++)
                    {
                        sum += cosines[u, x] * samples[y * 8 + x];
                    }
                    rows[y * 8 + u] = sum;
                }
            }
            var result = new int[64];
            for (int u = 0; u < 8; u++)
            {
                for (int v = 0; v < 8; v++)
                {
                    double sum = 0;
                    for (int y = 0; y < 8; y++)
                    {
                        sum += cosines[v, y] * rows[y * 8 + u];
                    }
                    int q = (int)Math.Round(sum / quant[v * 8 + u]);
                    result[v * 8 + u] = Math.Max(-1023, Math.Min(1023, q));
                }
            }
            return result;
        }

        static int SizeOf(int value)
        {
            int size = 0;
            for (int a = Math.Abs(value); a > 0; a >>= 1)
            {
                size++;
            }
            return size;
        }

        static int Amplitude(int value, int size)
        {
            return value >= 0 ? value : value + (1 << size) - 1;
        }

        // Writes bits high first, with a 0 byte after each 0xFF and 1 bits to end the last byte.
        sealed class BitWriter
        {
            readonly Stream output;
            int buffer;
            int count;

            public BitWriter(Stream output)
            {
                this.output = output;
            }

            public void Write(int value, int length)
            {
                for (int i = length - 1; i >= 0; i--)
                {
                    buffer = (buffer << 1) | ((value >> i) & 1);
                    if (++count == 8)
                    {
                        output.WriteByte((byte)buffer);
                        if (buffer == 0xFF)
                        {
                            output.WriteByte(0);
                        }
                        buffer = 0;
                        count = 0;
                    }
                }
            }

            public void Flush()
            {
                while (count != 0)
                {
                    Write(1, 1);
                }
            }
        }
    }
}
