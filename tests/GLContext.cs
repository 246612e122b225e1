/*
 * Runs each test body on one dedicated STA thread that creates an OpenTK GameWindow and keeps its
 * context current. Bodies are handed over through a blocking queue, and the caller waits for each
 * to finish. An xUnit collection fixture shares a single instance among every test class in the
 * "GL" collection.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;
using OpenTK;
using Xunit;

namespace MechanismKinematics.Tests
{
    /// <summary>
    /// One thread that holds a current OpenGL context (an OpenTK GameWindow) and runs every test
    /// body, since mechanism constructors compile display lists and windows stay on one thread.
    /// </summary>
    public class GLContext : IDisposable
    {
        /// <summary>
        /// Filled by Run on test threads and drained only by the worker thread.
        /// </summary>
        private readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        private readonly Thread thread;

        /// <summary>
        /// Assigned on the worker thread when it starts.
        /// </summary>
        public GameWindow View { get; private set; }

        public GLContext()
        {
            thread = new Thread(() =>
            {
                using (View = new GameWindow(400, 400))
                {
                    View.MakeCurrent();
                    foreach (Action _action in work.GetConsumingEnumerable())
                    {
                        _action();
                    }
                }
            });
            // The apartment state can be set only before the thread starts.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public void Run(Action _test)
        {
            // Written by the worker and read only after _done is set.
            Exception _error = null;
            using (ManualResetEventSlim _done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { _test(); }
                    catch (Exception _exception) { _error = _exception; }
                    finally { _done.Set(); }
                });
                // Blocks until the body has run, so Run behaves synchronously for the test.
                _done.Wait();
            }
            if (_error != null)
            {
                // Rethrown with its original stack trace, so xUnit reports the failing assertion's
                // location.
                ExceptionDispatchInfo.Capture(_error).Throw();
            }
        }

        public void Dispose()
        {
            // Ends the consuming loop once queued work is done. Join then waits for the window to
            // be disposed on its own thread.
            work.CompleteAdding();
            thread.Join();
        }
    }

    [CollectionDefinition("GL")]
    public class GLCollection : ICollectionFixture<GLContext>
    {
    }
}
