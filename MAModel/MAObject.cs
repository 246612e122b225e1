/*
 * Abstract root of the model types, giving each object a settable name; SliderMechanism picks link
 * shapes by it.
 */
namespace MAModel
{
    public abstract class MAObject
    {
        #region Variables
        protected string name;
        #endregion
        #region Properties
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        #endregion
    }
}
