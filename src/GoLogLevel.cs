/// <summary>
/// Log levels in rising order, None through Error, numbered zero to three.
/// </summary>
public enum GoLogLevel
{
    None,
    Info,
    Warn,
    Error
}
