/*
 * Static helpers for the program: finding the executable's folder, showing info and error boxes,
 * and reading and writing typed values under a subkey of HKEY_CURRENT_USER. The window methods
 * build on the registry ones. They store a window's Top, Left, Width and Height as values named by
 * a title plus a suffix, so a restore with the same title reads back what a write stored. Every
 * reader turns a missing key or value into 0, an empty string or false. Every reader and writer
 * catches exceptions, shows them in an error box and returns that default or false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
namespace CreateBitmap {
	public class Basis {
		/// <summary>
		/// Takes the first command-line argument, the program path, and keeps everything up to and
		/// including its last backslash, so "dir\prog.exe" gives "dir\". With no backslash,
		/// LastIndexOf returns -1, the substring is empty and the result is a lone backslash.
		/// </summary>
		public static string getProgPath() {
			string[] strToken = Environment.GetCommandLineArgs();
			string strAdr = strToken[0];
			int iPos = strAdr.LastIndexOf("\\");
			string strResl = strAdr.Substring(0, iPos + 1); // mit backslash am Ende
			if (!strResl.EndsWith("\\"))
				strResl += "\\";
			return strResl;
		}
		/// <summary>
		/// Restores position and size only when all of these hold: Top is above 0, Top minus half
		/// the height is at most the virtual screen height, Left lies in the virtual screen's
		/// horizontal span, and Width is above 50. On a first run the values read as 0, so the
		/// window goes to Top 100, Left 20 and keeps its own size.
		/// </summary>
		public static void setWindowPositionFromRegistry(Window dialog, string regadr, string title) {
			int itop = ReadRegInt(regadr, title + "_Top1");
			int ileft = ReadRegInt(regadr, title + "_Left1");
			int iwidth = ReadRegInt(regadr, title + "_Width1");
			int iheight = ReadRegInt(regadr, title + "_Height1");
			int ibreit = (int)SystemParameters.PrimaryScreenWidth;
			int ihoch = (int)SystemParameters.PrimaryScreenHeight;
			int iLeft = (int)SystemParameters.VirtualScreenLeft;
			int iBreit = (int)SystemParameters.VirtualScreenWidth;
			int iHoch = (int)SystemParameters.VirtualScreenHeight;
			if (itop > 0 && (itop - (iheight >> 1) <= iHoch) && ileft >= iLeft && ileft <= (iLeft + iBreit) && iwidth > 50) {
				dialog.Top = itop;
				dialog.Left = ileft;
				dialog.Width = iwidth;
				dialog.Height = iheight;
			} else {
				dialog.Top = 100;
				dialog.Left = 20;
			}
		}
		/// <summary>
		/// Restores only the size. A stored width of 50 or less, including the 0 of a missing
		/// value, moves the window to Top 100, Left 20 instead.
		/// </summary>
		public static void setWindowPositionFromRegistryWidthHeight(Window dialog, string regadr, string title) {
			int iwidth = ReadRegInt(regadr, title + "_Width1");
			int iheight = ReadRegInt(regadr, title + "_Height1");
			int ibreit = (int)SystemParameters.PrimaryScreenWidth;
			int ihoch = (int)SystemParameters.PrimaryScreenHeight;
			int iBreit = (int)SystemParameters.VirtualScreenWidth;
			int iHoch = (int)SystemParameters.VirtualScreenHeight;
			if (iwidth > 50) {
				dialog.Width = iwidth;
				dialog.Height = iheight;
			} else {
				dialog.Top = 100;
				dialog.Left = 20;
			}
		}
		/// <summary>
		/// Casts to int, so fractional coordinates are truncated. The four names match the ones the
		/// two restore methods read.
		/// </summary>
		public static void writeWindowPosition2Registry(Window dialog, string regadr, string title) {
			WriteRegInt(regadr, title + "_Top1", (int)dialog.Top);
			WriteRegInt(regadr, title + "_Left1", (int)dialog.Left);
			WriteRegInt(regadr, title + "_Width1", (int)dialog.Width);
			WriteRegInt(regadr, title + "_Height1", (int)dialog.Height);
		}
		public static void Message(string text, string title) {
			MessageBox.Show(text, title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
		}
		public static void ErrorMsg(string text, string title) {
			MessageBox.Show(text, title, MessageBoxButton.OK, MessageBoxImage.Error);
		}
		/// <summary>
		/// Opens the subkey read-only; a value of any kind is turned into text with ToString.
		/// </summary>
		public static string ReadRegString(string root, string KeyName) {
			try {
				// Das Laden der Registrierungseinteragen sollen im ...\CurrentUser Pfad stehen
				RegistryKey regkey = Registry.CurrentUser.OpenSubKey(root);
				if (regkey == null) {
					return "";
				}
				string rc;
				rc = regkey.GetValue(KeyName) == null ? "" : regkey.GetValue(KeyName).ToString();
				return rc;
			} //end of try
			catch (Exception ex) {
				ErrorMsg(ex.ToString(), "Writing registry " + KeyName.ToUpper());
				return "";
			}
		}
		/// <summary>
		/// Parses the value's text as UInt64 and casts it to long. Text that is not a non-negative
		/// integer throws, so the catch shows an error box and returns 0.
		/// </summary>
		public static long ReadRegLong(string root, string KeyName) {
			try {
				// Das Laden der Registrierungseinteragen sollen im ...\CurrentUser Pfad stehen
				RegistryKey regkey = Registry.CurrentUser.OpenSubKey(root);
				if (regkey == null) {
					return 0;
				}
				long rc;
				if (regkey.GetValue(KeyName) == null)
					rc = 0;
				else {
					string s = regkey.GetValue(KeyName).ToString();
					rc = (long)Convert.ToUInt64(s);
				}
				return rc;
			} //end of try
			catch (Exception ex) {
				ErrorMsg(ex.ToString(), "Reading registry long" + KeyName.ToUpper());
				return 0;
			}
		}

		/// <summary>
		/// Accepts both the DWORD values written by WriteRegInt and numeric strings, because the
		/// value is turned into text before Convert.ToInt32.
		/// </summary>
		public static int ReadRegInt(string root, string KeyName) {
			try {
				RegistryKey regkey = Registry.CurrentUser.OpenSubKey(root);
				if (regkey == null) {
					return 0;
				}
				int rc;
				if (regkey.GetValue(KeyName) == null)
					rc = 0;
				else {
					string s = regkey.GetValue(KeyName).ToString();
					rc = Convert.ToInt32(s);
				}
				return rc;
			} catch (Exception ex) {
				ErrorMsg(ex.ToString(), "Reading registry int" + KeyName.ToUpper());
				return 0;
			}
		}

		public static UInt64 ReadRegULong(string root, string KeyName) {
			string s;
			UInt64 rc = 0;
			try {
				// Das Laden der Registrierungseinteragen sollen im ...\CurrentUser Pfad stehen
				RegistryKey regkey = Registry.CurrentUser.OpenSubKey(root);
				if (regkey == null) {
					return 0;
				}
				if (regkey.GetValue(KeyName) == null)
					rc = 0;
				else {
					s = regkey.GetValue(KeyName).ToString();
					rc = Convert.ToUInt64(s);
				}
				return rc;
			} //end of try
			catch (Exception ex) {
				ErrorMsg(ex.ToString(), "Reading registry double" + KeyName.ToUpper());
				return 0;
			}
		}
		/// <summary>
		/// Pairs with WriteRegDouble. Both sides use the current culture's number format, so the
		/// text round-trips when the culture is the same.
		/// </summary>
		public static double ReadRegDouble(string root, string KeyName) {
			string s;
			double rc = 0;
			try {
				// Das Laden der Registrierungseinteragen sollen im ...\CurrentUser Pfad stehen
				RegistryKey regkey = Registry.CurrentUser.OpenSubKey(root);
				if (regkey == null) {
					return 0;
				}
				if (regkey.GetValue(KeyName) == null)
					rc = 0;
				else {
					s = regkey.GetValue(KeyName).ToString();
					rc = Convert.ToDouble(s);
				}
				return rc;
			} //end of try
			catch (Exception ex) {
				ErrorMsg(ex.ToString(), "Reading registry double" + KeyName.ToUpper());
				return 0;
			}
		}
		/// <summary>
		/// Expects a DWORD, which arrives as a boxed int, and only 1 counts as true. A value of
		/// another kind fails the cast and ends in the catch with false.
		/// </summary>
		public static bool ReadRegBool(string root, string KeyName) {
			try {
				// Das Laden der Registrierungseinteragen sollen im ...\CurrentUser Pfad stehen
				RegistryKey regkey = Registry.CurrentUser.OpenSubKey(root);
				if (regkey == null) {
					return false;
				}
				bool rc;
				if (regkey.GetValue(KeyName) == null)
					rc = false;
				else {
					int b = (int)regkey.GetValue(KeyName);
					rc = (b == 1);
				}
				return rc;
			} //end of try
			catch (Exception ex) {
				ErrorMsg(ex.ToString(), "Reading registry bool" + KeyName.ToUpper());
				return false;
			}
		}
		/// <summary>
		/// CreateSubKey opens the subkey for writing, or creates it together with any missing
		/// parents.
		/// </summary>
		public static bool WriteRegString(string root, string KeyName, string Value) {
			try {
				// setting
				RegistryKey rk = Registry.CurrentUser.CreateSubKey(root);
				if (rk == null) {
					return false;
				}
				rk.SetValue(KeyName, Value, RegistryValueKind.String);
				return true;
			} //end of try
			catch (Exception ex) {
				ErrorMsg(ex.ToString(), "Writing registry string" + KeyName.ToUpper());
				return false;
			}
		}
		/// <summary>
		/// Stored as decimal text rather than as a QWORD; this is the form ReadRegULong and
		/// ReadRegLong parse.
		/// </summary>
		public static bool WriteRegULong(string root, string KeyName, UInt64 Value) {
			try {
				// setting
				RegistryKey rk = Registry.CurrentUser.CreateSubKey(root);
				if (rk == null) {
					return false;
				}
				rk.SetValue(KeyName, Value.ToString(), RegistryValueKind.String);
				return true;
			} //end of try
			catch (Exception ex) {
				ErrorMsg(ex.ToString(), "Writing registry long" + KeyName.ToUpper());
				return false;
			}
		}
		public static bool WriteRegInt(string root, string KeyName, int Value) {
			try {
				// setting
				RegistryKey rk = Registry.CurrentUser.CreateSubKey(root);
				if (rk == null) {
					return false;
				}
				rk.SetValue(KeyName, Value, RegistryValueKind.DWord);
				return true;
			} //end of try
			catch (Exception ex) {
				ErrorMsg(ex.ToString(), "Writing registry int" + KeyName.ToUpper());
				return false;
			}
		}
		public static bool WriteRegDouble(string root, string KeyName, double Value) {
			try {
				// setting
				RegistryKey rk = Registry.CurrentUser.CreateSubKey(root);
				if (rk == null) {
					return false;
				}
				rk.SetValue(KeyName, Value.ToString(), RegistryValueKind.String);
				return true;
			} //end of try
			catch (Exception ex) {
				ErrorMsg(ex.ToString(), "Writing registry double" + KeyName.ToUpper());
				return false;
			}
		}
		/// <summary>
		/// Writes 1 or 0 as a DWORD, the form ReadRegBool checks for.
		/// </summary>
		public static bool WriteRegBool(string root, string KeyName, bool Value) {
			try {
				// setting
				RegistryKey rk = Registry.CurrentUser.CreateSubKey(root);
				if (rk == null) {
					return false;
				}
				if (Value)
					rk.SetValue(KeyName, 1, RegistryValueKind.DWord);
				else
					rk.SetValue(KeyName, 0, RegistryValueKind.DWord);
				return true;
			} //end of try
			catch (Exception ex) {
				ErrorMsg(ex.ToString(), "Writing registry bool" + KeyName.ToUpper());
				return false;
			}
		}
	}
}
