namespace MAModel
{
    /// <summary>
    /// A coordinate frame of a component or joint; its place is the inherited Transf.
    /// </summary>
    public class MACoordSys : MA3DObject
    {
    }
}
