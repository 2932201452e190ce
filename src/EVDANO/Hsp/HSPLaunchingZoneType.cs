namespace EVDANO.Hsp
{
    /// <summary>
    /// The zones a game launches against.
    /// </summary>
    public enum HSPLaunchingZoneType
    {
        TEST,
        REAL
    }
}
