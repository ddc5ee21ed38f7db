/// <summary>
/// Two smoothing methods, Lerp or Slerp; Lerp is the zero default.
/// </summary>
public enum GoSmoothingType
{
    Lerp,
    Slerp
}
