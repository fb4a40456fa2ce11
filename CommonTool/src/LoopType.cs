/*
 * Explicit values 0 to 4; NONE is 0, so an unset LoopType reads as NONE.
 */
namespace CommonTool
{
    /** 类型 */
    public enum LoopType
    {
        NONE = 0,
        ALL = 1,
        SECTION = 2,
        SINGLE = 3,
        ONE = 4,
    }
}
