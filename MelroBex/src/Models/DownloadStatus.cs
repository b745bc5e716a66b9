namespace MelroBex.Models
{
    /// <summary>
    /// State of a download item. none is 0, the value of an item whose status was never set.
    /// </summary>
    public enum DownloadStatus
    {
        none = 0,
        waiting,
        inprogress,
        paused,
        stopped,
        cancled,
        failed,
        downloaded,
        notdownloaded,
        not_start
    }
}
