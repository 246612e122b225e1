/*
 * Names the five motion profiles offered for a joint trajectory.
 */
namespace MAModel
{
    public enum JointTrajectory
    {
        Cycloidal,

        Linear,

        Cubic,

        Cosine,

        Quintic
    }
}
