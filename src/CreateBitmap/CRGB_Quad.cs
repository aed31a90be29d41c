/*
 * Holds one numbered color entry of red, green, blue and a fourth byte. It can print the entry as
 * a tab-separated line of number and channels, or write it to a binary stream.
 */
using System;
using System.IO;

namespace CreateBitmap
{
    public class CRGB_Quad
    {
        public UInt32 nr = 0;
        public byte red = 0;
        public byte green = 0;
        public byte blue = 0;
        public byte res = 0;

        public CRGB_Quad(UInt32 nr, byte red, byte green, byte blue, byte res)
        {
            this.nr = nr;
            this.red = red;
            this.green = green;
            this.blue = blue;
            this.res = res;
        }
        public CRGB_Quad(UInt32 nr, byte red, byte green, byte blue)
        {
            this.nr = nr;
            this.red = red;
            this.green = green;
            this.blue = blue;
        }
        public override string ToString()
        {
            return nr + "\t" + red + "\t" + green + "\t" + blue;
        }
        /// <summary>
        /// Writes four bytes in blue, green, red, res order, which is the layout of a bitmap
        /// color-table entry. The four-argument constructor leaves res at 0.
        /// </summary>
        public void save2File(BinaryWriter oStream)
        {
            oStream.Write(blue);
            oStream.Write(green);
            oStream.Write(red);
            oStream.Write(res);
        }
    }
}
