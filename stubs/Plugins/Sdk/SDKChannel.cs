// Stand-in for the SDK's channel list: the channel the game names.
public enum SDKChannel
{
    BAIDU13744,
}
