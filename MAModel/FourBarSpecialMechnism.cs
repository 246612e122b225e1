namespace MAModel
{

    public enum FourBarVariants
    {
        Normal,

        WattsLinkage,

        ChebyshevsLinkage,

        /// <summary>
        /// //Robert’s linkage gives only one loop instead of three loops
        /// and also it produces a near straight line motion for a longer
        /// part of the output link’s movement.
        /// </summary>
        RobertsLinkage,

        /// <summary>
        /// This will give the best straight line motion when the coupler and
        /// the rocker are equal, 2.5 times the crank, and the ground is twice the crank
        /// </summary>
        HoekensLinkage,

        /// <summary>
        /// This linkage is considered a globoidal cam type of 
        /// mechanism, meaning it is a spherical mechanism. This
        /// linkage is one of the two special cases for 4-bar linkage
        /// that guarantees 360° rotation of the input and output members.
        /// </summary>
        EvansLinkage
    }

    public class FourBarSpecialMechnism : FourBarMechanism
    {

        private FourBarVariants variant;

        public FourBarSpecialMechnism()
        {
        }

        /// <summary>
        /// The variant fixes the link proportions. The first inversion is used, and joint 1 is the
        /// input.
        /// </summary>
        public FourBarSpecialMechnism(FourBarVariants _variant)
        {
            variant = _variant;
            name = _variant.ToString();
            dof = 1;
            SetDefaultValues();
            PopulateLinksAndJoints();
            inversion = Inversion.First;
            inputJoint = joint1;
            UpdateMechanism();
        }


        /// <summary>
        /// Every length is scaled from length3 = 0.1. For example, Watts gives length2 = length4 =
        /// 0.2, length1 = 0.4 and length5 = length6 = 0.05.
        /// </summary>
        public void SetDefaultValues()
        {
            length3 = 0.1;
            SetValues();
            UpdateMechanism();
        }

        /// <summary>
        /// Normal, and any unlisted value, changes nothing here, so earlier lengths and config stay
        /// as they were. config is set to +1 or −1 to pick the assembly branch.
        /// </summary>
        private void SetValues()
        {
            switch (variant)
            {
                case FourBarVariants.WattsLinkage:
                    {
                        length2 = length4 = 2 * length3;
                        length1 = 4 * length3;
                        length5 = length6 = 0.5 * length3;
                        config = 1;
                        break;
                    }
                case FourBarVariants.ChebyshevsLinkage:
                    {
                        length2 = length4 = 2.5 * length3;
                        length1 = 2 * length3;
                        length5 = length6 = 0.5 * length3;
                        config = -1;
                        break;
                    }
                case FourBarVariants.RobertsLinkage:
                    {
                        length2 = length4 = length3;
                        length1 = 2 * length3;
                        length5 = length6 = length3;
                        config = -1;
                        break;
                    }
                case FourBarVariants.HoekensLinkage:
                    {
                        length2 = 0.4 * length3;
                        length4 = length3;
                        length1 = 0.8 * length3;
                        length5 = 2 * length3;
                        length6 = length3;
                        config = -1;
                        break;
                    }
                case FourBarVariants.EvansLinkage:
                    {
                        length2 = length4 = length3;
                        length1 = 1.5 * length3;
                        length5 = 2 * length3;
                        length6 = length3;
                        config = 1;
                        break;
                    }
                default:
                    break;
            }
        }


    }
}
