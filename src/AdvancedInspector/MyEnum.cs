namespace AdvancedInspector
{ 
    /// <summary>
    /// Used for inspector.
    /// </summary>
    public enum MyEnum
    {
        /// <summary>
        /// Powers of two without [Flags]. The default 0 matches no member.
        /// </summary>
        FirstValue = 1,
        SecondValue = 2,
        ThirdValue = 4,
        ForthValue = 8
    }
}
