/*
 * Adds a settable list of MACoordSys frames to the drawable base type. The list is null until it
 * is assigned.
 */
using System.Collections.Generic;

using OpenTK;

namespace MAModel
{
    public class MAComponent : MA3DObject 
    {
        #region Variables
        protected List<MACoordSys> coordSysList;
        #endregion

        #region Properties
        public List<MACoordSys> CoordSysList
        {
            get
            {
                return coordSysList;
            }
            set
            {
                coordSysList = value;
            }
        }
        #endregion        
    }
}
