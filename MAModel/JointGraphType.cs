/*
 * Selects which joint quantity to graph: value, velocity or acceleration.
 */
namespace MAModel
{
    public enum JointGraphType
    {
        JointValue,

        JointVel,

        JointAccl
    }
}
