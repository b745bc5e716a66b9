/*
 * A plain popup owned by the application's main window that the user can drag by its body and
 * close with its button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MelroBex.Views.Popup
{
    /// <summary>
    /// Interaction logic for PopupWindow.xaml
    /// </summary>
    public partial class PopupWindow : Window
    {
        public PopupWindow()
        {
            InitializeComponent();
            // An owned window stays in front of its owner and is minimized and closed along with
            // it.
            Owner = Application.Current.MainWindow;
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Mouse.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }
    }
}
