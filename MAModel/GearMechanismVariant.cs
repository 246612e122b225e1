/*
 * Names the two gear-train variants, simple and compound.
 */
namespace MAModel
{
    public enum GearMechanismVariant
    {
        SimpleGearTrain,

        CompoundGearTrain,
    }
}
