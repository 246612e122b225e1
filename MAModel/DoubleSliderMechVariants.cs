/*
 * Sets up a preset double-slider mechanism. The chosen variant sets the default lengths and the
 * variantType code, which selects shapes and motion formulas. The inherited parts and joints are
 * then rebuilt, and UpdateMechanism computes shapes and simulation data from those values.
 */
using MAGeometry;
using OpenTK;

namespace MAModel
{
    public class DoubleSliderMechVariants : DoubleSliderMechanism
    {
        DoubleSliderVariants variant;

        public DoubleSliderMechVariants()
        {
        }

        public DoubleSliderMechVariants(DoubleSliderVariants _variant)
        {
            variant = _variant;
            name = _variant.ToString();
            dof = 1;
            SetDefaultValues();
            // Lengths are set first because UpdateMechanism reads them. The base constructor has
            // already built one set of parts, and this call swaps in new ones before the update.
            PopulateLinksAndJoints(); //Links and joints for double slider mechanism
            inputJoint = joint1;
            UpdateMechanism();
        }

        public void SetDefaultValues()
        {
            //dimensions
            SetValues();
        }

        void SetValues()
        {
            //dimensions of link lengths
            switch (variant)
            {
                case DoubleSliderVariants.EllipticalTrammel:
                    length1 = 0.14;
                    length2 = 0.14;
                    length3 = 0.14;
                    variantType = 1;
                    break;
                case DoubleSliderVariants.ScotchYoke:
                    // ScotchYoke: length1 is 0.1, so length2 = length3 = 0.2, drawn as 100 and 200
                    // shape units.
                    length1 = 100.0 / 1000;
                    length2 = (2 * length1);
                    length3 = (2 * length1);
                    variantType = 2;
                    break;
                case DoubleSliderVariants.OldhamsCoupling:
                    length1 = 1.0 / 100;
                    variantType = 3;
                    break;
            }

        }
    }
}
