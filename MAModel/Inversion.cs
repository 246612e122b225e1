/*
 * Names four inversions, First through Fourth, in declaration order.
 */
namespace MAModel
{
    public enum Inversion
    {
        First,

        Second,

        Third,

        Fourth
    }
}
