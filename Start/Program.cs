using System;
using System.Windows.Forms;
using OpenTK;
using OpenTK.Graphics;

namespace MechanismKinematics
{
    static class Program
    {
        /// <summary>
        /// The 3D view's window makes the OpenGL context current before the main window builds
        /// any mechanism, since mechanism constructors compile display lists.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            using (GameWindow _view = new GameWindow(640, 480, GraphicsMode.Default, "3D Model"))
            {
                _view.MakeCurrent();
                _view.Visible = true;
                Application.Run(new MainWindow(_view));
            }
        }
    }
}
