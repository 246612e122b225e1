/*
 * Builds a one-degree-of-freedom cam mechanism in one of two follower variants, names it after the
 * variant, and maps that variant to the integer variantType before building links and joints and
 * running UpdateMechanism.
 */
namespace MAModel
{
    public enum CamMechanismVariant
    {
        FlatFaceFollower,

        KnifeEdgeFollower,

    }
    public class CamMechanismVariants : CamMechanism
    {
        private CamMechanismVariant variant;

        public CamMechanismVariants()
        {
        }


        /// <summary>
        /// variant is assigned before SetDefaultValues because SetValues switches on it; the
        /// parameterless constructor leaves it at FlatFaceFollower, the enum's zero value.
        /// </summary>
        public CamMechanismVariants(CamMechanismVariant _variant)
        {
            variant = _variant;
            name = _variant.ToString();
            dof = 1;
            SetDefaultValues();
            PopulateLinksAndJoints();
            inputJoint = joint1;
            UpdateMechanism();
        }

        public void SetDefaultValues()
        {
            SetValues();
        }

        /// <summary>
        /// FlatFaceFollower sets variantType 1 and KnifeEdgeFollower sets 2; any other value leaves
        /// variantType unchanged.
        /// </summary>
        private void SetValues()
        {
            switch (variant)
            {
                case CamMechanismVariant.FlatFaceFollower:
                    {
                        variantType = 1;
                        break;
                    }
                case CamMechanismVariant.KnifeEdgeFollower:
                    {
                        variantType = 2;
                        break;
                    }
                default:
                    break;
            }
        }
    }
}
