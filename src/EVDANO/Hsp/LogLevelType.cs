namespace EVDANO.Hsp
{
    /// <summary>
    /// The levels of log output; each level admits itself and the levels after it.
    /// </summary>
    public enum LogLevelType
    {
        DEBUG,
        INFO,
        WARN,
        ERROR
    }
}
