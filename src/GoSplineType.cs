/// <summary>
/// Four spline kinds: straight line, quadratic and cubic Bezier, Catmull-Rom.
/// </summary>
public enum GoSplineType
{
    StraightLine,
    QuadraticBezier,
    CubicBezier,
    CatmullRom
}
