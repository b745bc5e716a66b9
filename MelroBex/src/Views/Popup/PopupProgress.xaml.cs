/*
 * Shows a draggable window with a title and body text passed to its constructor. It closes from
 * its close button, or when other code calls CloseForm.
 */
namespace MelroBex.Views.Popup
{
    using System.Windows.Input;
    using MelroBex.UserControls;

    /// <summary>
    /// Interaction logic for PopupProgress.xaml
    /// </summary>
    public partial class PopupProgress : MahApps.Metro.Controls.MetroWindow
    {
        public string TitleForm = "";
        public string BodyForm = "";
        /// <summary>
        /// InitializeComponent must run first because it creates txtTitle and txtBody. The title
        /// string becomes both the window caption and the text of txtTitle.
        /// </summary>
        public PopupProgress(string title ,string body)
        {
            this.InitializeComponent();
            TitleForm = title;
            BodyForm = body;
            this.Title = TitleForm;
            this.txtTitle.Text = title;
            this.txtBody.Text = body ;
        }

        private void BtnClose_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // WPF's DragMove throws unless the left mouse button is down, so the button state is
            // checked first.
            if (Mouse.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }
        
        public void CloseForm()
        {
            this.Close();
        }
    }
}
