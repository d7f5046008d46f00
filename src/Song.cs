namespace Music_Store_WPF_Mockup_New
{
    /// <summary>
    /// One song of the library. The search result columns bind to these properties by name.
    /// </summary>
    public class Song
    {
        public string Title { get; private set; }
        public string Artist { get; private set; }
        public int Size { get; private set; }
        public string Time { get; private set; }
        public string Type { get; private set; }
        public int Bitrate { get; private set; }

        public Song(string title, string artist, int size, string time, string type, int bitrate)
        {
            Title = title;
            Artist = artist;
            Size = size;
            Time = time;
            Type = type;
            Bitrate = bitrate;
        }
    }
}
