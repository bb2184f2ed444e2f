// Stand-in for the payment SDK's pay ways.
public enum PayWay
{
    IOS,
    ANDROID,
}
