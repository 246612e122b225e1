/*
 * Names the four camera views: Iso, Front, Top and Right.
 */
namespace MAModel
{
    public enum LookAtView
    {
        Iso,

        Front,

        Top,

        Right
    }
}
