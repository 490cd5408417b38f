// Device stand-in for the phone's main (UI) thread: one dedicated thread with its own SynchronizationContext.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Android.StandIn
{
    public static class MainThread
    {
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static Thread thread;
        static int busy;

        /// <summary>Called when the queue runs empty (the device refreshes what it shows).</summary>
        public static Action Idle;

        public static bool IsMainThread => Thread.CurrentThread == thread;
        public static DateTime LastWork { get; private set; } = DateTime.UtcNow;

        public static void Start()
        {
            if (thread != null) return;
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
            Android.DeviceState.RunOnUi = Post;
        }

        static void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new Context());
            foreach (var action in queue.GetConsumingEnumerable())
            {
                Interlocked.Increment(ref busy);
                try { action(); }
                catch (Exception e) { Console.Error.WriteLine("main thread: " + e); }
                finally { Interlocked.Decrement(ref busy); LastWork = DateTime.UtcNow; }
                if (queue.Count == 0 && Idle != null)
                {
                    try { Idle(); } catch (Exception e) { Console.Error.WriteLine("main thread: " + e); }
                }
            }
        }

        public static void Post(Action action) => queue.Add(action);

        /// <summary>Runs the function on the main thread and waits for its result.</summary>
        public static T Run<T>(Func<T> func)
        {
            if (IsMainThread) return func();
            T result = default;
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() => { try { result = func(); } catch (Exception e) { error = e; } finally { done.Set(); } });
                done.Wait();
            }
            if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            return result;
        }

        public static void Run(Action action) => Run(() => { action(); return 0; });

        /// <summary>Waits until the main thread has had nothing to do for quietMs (at most maxMs).</summary>
        public static void Settle(int quietMs = 150, int maxMs = 3000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(maxMs);
            while (DateTime.UtcNow < end)
            {
                if (queue.Count == 0 && busy == 0 && (DateTime.UtcNow - LastWork).TotalMilliseconds >= quietMs) return;
                Thread.Sleep(20);
            }
        }

        class Context : SynchronizationContext
        {
            /// <summary>
            /// Post queues the callback onto the one main thread, where the base
            /// SynchronizationContext.Post queues it to the thread pool.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => MainThread.Post(() => d(state));
            /// <summary>
            /// Send runs the callback on the main thread and blocks the caller until it has
            /// finished, where the base SynchronizationContext.Send runs it at once on the calling
            /// thread.
            /// </summary>
            public override void Send(SendOrPostCallback d, object state) => MainThread.Run(() => d(state));
            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
