/*
 * Lets the user type rich text for either a comment or a note and saves it. The constructor keeps
 * the argument in the matching public field and sets the other field to null. On Add, the handler
 * copies the plain text into whichever object is non-null and saves it through a new user database
 * context. IsCommentAdded records whether any rows were written. A saved note also opens the home
 * page's right drawer and shows or updates the notes list there.
 */
using MahApps.Metro.Controls;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.UserEngine;
using MelroBex.Views.Home;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;



namespace MelroBex.UserControls.Dialog
{
    /// <summary>
    /// Interaction logic for CommentDialog
    /// </summary>
    public partial class CommentDialog : MetroWindow
    { 
        /// <summary>
        /// UserNote is the other default. If the argument is neither type, both fields keep their
        /// fresh defaults, and Add then writes text into both and saves both.
        /// </summary>
        public user_comments UserComment = new user_comments();
        public user_notes UserNote = new user_notes();
        public CommentDialog(object userComment)
        {
            InitializeComponent();
            // Escape closes the window without saving, and IsCommentAdded stays false.
            this.PreviewKeyDown += (s, e) =>
            {
                if (e.Key == Key.Escape)
                    this.Close();
            };

            if (userComment is user_comments)
            {
                UserComment = new user_comments();
                // The cast replaces the fresh default, so the object that was passed in is the one
                // edited and saved.
                UserComment = (user_comments)userComment;
                UserNote = null;
            }
            if (userComment is user_notes)
            {
                UserNote = new user_notes();
                UserNote = (user_notes)userComment;
                UserComment = null;
            }
        }
        public bool IsCommentAdded { get; set; }
        private void btnDialogAdd_Click(object sender, RoutedEventArgs e)
        {
            // The range covers the whole document, so Text holds all of the content as plain text
            // with its formatting dropped.
            TextRange textRange = new TextRange(
  // Start at the beginning of the text
  rchComment.Document.ContentStart,
  // and finish at the end
  rchComment.Document.ContentEnd
);
            if (UserComment != null)
            {
                UserComment.comment = textRange.Text;
            }
            if (UserNote != null)
            {
                UserNote.notes_text = textRange.Text;
            }

            // This first call runs before any entity is attached, so it has nothing of this
            // dialog's to write.
            var userContext = new SqliteDContextServiceUser();
            userContext.SaveChanges();
            if (UserComment != null)
            {
                // A comment already stored is updated in place; a new one is inserted.
                if (userContext.user_comments.Any(x => x.user_comments_id == UserComment.user_comments_id))
                    userContext.user_comments.Update(UserComment);
                else
                    userContext.user_comments.Add(UserComment);
            }
            if (UserNote != null)
            {
                // Notes get no existence check, so each Add inserts a new note row.
                userContext.user_notes.Add(UserNote);
            }
            // Enregistrer les changements
            int result = userContext.SaveChanges();

            // SaveChanges returns the number of rows written, so zero leaves IsCommentAdded false,
            // but the confirmation below is shown either way.
            IsCommentAdded = result > 0;

            if (Properties.Resources.FlowDirection == "RightToLeft")
            {
                // RtlReading lays the message box out right to left when the resource direction is
                // RightToLeft.
                MessageBox.Show( Properties.Resources.AddCommntDone, Properties.Resources.AddCommntDone, MessageBoxButton.OK, MessageBoxImage.Information,MessageBoxResult.OK,MessageBoxOptions.RtlReading);
            }
            else
            {
               MessageBox.Show(Properties.Resources.AddCommntDone, Properties.Resources.AddCommntDone, MessageBoxButton.OK, MessageBoxImage.Information);
            }

            // Close does not end the method, so the note branch below still updates the home page
            // after the window has closed.
            this.Close();

            if (UserNote != null)
            {
               HomePage.DrawerHostBodyCode.IsRightDrawerOpen = true;
              

                var FrameLeftSide = HomePage.frameLeftSideCode.Content;
                // If the left frame already shows the notes list, that instance's Comments method
                // is called instead of navigating to a new list.
                if (!(FrameLeftSide is Lists.UserNotesListUC))
                {
                     HomePage.frameLeftSideCode.Navigate(new Lists.UserNotesListUC());
                    return;
                }
                else
                {
                   (HomePage.frameLeftSideCode.Content as Lists.UserNotesListUC).Comments();
                }
            }
        }


    }
}
