namespace tormenex.Util
{
    /// <summary>
    /// How the class selection dropdown of a ClassTypeConstraintAttribute groups its types.
    /// </summary>
    public enum ClassGrouping
    {
        ByNamespaceFlat
    }
}
