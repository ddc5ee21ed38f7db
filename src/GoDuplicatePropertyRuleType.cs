/// <summary>
/// Three rules for duplicate properties; None is zero and the default.
/// </summary>
public enum GoDuplicatePropertyRuleType
{
    None,
    RemoveRunningProperty,
    DontAddCurrentProperty
}
