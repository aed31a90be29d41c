/*
 * Builds an uncompressed, palette-based BMP file. CHeader holds the 14-byte file header, and
 * CBitmap holds the 40-byte info block fields, the palette list and the already packed pixel
 * bytes. Setting Colordepth, Pixelwidth or Pixelheight recomputes the file size. save2File
 * recomputes the offset, row padding, image size and file size in calcData, then writes header,
 * info block, palette and pixel bytes in that order. The pixel bytes are written exactly as given,
 * so the caller must pack them and pad each row to four bytes beforehand.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.IO;
namespace CreateBitmap {
	public class CBitmap {
		private UInt32 biColorImp = 0;
		private UInt32 biColorUsed = 0;
		private UInt32 biCompress = 0;
		private UInt16 biPlanes = 1;
		private UInt32 biSizeIm = 0;
		private UInt32 biXPixels_m = 0;
		private UInt32 biYPixels_m = 0;
		/// <summary>
		/// Row length in bytes before and after padding to a multiple of 4, filled by calcData.
		/// </summary>
		private UInt32 bytes_per_Row = 0;
		private UInt32 bytes_per_Row_padded = 0;
		private UInt16 colordepth = 0;
		public CHeader header = new CHeader();
		private UInt32 infoBlock_size = 0;
		public List<byte> byteliste;
		public List<CRGB_Quad> quadliste;
		private UInt32 pixelheight = 0;
		private UInt32 pixelwidth = 0;
		private UInt32 rest = 0;
		/// <summary>
		/// Starts as a 2 by 2 image at 1 bit per pixel, whose pixel offset is 14 + 40 + 2 entries
		/// of 4 bytes = 62; save2File recomputes the sizes before writing.
		/// </summary>
		public CBitmap() {
			header.Filesize = 178;
			header.BOffs = 14 + 40 + 2 * 4;
			infoBlock_size = 40;
			pixelwidth = 2;
			pixelheight = 2;
			biPlanes = 1;
			colordepth = 1;
			biCompress = 0;
			biSizeIm = 116;
			biXPixels_m = 0;
			biYPixels_m = 0; // No declaration of pixels per meter
			biColorUsed = 0;
			biColorImp = 0;
			quadliste = new List<CRGB_Quad>();
			byteliste = new List<byte>();
		}
		/// <summary>
		/// The palette size is 2 &lt;&lt; (depth - 1) entries, i.e. 2, 16 or 256, at 4 bytes each.
		/// Example: width 10 at 1 bit is 10 bits, i.e. 1 whole byte plus 1 byte for the leftover
		/// bits = 2 bytes, padded by 2 to 4. With height 3 the image is 12 bytes and the file is 62
		/// + 12 = 74.
		/// </summary>
		private void calcData() {
			int iPower = colordepth - 1;
			UInt32 iAnz = (UInt32)(2 << iPower);
			header.BOffs = 14 + 40 + (iAnz << 2);
			UInt32 iBits = pixelwidth * colordepth;
			bytes_per_Row = iBits >> 3;
			if (iBits % 8 != 0)
				bytes_per_Row++;
			rest = bytes_per_Row % 4;
			if (rest != 0) {
				rest = 4 - rest;
				bytes_per_Row_padded = bytes_per_Row + rest;
			} else
				bytes_per_Row_padded = bytes_per_Row;
			biSizeIm = bytes_per_Row_padded * Pixelheight;
			header.Filesize = header.BOffs + biSizeIm;
		}
		public UInt32 BiColorImp {
			get { return biColorImp; }
			set { biColorImp = value; }
		}
		public UInt32 BiColorUsed {
			get { return biColorUsed; }
			set { biColorUsed = value; }
		}
		public UInt32 BiCompress {
			get { return biCompress; }
			set { biCompress = value; }
		}
		public UInt16 BiPlanes {
			get { return biPlanes; }
			set { biPlanes = value; }
		}
		public UInt32 BiSizeIm {
			get { return biSizeIm; }
			set { biSizeIm = value; }
		}
		public UInt32 BiXPixels_m {
			get { return biXPixels_m; }
			set { biXPixels_m = value; }
		}
		public UInt32 BiYPixels_m {
			get { return biYPixels_m; }
			set { biYPixels_m = value; }
		}
		public UInt16 Colordepth {
			get { return colordepth; }
			// Only 1, 4 and 8 are accepted; any other value shows an error box and leaves depth,
			// offset and file size as they were.
			set {
				switch (value) {
					case 1: {
                            colordepth = value;
                            header.BOffs = 14 + 40 + 2 * 4;
                            setFilesize();
							break;
						}
					case 4: {
							colordepth = value;
                            header.BOffs = 14 + 40 + 16 * 4;
                            setFilesize();
							break;
						}
					case 8: {
							colordepth = value;
                            header.BOffs = 14 + 40 + 256 * 4;
                            setFilesize();
							break;
						}
					default: {
							Basis.ErrorMsg("Fehlerhafte Case-Anweisung in Methode setColordepth" + value, "setColordepth"); 
							break;
						}
				} // Case
			}
		}
		public UInt32 InfoBlock_size {
			get { return infoBlock_size; }
			set { infoBlock_size = value; }
		}
		public UInt32 Pixelheight {
			get { return pixelheight; }
			set {
				pixelheight = value;
				setFilesize();
			}
		}
		public UInt32 Pixelwidth {
			get { return pixelwidth; }
			set {
				pixelwidth = value;
				setFilesize();
			}
		}
		/// <summary>
		/// Repeats the padded-row arithmetic of calcData so Filesize stays current whenever a
		/// dimension or the depth changes.
		/// </summary>
		private void setFilesize() {
			UInt32 z = 0;
			z += 14;	// der header der BitmapDatei Struktur
			z += 40;	// der InfoBlock
			switch (colordepth) {
				case 1: {
						z += 8; // 2 Eintrage
						break;
					}
				case 4: {
						z += 64; // 16 Eintrage
						break;
					}
				case 8: {
						z += 1024; // 256 Eintrage
						break;
					}
				default: {
						Basis.ErrorMsg("Fehlerhafte Case-Anweisung in Methode setFilesize" + colordepth, "setFilesize"); 
						break;
					}
			} // case
			UInt32 iTemp = pixelwidth * colordepth;
			UInt32 b = iTemp >> 3;
			if (iTemp % 8 != 0)
				b++;
			UInt32 rest = 0;
			UInt32 iRest = b % 4;
			if (iRest != 0) {
				rest = 4 - iRest;
			}
			UInt32 iZeilenlaenge = b + rest;
			UInt32 bytebreite = pixelheight * iZeilenlaenge;
			z += bytebreite;
			header.Filesize = z;
		}
		/// <summary>
		/// The offset in the header assumes 2^depth palette entries of 4 bytes, so quadliste must
		/// hold that many for the offset to land on the pixel bytes.
		/// </summary>
		public void save2File(string sFilename) {
			calcData();
			FileStream oFileStream = new FileStream(sFilename, FileMode.Create);
			BinaryWriter oBinaryWriter = new BinaryWriter(oFileStream);
			header.save2File(oBinaryWriter);
			save2FileInfoBlock(oBinaryWriter);
			saveQuadListe(oBinaryWriter);
			save2FileBits(oBinaryWriter);
			oBinaryWriter.Close();
			oFileStream.Close();
		}
		public void save2FileBits(BinaryWriter oStream) {
			foreach (byte b in byteliste)
				oStream.Write(b);
		}
		private void saveQuadListe(BinaryWriter oStream) {
			foreach (CRGB_Quad quad in quadliste)
				quad.save2File(oStream);
		}
		/// <summary>
		/// Writes 40 bytes in little-endian order: three 4-byte values, two 2-byte values and six
		/// 4-byte values, matching infoBlock_size.
		/// </summary>
		private void save2FileInfoBlock(BinaryWriter oStream) {
			oStream.Write(infoBlock_size);
			oStream.Write(pixelwidth);
			oStream.Write(pixelheight);
			oStream.Write(biPlanes);
			oStream.Write(colordepth);
			oStream.Write(biCompress);
			oStream.Write(biSizeIm);
			oStream.Write(biXPixels_m);
			oStream.Write(biYPixels_m);
			oStream.Write(biColorUsed);
			oStream.Write(biColorImp);
		}
	} // Ende class

	/// <summary>
	/// The file header: the two signature bytes, the file size, a zero reserved word and the offset
	/// from the file start to the pixel data.
	/// </summary>
	public class CHeader {
		private byte header1;
		private byte header2;
		private uint filesize;
		private uint dummy;
		private uint offset; // gibt an, wie viele Bytes noch bis zu den wirklichen Bilddaten überlesen werden müssen
		public CHeader() {
			offset = 0;
			dummy = 0;
			filesize = 0;
			header1 = 66; // = B
			header2 = 77; // = M
		}
		public uint BOffs {
			get { return offset; }
			set { offset = value; }
		}
		public UInt32 Filesize {
			get { return filesize; }
			set { filesize = value; }
		}
		/// <summary>
		/// Writes 2 + 4 + 4 + 4 = 14 bytes, the size calcData counts before the info block.
		/// </summary>
		public void save2File(BinaryWriter oStream) {
			oStream.Write(header1);
			oStream.Write(header2);
			oStream.Write(filesize);
			oStream.Write(dummy);
			oStream.Write(offset);
		}
	} // Ende class
}
