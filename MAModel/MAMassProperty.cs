namespace MAModel
{
    /// <summary>
    /// Mass data of a part. A part only holds it; nothing reads a member yet.
    /// </summary>
    public class MAMassProperty
    {
    }
}
