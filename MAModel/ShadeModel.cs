/*
 * Names three rendering modes: flat shading, smooth shading and wireframe.
 */
namespace MAModel
{
    public enum ShadeModel
    {
        Flat,
        Smooth,
        Wireframe
    }
}
