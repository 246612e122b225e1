/*
 * Names the double-slider variants: elliptical trammel, Scotch yoke and Oldham's coupling.
 */
namespace MAModel
{
    public enum DoubleSliderVariants
    {
        EllipticalTrammel,

        ScotchYoke,

        OldhamsCoupling,
    }
}
