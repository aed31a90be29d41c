/*
 * Lets the user pick an RGB color through three sliders, three text boxes and a grid of named
 * color buttons, and shows the result in a preview area. Each slider and its text box mirror each
 * other. A slider change writes the rounded value into the field and the text box, a parsed text
 * entry writes the field and moves the slider, and either path repaints the preview. Per-channel
 * flags stop the two handlers from re-triggering each other, and bStart mutes all of them while
 * the constructor sets up. The owner calls setColor, shows the dialog, then reads Retcode and the
 * Red, Green and Blue properties.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace CreateBitmap {
    /// <summary>
    /// Interaction logic for FColorDialog.xaml
    /// </summary>
    public partial class FColorDialog : Window {
        String dbtable = "FColorDialog";
        /// <summary>
        /// These are the current channel values. Only the slider and text handlers update them, and
        /// they are exposed read-only once the dialog closes.
        /// </summary>
        byte red       = 0;
        byte green     = 0;
        byte blue      = 0;
        /// <summary>
        /// Set true only by bnOk_Click, so Cancel, Escape or closing the window by other means
        /// leaves it false.
        /// </summary>
        bool bRetCode  = false;
        /// <summary>
        /// Set while a handler writes into its paired control, so the handler which that write
        /// triggers returns at once instead of writing back.
        /// </summary>
        bool bRedChange    = false;
        bool bGreenChange  = false;
        bool bBlueChange   = false;
        /// <summary>
        /// Starts true so that handlers fired while the controls are created and zeroed in the
        /// constructor do nothing.
        /// </summary>
        bool bStart        = true;

        public FColorDialog ( Window owner) {
            InitializeComponent();
            Owner               = owner;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            sliderRed.Value     = 0;
            sliderGreen.Value   = 0;
            sliderBlue.Value    = 0;
            // From here on, every slider or text change updates the color fields and the preview.
            bStart              = false;
        }

        public bool Retcode {
            get{ return bRetCode;}
        }
        public byte Red {
            get {return red; }
        }
        public byte Green {
            get { return green; }
        }
        public byte Blue {
            get { return blue; }
        }

        private void Window_Loaded ( object sender, RoutedEventArgs e ) {
            bStart  = false;
            setFontsize ();
        }

        private void setFontsize () {
        }

        /// <summary>
        /// The values are not applied to the fields directly. Moving the sliders runs the slider
        /// handlers, which set the fields, fill the text boxes and repaint.
        /// </summary>
        public void setColor ( int red, int green, int blue )
        {
            sliderRed.Value     = red;
            sliderGreen.Value   = green;
            sliderBlue.Value    = blue;
        }

        void drawColor ()
        {
            // Alpha is fixed at 255, so the preview is always opaque whatever color was chosen.
            showColor.Background    = new SolidColorBrush(Color.FromArgb(255, this.red, this.green, this.blue));
        }

        private void sliderRed_ValueChanged ( object sender, RoutedPropertyChangedEventArgs<double> e )
        {
            if ( bStart ) return;
            if ( bRedChange ) return;
            // Slider values are doubles, and rounding maps a value such as 127.6 to 128 before the
            // cast to byte.
            this.red        = (byte)Math.Round(sliderRed.Value);
            bRedChange      = true;
            tInputRed.Text  = this.red.ToString();
            // The flag is cleared only after the text assignment, whose TextChanged event has
            // already run and returned by then.
            bRedChange      = false;
            drawColor();
        }

        private void tInputRed_TextChanged ( object sender, TextChangedEventArgs e )
        {
            if ( bStart ) return;
            if ( bRedChange ) return;
            String sR   = tInputRed.Text;
            int helper;
            // Text that is not a whole number, such as an empty box or "12a", is ignored and
            // leaves the color unchanged.
            bool bOk    = Int32.TryParse(sR, out helper);
            if ( bOk ) {
                // The byte cast keeps the low eight bits, so 256 gives 0 and -1 gives 255, while
                // the slider is set to the unconverted number.
                this.red    = (byte)helper;
                bRedChange  = true;
                // Assigning the slider raises its ValueChanged, which returns at once because
                // bRedChange is set.
                sliderRed.Value = helper;
                bRedChange  = false;
                drawColor();
            }
        }

        private void sliderGreen_ValueChanged ( object sender, RoutedPropertyChangedEventArgs<double> e )
        {
            if ( bStart ) return;
            if (bGreenChange ) return;
            // Same pattern as the red slider handler, for the green channel.
            this.green  = (byte)Math.Round(sliderGreen.Value);
            bGreenChange      = true;
            tInputGreen.Text  = this.green.ToString();
            bGreenChange      = false;
            drawColor ();
        }

        private void tInputGreen_TextChanged ( object sender, TextChangedEventArgs e )
        {
            if ( bStart ) return;
            if ( bGreenChange ) return;
            String sR   = tInputGreen.Text;
            int helper;
            bool bOk    = Int32.TryParse(sR, out helper);
            if ( bOk ) {
                this.green  = (byte)helper;
                bGreenChange  = true;
                sliderGreen.Value = helper;
                bGreenChange  = false;
                drawColor();
            }
        }

        private void sliderBlue_ValueChanged ( object sender, RoutedPropertyChangedEventArgs<double> e )
        {
            if ( bStart ) return;
            if ( bBlueChange ) return;
            this.blue         = (byte)Math.Round(sliderBlue.Value);
            bBlueChange       = true;
            tInputBlue.Text   = this.blue.ToString();
            bBlueChange       = false;
            drawColor ();
        }

        private void tInputBlue_TextChanged ( object sender, TextChangedEventArgs e )
        {
            if ( bStart ) return;
            if ( bBlueChange ) return;
            String sR   = tInputBlue.Text;
            int helper;
            bool bOk    = Int32.TryParse(sR, out helper);
            if ( bOk ) {
                this.blue   = (byte)helper;
                bBlueChange  = true;
                sliderBlue.Value = helper;
                bBlueChange  = false;
                drawColor();
            }
        }

        private void Window_KeyDown ( object sender, KeyEventArgs e )
        {
            // Keyboard state is queried directly rather than through e.Key. Return confirms and
            // Escape cancels, and each marks the key as handled.
            if(Keyboard.IsKeyDown(Key.Return)) {
                e.Handled = true;
                bnOk_Click(sender, e);
            }
            if(Keyboard.IsKeyDown(Key.Escape)) {
                e.Handled = true;
                bnCancel_Click(sender, e);
            }
        }

        private void bnOk_Click ( object sender, RoutedEventArgs e )
        {
            this.bRetCode   = true;
            Close ();
        }

        private void bnCancel_Click ( object sender, RoutedEventArgs e )
        {
            Close ();
        }

        /// <summary>
        /// Handled on the grid's preview event, so one handler serves all the color buttons, and
        /// e.Source identifies which button was pressed.
        /// </summary>
        private void UniformGrid_PreviewMouseLeftButtonDown ( object sender, MouseButtonEventArgs e )
        {
            Color c     = Colors.White;
            bool bOk    = false;
            if ( e.Source == bnWhite ) { c      = Colors.White;
                                        bOk     = true;
            }
            if ( e.Source == bnBlack ) { c       = Colors.Black;
                                        bOk     = true;
            }
            if ( e.Source == bnRed ) {  c        = Colors.Red;
                                        bOk     = true;
            }
            if ( e.Source == bnBlue ) { c        = Colors.Blue;
                                        bOk     = true;
            }
            if ( e.Source == bnGreen ) {c        = Colors.Green;
                                        bOk     = true;
            }
            if ( e.Source == bnYellow ) { c      = Colors.Yellow;
                                        bOk     = true;
            }
            if ( e.Source == bnAqua ) { c        = Colors.Aqua;
                                        bOk     = true;
            }
            if ( e.Source == bnNavy ) { c        = Colors.Navy;
                                        bOk     = true;
            }
            if ( e.Source == bnSilver ) { c      = Colors.Silver;
                                        bOk     = true;
            }
            if ( e.Source == bnPink ) { c        = Colors.Pink;
                                        bOk     = true;
            }
            if ( e.Source == bnViolet ) { c      = Colors.Violet;
                                        bOk     = true;
            }
            if ( e.Source == bnOrange ) { c      = Colors.Orange;
                                        bOk     = true;
            }
            if ( e.Source == bnGold ) { c        = Colors.Gold;
                                        bOk     = true;
            }
            if ( e.Source == bnLightGray ) { c   = Colors.LightGray;
                                        bOk     = true;
            }
            if ( e.Source == bnDarkGray ) { c        = Colors.DarkGray;
                                        bOk     = true;
            }
            if ( e.Source == bnLightCyan ) { c   = Colors.LightCyan;
                                        bOk     = true;
            }
            if ( e.Source == bnOlive ) { c   = Colors.Olive;
                                        bOk     = true;
            }
            if ( e.Source == bnDarkViolet ) { c   = Colors.DarkViolet;
                                        bOk     = true;
            }
            if ( e.Source == bnDeepPink ) { c   = Colors.DeepPink;
                                        bOk     = true;
            }
            if ( e.Source == bnOrangeRed ) { c   = Colors.OrangeRed;
                                        bOk     = true;
            }
            if ( e.Source == bnDarkBlue ) { c   = Colors.DarkBlue;
                                        bOk     = true;
            }
            if ( e.Source == bnBrown ) { c   = Colors.Brown;
                                        bOk     = true;
            }
            if ( e.Source == bnMagenta ) { c   = Colors.Magenta;
                                        bOk     = true;
            }
            if ( e.Source == bnTeal ) { c   = Colors.Teal;
                                        bOk     = true;
            }
            if ( e.Source == bnIndigo ) { c   = Colors.Indigo;
                                        bOk     = true;
            }
            if ( e.Source == bnKhaki ) { c   = Colors.Khaki;
                                        bOk     = true;
            }
            // Colors.Transparent has RGB 255, 255, 255. Its zero alpha is dropped, so this yields
            // opaque white, the same as bnWhite.
            if ( e.Source == bnTransparent ) { c   = Colors.Transparent;
                                        bOk     = true;
            }
            // Setting the sliders runs their handlers, which update the fields, text boxes and
            // preview; the clicked color itself is not stored.
            if ( bOk ) {
                sliderRed.Value   = c.R;
                sliderGreen.Value = c.G;
                sliderBlue.Value  = c.B;
            } else {
                // Reached when the press came from any grid element that is not one of the listed
                // buttons.
                MessageBox.Show("Fehlerhafte Index bei den Farbschaltern", "Error", MessageBoxButton.OK, MessageBoxImage.Hand );
            }
        }

        /// <summary>
        /// Closing is never blocked, and Retcode alone tells whether OK was used.
        /// </summary>
        private void Window_Closing ( object sender, System.ComponentModel.CancelEventArgs e )
        {
            e.Cancel = false;
        }

        /// <summary>
        /// Selecting all text on focus lets typing replace the whole value instead of inserting
        /// into it.
        /// </summary>
        private void t_GotFocus ( object sender, RoutedEventArgs e )
        {
            ((TextBox)sender).SelectAll();
        }
   }
}
