/*
 * Bundles the current ayah, highlight, audio track and timing with lists of each, plus a type
 * value and a repeat count, in one mutable object.
 */
using System.Collections.Generic;

namespace MelroBex.UserControls
{
    public class TelawaStartEnd
    {
        public int TelawaStartEndType { get; set; }
        public Sqlite.DataModel.ayah_madina CurrentAyah { get; set; }
        public Sqlite.DataModel.highlights CurrentAyahImagMosahf { get; set; }
        public Sqlite.DataModel.audio_tracks CurrentAudioTrack { get; set; }
        /// <summary>
        /// The fields start as empty instances so callers can add items without null checks, while
        /// the Current properties start as null.
        /// </summary>
        public Sqlite.DataModel.audio_timing CurrentAyaTiming = new();
        public int CountRepeat { get; set; }
        public List<Sqlite.DataModel.ayah_madina> AyahList = new();
        public List<Sqlite.DataModel.highlights> AyahListImagMoshaf = new();
        public List<Sqlite.DataModel.audio_timing> AyaTimingList = new();
        public List<Sqlite.DataModel.audio_tracks> AudioTrackList = new();

    }
}
