/*
 * Base type for drawable model objects. It holds two 4x4 double-precision matrices, an integer
 * call-list ID and a show flag, each a plain field behind a matching property, with no logic of
 * its own. Populate3DModel is a virtual no-op that derived types override to build their 3D data.
 */
using OpenTK;

namespace MAModel
{
    public class MA3DObject : MAObject 
    {
        #region Variables
        protected Matrix4d transf;
        protected Matrix4d transF;
        protected int callListID;

        /// <summary>
        /// Set to draw the object or not. Forexample draw a link or not.
        /// </summary>
        protected bool show;
        #endregion

        #region Properties
        public Matrix4d Transf
        {
            get
            {
                return transf;
            }
            set
            {
                transf = value;
            }
        }
        public Matrix4d TransF
        {
            get
            {
                return transF;
            }
            set
            {
                transF = value;
            }
        }
        public int CallListID
        {
            get
            {
                return callListID;
            }
            set
            {
                callListID = value;
            }
        }
        public bool Show
        {
            get
            {
                return show;
            }
            set
            {
                show = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Does nothing here; MAAssembly overrides it to forward the call to each of its parts in
        /// turn.
        /// </summary>
        public virtual void Populate3DModel()
        {}
        #endregion
    }
}
