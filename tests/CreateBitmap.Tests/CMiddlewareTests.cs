/*
 * Writes small 2-row bitmaps at 1, 4 and 8 bits per pixel and checks the header fields, the
 * palette and the packed, padded pixel bytes byte for byte. It also checks that an empty file name
 * does not replace the one already set.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
namespace CreateBitmap.Tests {
	public class CMiddlewareTests {
		// Pixel in der Reihenfolge von addPixel (unterste Zeile zuerst), je zwei Zeilen; erwartet von Hand gepackt
		[Theory]
		[InlineData(1, 10, 62, new byte[] { 1, 0, 1, 1, 0, 0, 1, 0, 1, 1, 0, 0, 0, 0, 0, 0, 0, 1, 0, 1 },
			new byte[] { 0xB2, 0xC0, 0, 0, 0x01, 0x40, 0, 0 })]
		[InlineData(4, 3, 118, new byte[] { 1, 2, 15, 10, 0, 5 },
			new byte[] { 0x12, 0xF0, 0, 0, 0xA0, 0x50, 0, 0 })]
		[InlineData(8, 5, 1078, new byte[] { 1, 2, 3, 4, 255, 9, 8, 7, 6, 5 },
			new byte[] { 1, 2, 3, 4, 255, 0, 0, 0, 9, 8, 7, 6, 5, 0, 0, 0 })]
		public void Save2FileWritesBitmap(int depth, int width, int offset, byte[] pixels, byte[] data) {
			CMiddleware middleware = new CMiddleware();
			middleware.Colordepth = (UInt16)depth;
			middleware.Pixelwidth = (UInt32)width;
			middleware.Pixelheight = 2;
			for (UInt32 i = 0; i < middleware.NumberofColors; i++)
				middleware.addColor(new CRGB_Quad(i, (byte)i, (byte)(255 - i), 7));
			foreach (byte pixel in pixels)
				middleware.addPixel(pixel);
			middleware.createBitmapByteliste();
			// A GUID name keeps parallel runs apart; the file is read and deleted before any
			// assertion can fail.
			string filename = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bmp");
			middleware.Filename = filename;
			middleware.save2File();
			byte[] file = File.ReadAllBytes(filename);
			File.Delete(filename);

			Assert.Equal("BM", "" + (char)file[0] + (char)file[1]);
			Assert.Equal(offset + data.Length, file.Length);
			Assert.Equal((UInt32)file.Length, BitConverter.ToUInt32(file, 2));
			Assert.Equal((UInt32)offset, BitConverter.ToUInt32(file, 10));
			Assert.Equal(40u, BitConverter.ToUInt32(file, 14));
			Assert.Equal((UInt32)width, BitConverter.ToUInt32(file, 18));
			Assert.Equal(2u, BitConverter.ToUInt32(file, 22));
			Assert.Equal(1, BitConverter.ToUInt16(file, 26));
			Assert.Equal(depth, BitConverter.ToUInt16(file, 28));
			Assert.Equal((UInt32)data.Length, BitConverter.ToUInt32(file, 34));
			// The constructor bytes (i, 255−i, 7) appear in the file in reverse order followed by
			// a zero byte.
			for (int i = 0; i < middleware.NumberofColors; i++)
				Assert.Equal(new byte[] { 7, (byte)(255 - i), (byte)i, 0 }, file.Skip(54 + 4 * i).Take(4));
			Assert.Equal(data, file.Skip(offset));
		}
		[Fact]
		public void EmptyFilenameKeepsTheNameBefore() {
			CMiddleware middleware = new CMiddleware();
			middleware.Filename = "a.bmp";
			middleware.Filename = "";
			Assert.Equal("a.bmp", middleware.Filename);
		}
	}
}
