/*
 * Mutable two-component vector used for link positions, velocities and accelerations; the
 * parameterless constructor leaves both components at 0.
 */
namespace MAModel 
{
    public class MAVector 
    {
       
        double x;
        double y;
        /// <summary>
        /// Constructor
        /// </summary>
        public MAVector()
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MAVector(double _x, double _y)
        {
            x = _x;
            y = _y;
        }

        public double X
        {
            get { return x; }
            set { x = value; }
        }

        public double Y
        {
            get { return y; }
            set { y = value; }
        }
    }
}
