/*
 * Lets the user pick a colour depth, edit a palette and type rows of colour indexes, then passes
 * them to a CMiddleware instance that builds and writes the bitmap file. The constructor copies
 * the middleware's width, height and file name into the text boxes and binds the colour list to
 * its palette. Every palette or pixel change mutates the middleware in place, so the list box is
 * refreshed by hand afterwards. Saving validates all input and stops at the first error with a
 * message, and the window position is kept in the registry between runs.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
namespace CreateBitmap {
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window {
		/// <summary>
		/// Registry key under which the window position is stored and restored, using the entry
		/// name "MainWindow".
		/// </summary>
		const string regadr = "Software\\CreateBitmap";
		CMiddleware middleware = new CMiddleware();
		public MainWindow() {
			InitializeComponent();
			lbColors.ItemsSource = middleware.listeColor;
			tInputWidth.Text = middleware.Pixelwidth.ToString();
			tInputHeight.Text = middleware.Pixelheight.ToString();
			tInputFilename.Text = middleware.Filename;
			// Setting the index fires cbColordepth_SelectionChanged, which is what builds the
			// first palette.
			cbColordepth.SelectedIndex = 0; // füllt die Farbtabelle
		}
		private void Window_Loaded(object sender, RoutedEventArgs e) {
			Basis.setWindowPositionFromRegistry(this, regadr, "MainWindow");
		}
		private void Window_Closing(object sender, CancelEventArgs e) {
			Basis.writeWindowPosition2Registry(this, regadr, "MainWindow");
		}
		private void cbColordepth_SelectionChanged(object sender, SelectionChangedEventArgs e) {
			// The combo box item's text is the bit depth itself, so a non-numeric entry would
			// throw here.
			middleware.Colordepth = UInt16.Parse(((ComboBoxItem)cbColordepth.SelectedItem).Content.ToString());
			middleware.clearColor();
			// Rebuilds the palette as NumberofColors black entries numbered from 0, so any earlier
			// colours are lost on each depth change.
			for (UInt32 i = 0; i < middleware.NumberofColors; i++)
				middleware.addColor(new CRGB_Quad(i, 0, 0, 0));
			// The list box gets no change notification from the middleware list, so it has to be
			// redrawn explicitly.
			lbColors.Items.Refresh();
		}
		private void bnColor_Click(object sender, RoutedEventArgs e) {
			if (lbColors.SelectedIndex < 0) {
				Basis.Message("Bitte einen Eintrag der Farbtabelle auswählen", "Farbe ändern");
				return;
			}
			CRGB_Quad quad = middleware.getQuad(lbColors.SelectedIndex);
			FColorDialog dialog = new FColorDialog(this);
			dialog.setColor(quad.red, quad.green, quad.blue);
			dialog.ShowDialog();
			// Only a confirmed dialog changes the entry; cancelling keeps the old colour.
			if (dialog.Retcode) {
				quad.red = dialog.Red;
				quad.green = dialog.Green;
				quad.blue = dialog.Blue;
				lbColors.Items.Refresh();
			}
		}
		private void bnSave_Click(object sender, RoutedEventArgs e) {
			UInt32 width, height;
			if (!UInt32.TryParse(tInputWidth.Text, out width)) {
				Basis.ErrorMsg("Die Breite ist keine Zahl", "Bitmap speichern");
				return;
			}
			if (!UInt32.TryParse(tInputHeight.Text, out height)) {
				Basis.ErrorMsg("Die Höhe ist keine Zahl", "Bitmap speichern");
				return;
			}
			// Empty entries are dropped, so blank lines and CR/LF pairs do not count as pixel
			// rows.
			string[] rows = tInputPixels.Text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			if (rows.Length != height) {
				Basis.ErrorMsg("Es sind " + rows.Length + " Pixelzeilen eingegeben, die Höhe ist " + height, "Bitmap speichern");
				return;
			}
			middleware.Pixelwidth = width;
			middleware.Pixelheight = height;
			middleware.clearBits();
			// With the rows "0 1" and "1 0", "1 0" is added first, so the top text row ends up
			// last in the pixel list.
			for (int row = rows.Length - 1; row >= 0; row--) { // BMP speichert die unterste Zeile zuerst
				string[] indexes = rows[row].Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (indexes.Length != width) {
					Basis.ErrorMsg("Zeile " + (row + 1) + " hat " + indexes.Length + " Farbindizes, die Breite ist " + width, "Bitmap speichern");
					return;
				}
				foreach (string index in indexes) {
					byte pixel;
					// Anything that is not a byte, or is not below NumberofColors, is rejected, so
					// a 1-bit image accepts only 0 and 1.
					if (!Byte.TryParse(index, out pixel) || pixel >= middleware.NumberofColors) {
						Basis.ErrorMsg("Zeile " + (row + 1) + ": " + index + " ist kein Farbindex von 0 bis " + (middleware.NumberofColors - 1), "Bitmap speichern");
						return;
					}
					middleware.addPixel(pixel);
				}
			}
			middleware.createBitmapByteliste();
			middleware.Filename = tInputFilename.Text;
			middleware.save2File();
			Basis.Message("Die Bitmap ist in " + middleware.Filename + " gespeichert", "Bitmap speichern");
		}
	}
}
