/*
 * An enum of four directions; declaration order fixes each one's int value.
 */
namespace Obj
{
    public enum Direction
    {
        up,
        down,
        left,
        right
    }
}
