/*
 * Plays an intro video as soon as its element loads, and loops it by rewinding to the start and
 * playing again each time it ends.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media.Effects;
using Telerik.WinControls.UI;
namespace RenveLix
{
    /// <summary>
    /// Interaction logic for uc_intro.xaml
    /// </summary>
    public partial class uc_intro : System.Windows.Controls.UserControl
    {
        public uc_intro()
        {
            InitializeComponent();
        }

        // Quando chegar ao fim da animação, recomeça
        private void IntroMedia_MediaEnded(object sender, RoutedEventArgs e)
        {
            // Rewinding first matters, because after MediaEnded the position sits at the end and
            // Play alone would not show the clip again.
            IntroMedia.Position = TimeSpan.FromMilliseconds(0);
            IntroMedia.Play();
        }

        private void IntroMedia_Loaded(object sender, RoutedEventArgs e)
        {
            // Starts the first playback; later runs come from the MediaEnded handler.
            IntroMedia.Play();
        }
    }
}
