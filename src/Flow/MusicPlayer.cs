public static class MusicPlayer
{
    public static bool enable_play = true;
}
