/// <summary>
/// Contract for any object exposing a read-only property name string.
/// </summary>
public interface IGenericProperty
{
    string propertyName { get; }
}
