/*
 * A splash window showing a bindable SplashImage, which the user can drag with the left mouse
 * button.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace EvsaLix.UI.Shell
{
    /// <summary>
    /// Interaction logic for SplashWindow.xaml
    /// </summary>
    public partial class SplashWindow : Window
    {
        /// <summary>
        /// Registered with owner type SplashWindow and a null default, so no image shows until one
        /// is set.
        /// </summary>
        public static readonly DependencyProperty SplashImageProperty = DependencyProperty.Register(nameof(SplashImage), typeof(object), typeof(SplashWindow), new PropertyMetadata(null));

        public SplashWindow()
        {
            this.InitializeComponent();
        }

        public ImageSource SplashImage
        {
            get => (ImageSource)this.GetValue(SplashImageProperty);
            set => this.SetValue(SplashImageProperty, value);
        }

        private void WhenMouseIsDown(object sender, MouseButtonEventArgs e)
        {
            // Only the left button starts DragMove, which moves the window while the button stays
            // pressed.
            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }
        }
    }
}
