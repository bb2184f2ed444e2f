// Kinds of play-log lines (PLog).
public enum LogType
{
    OTHER,
    BUY,
}
