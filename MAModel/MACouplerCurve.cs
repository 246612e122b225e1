namespace MAModel
{
    /// <summary>
    /// The coupler curve of an assembly. An assembly only holds it; the traced points themselves
    /// are in MAGlobalClass.TracePointList.
    /// </summary>
    public class MACouplerCurve
    {
    }
}
