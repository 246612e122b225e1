/*
 * Lists the ten top-level mechanism families, from four-bar through cam and gear mechanisms.
 */
namespace MAModel
{
    public enum MainMechanisms
    {
        Fourbar,

        SliderCrank,

        DoubleSlider,

        SteeringMechanism,

        WiperMechanism,

        WhitworthQuickReturn,

        FourbarQuickReturn,

        Pantograph,

        CamMechanism,

        GearMechanism
    }
}
