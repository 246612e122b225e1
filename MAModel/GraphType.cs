/*
 * Names the graph kinds: link graph, joint graph and a special kind.
 */
namespace MAModel
{
    public enum GraphType
    {
        LinkGraph,

        JointGraph,

        Special
    }
}
