/*
 * Connects the UI to CBitmap. Callers add palette colors and one byte per pixel (a palette index),
 * row after row. Then createBitmapByteliste packs the pixels into the bitmap's byte list, and
 * save2File writes the file. Packing must run before saving, because the bitmap writes only its
 * own byte list and never the raw pixel list. Dimensions and depth pass straight through to the
 * bitmap, so its size fields stay current.
 */
using System;
using System.Collections.Generic;
namespace CreateBitmap {
	public class CMiddleware {
		public CBitmap bitmap = new CBitmap();
		/// <summary>
		/// The Filename setter ignores empty strings, so this name cannot become empty through it.
		/// </summary>
		string filename = "bild.bmp";
		private List<byte> pixelliste = new List<byte>();
		public CMiddleware() {
		}
		public List<CRGB_Quad> getQuadliste() {
			return bitmap.quadliste;
		}
		public CRGB_Quad getQuad(int i) {
			return bitmap.quadliste[i];
		}
		public void addColor(CRGB_Quad color) {
			bitmap.quadliste.Add(color);
		}
		public void addPixel(byte pixel) {
			pixelliste.Add(pixel);
		}
		public void clearBits() {
			pixelliste.Clear();
		}
		public void clearColor() {
			bitmap.quadliste.Clear();
		}
		public void save2File() {
			if (filename.Equals(""))
				Basis.ErrorMsg("Bitmap speichern", "Der Dateiname ist leer");
			else
				bitmap.save2File(filename);
		}
		public UInt16 Colordepth {
			get { return bitmap.Colordepth; }
			set { bitmap.Colordepth = value; }
		}
		/// <summary>
		/// Returns 0 for any depth other than 1, 4 or 8.
		/// </summary>
		public UInt16 NumberofColors {
			get {
				switch (bitmap.Colordepth) {
					case 1: { return 2; }
					case 4: { return 16; }
					case 8: { return 256; }
				}
				return 0;
			}
		}
		public List<byte> listeBits {
			get { return pixelliste; }
		}
		/// <summary>
		/// Packs each row of pixel indices at the current depth and appends zero bytes so every row
		/// is a multiple of 4 bytes. At 1 bit the first pixel takes the highest bit; at 4 bits the
		/// first pixel of a pair takes the high nibble. Example at 4 bits and width 3: the row is
		/// pixels 1-2 in one byte, pixel 3 alone in a second, then 2 zero bytes. Values are not
		/// masked, so each must fit in the depth's bits.
		/// </summary>
		public void createBitmapByteliste() {
			// Hier müssen die bits auf 8 Bits umgerechnet werden und mit Destuffing auf volle Vierzeiger erweitert werden
			UInt32 iBits = bitmap.Pixelwidth * bitmap.Colordepth;
			UInt32 b = iBits >> 3;
			if (iBits % 8 != 0)
				b++;
			UInt32 rest = 0;
			UInt32 iRest = b % 4;
			if (iRest != 0) {
				rest = 4 - iRest;
			}
			byte pixelsPerByte = 0;
			bitmap.byteliste.Clear();
			int tmpPixel = 0;
			int tmpSetPixel= 0;
			int pixelinRow = 0;
			int count = 0;
			switch (bitmap.Colordepth) {
				case 1: {
						pixelsPerByte = 8;
						tmpPixel = 0;
						tmpSetPixel = 0;
						foreach (byte bits in pixelliste) {
							tmpPixel++;
							// tmpPixel runs from 1 to 8, so the shift runs from 7 down to 0.
							tmpSetPixel |= (bits << (pixelsPerByte-tmpPixel));
							pixelinRow++;
							if (tmpPixel == pixelsPerByte) {
								bitmap.byteliste.Add((byte)tmpSetPixel);
								count++;
								tmpPixel = 0;
								tmpSetPixel = 0;
							}
							// At row end, flushes a partial byte, adds padding and resets the
							// per-row state so the next row starts on a fresh byte.
							if (pixelinRow == bitmap.Pixelwidth) {
								if (tmpPixel > 0) {
									bitmap.byteliste.Add((byte)tmpSetPixel);
									count++;
								}
								byte null_pixel = 0;
								for (int z = 0; z < rest; z++)
									bitmap.byteliste.Add(null_pixel);
								pixelinRow = 0;
								count = 0;
								tmpPixel = 0;
								tmpSetPixel = 0;
							}
						}
						break;
					}
				case 4: {
						pixelsPerByte = 2;
						tmpPixel = 0;
						tmpSetPixel = 0;
						foreach (byte bits in pixelliste) {
							tmpPixel++;
							if (tmpPixel == 1) {
								tmpSetPixel |= bits << 4;
							} else {
								tmpSetPixel |= bits;
								bitmap.byteliste.Add((byte)tmpSetPixel);
								count++;
								tmpPixel = 0;
								tmpSetPixel = 0;
							}
							pixelinRow++;
							if (pixelinRow == bitmap.Pixelwidth) {
								if (tmpPixel == 1) {
									bitmap.byteliste.Add((byte)tmpSetPixel);
									count++;
								}
								byte null_pixel = 0;
								for (int z = 0; z < rest; z++)
									bitmap.byteliste.Add(null_pixel);
								pixelinRow = 0;
								count = 0;
								tmpPixel = 0;
								tmpSetPixel = 0;
							}
						}
						break;
					}
				case 8: {
						pixelinRow = 0;
						foreach (byte bits in pixelliste) {
							pixelinRow++;
							bitmap.byteliste.Add(bits);
							if (pixelinRow == bitmap.Pixelwidth) {
								byte null_pixel = 0;
								for (int z = 0; z < rest; z++)
									bitmap.byteliste.Add(null_pixel);
								pixelinRow = 0;
							}
						}
						break;
					}
			}
		}
		public List<CRGB_Quad> listeColor {
			get { return bitmap.quadliste; }
		}
		public UInt32 Pixelheight {
			get { return bitmap.Pixelheight; }
			set { bitmap.Pixelheight = value; }
		}
		public UInt32 Pixelwidth {
			get { return bitmap.Pixelwidth; }
			set { bitmap.Pixelwidth = value; }
		}
		public string Filename {
			get { return filename; }
			set {
				if (!value.Equals(""))
					filename = value;
			}
		}
	} // Ende Klasse
}
