/*
 * Five named integer values, numbered zero through four in order.
 */
namespace AdvancedInspector
{
    public enum MyCollectionEnum
    {
        ZeroValue = 0,
        FirstValue = 1,
        SecondValue = 2,
        ThirdValue = 3,
        ForthValue = 4
    }
}
