/*
 * Represents one book page in the reader with its ids, plain and HTML content, page number, surah
 * and aya position, part, and lists of user comments, bookmarks, notes, index entries and text
 * colors. Only IsBookMark, Content and Content_Html raise PropertyChanged, so bindings to the
 * other properties do not update when those are set later.
 */
using MelroBex.Sqlite.DataModel;
using System.ComponentModel;

namespace MelroBex.Models
{
    public class TextPage : INotifyPropertyChanged
    {
        private bool isBookMark;
        private string content;
        private string content_html;

        public long Id { get; set; }
        public long BookId { get; set; }
        public long Book_Type { get; set; }
        public bool IsBookMark
        {
            get { return isBookMark; }
            set
            {
                isBookMark = value;
                OnPropertyChanged("IsBookMark");
            }
        }
        public string? Source { get; set; }
        public string? Content
        {
            get { return content; }
            set
            {
                content = value;
                OnPropertyChanged("Content");
            }
        }

        public string? Content_Html
        {
            get { return content_html; }
            set
            {
                content_html = value;
                OnPropertyChanged("Content_Html");
            }
        }
        public int PageNumber { get; set; }
        public long Surah_Id { get; set; }
        public long Aya_Number { get; set; }
        public string? Part_Name { get; set; }
        public Books_Part Part { get; set; }
        public string Search_Text { get; set; }
        public List<user_comments> CommentList { get; set; }
        public List<User_BookMarks> BookMarkList { get; set; }
        public List<user_notes> NoteAyaList { get; set; }
        public List<Books_Index> IndexList { get; set; }
        public List<user_text_colors> TextColorList { get; set; }
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name and does nothing when no handler is attached;
        /// callers pass literal names, so renaming a property means updating its string as well.
        /// </summary>
        public void OnPropertyChanged(string property)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }
    }
}
