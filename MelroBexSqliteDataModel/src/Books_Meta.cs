/*
 * A name/value pair for one book, received in the "meta" list of Books; with no attributes, its
 * properties bind to JSON keys by name.
 */
using Newtonsoft.Json;
using System.Text.Json.Serialization;

namespace MelroBex.Sqlite.DataModel
{
    public class Books_Meta
    {
        #region  Temp varible to get API repsone

        public long Id { get; set; }

        public long Book_Id { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }
        #endregion
    }
}
