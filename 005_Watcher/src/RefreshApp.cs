namespace Watcher
{
    /// <summary>Rebuilds the media list once; the converter starts it from its own folder.</summary>
    public static class RefreshApp
    {
        public static void Main()
        {
            AudioFileWatcher.Refresh();
        }
    }
}
