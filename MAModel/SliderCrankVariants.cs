/*
 * Names the slider-crank variants: Normal and ScottRussel.
 */
namespace MAModel
{
    public enum SliderCrankVariants
    {
        Normal,

        ScottRussel
    }
}
