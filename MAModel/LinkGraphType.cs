/*
 * Selects a link quantity to graph: x, y, position, velocity or acceleration.
 */
namespace MAModel
{
    public enum LinkGraphType
    {
        Xdir,

        Ydir,

        LinkPos,

        LinkVel,

        LinkAccl
    }
}
