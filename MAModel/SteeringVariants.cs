/*
 * Names the two steering variants, Ackermann and Davis.
 */
namespace MAModel
{
    public enum SteeringVariants
    {
        AckermannSteering,

        DavisSteering
    }
}
