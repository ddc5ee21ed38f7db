/*
 * Seven value ranges an input may report, from None to Everything.
 */
namespace InControl
{
	public enum InputRangeType
	{
		None,
		MinusOneToOne,
		ZeroToOne,
		ZeroToMinusOne,
		ZeroToNegativeInfinity,
		ZeroToPositiveInfinity,
		Everything
	}
}
