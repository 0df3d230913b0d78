/*
 * Checks that TimerController calls doWork from its timer and passes an exception thrown there to
 * handleException. The second run throws, so once handleException signals Done, doWork has run at
 * least twice on the timer.
 */
using System;
using System.Threading;
using SyviTor.Controllers;
using Xunit;

namespace SyviTor.Tests
{
    public class TimerControllerTests
    {
        class FailingController : TimerController
        {
            public int Runs;
            public Exception Handled;
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            public FailingController() : base(10, 20) { }
            protected override void doWork(object state)
            {
                // Interlocked because timer callbacks can run on different threads at once; only
                // the run that raises the count to 2 throws.
                if (Interlocked.Increment(ref Runs) == 2)
                    throw new InvalidOperationException("second run");
            }
            protected override void handleException(Exception e)
            {
                Handled = e;
                Done.Set();
            }
        }

        [Fact]
        public void DoWorkRunsOnTheTimerAndItsExceptionReachesHandleException()
        {
            var controller = new FailingController();
            controller.Start();
            // Fails if no exception reaches handleException within five seconds.
            Assert.True(controller.Done.WaitOne(5000));
            controller.Stop();
            Assert.Equal("second run", controller.Handled.Message);
        }
    }
}
