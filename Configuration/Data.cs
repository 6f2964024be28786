namespace Configuration
{
    /// <summary>
    /// Names are matched as text against the "type" column of the filter graph, so renaming a
    /// member breaks lookups in saved filter files.
    /// </summary>
    public enum FilterMediaType
    {
        Mpeg1Video,
        Mpeg2Video,
        MpegAudio,
        AC3Audio,
        DTSAudio,
        PCMAudio,
        unknown
    } ;
    /// <summary>
    /// Tells the frame collection how the frame need to be converted when the 
    /// use RAW files.
    /// </summary>
    public enum ConversionType
    {
        RGB24 = 1,
        RGB32 = 2,
        YV12 = 3
    } ;
}
