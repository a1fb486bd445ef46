// Phone stand-in (plays the Android platform): the UI thread. One thread runs a queue of work items;
// its SynchronizationContext posts back onto the queue, so the app's async code continues there.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PhoneHost
{
    sealed class MainThread : IDisposable
    {
        readonly Queue<Action> queue = new Queue<Action>();
        readonly Thread thread;
        readonly Action<Exception> onCrash;
        readonly Action afterItem;
        bool running;
        bool stopped;

        public MainThread(Action<Exception> onCrash, Action afterItem, string culture)
        {
            this.onCrash = onCrash;
            this.afterItem = afterItem;
            // The phone's language and region (Phone.Culture).
            thread = new Thread(Loop) { IsBackground = true, Name = "main", CurrentCulture = new System.Globalization.CultureInfo(culture), CurrentUICulture = new System.Globalization.CultureInfo(culture) };
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        /// <summary>No work item queued or running.</summary>
        public bool IsIdle { get { lock (queue) return queue.Count == 0 && !running; } }

        public bool Stopped => stopped;

        public void Post(Action action)
        {
            lock (queue)
            {
                if (stopped) return;
                queue.Enqueue(action);
                Monitor.Pulse(queue);
            }
        }

        /// <summary>Runs the action on the main thread and waits for it (bounded).</summary>
        public void Invoke(Action action, int timeoutMs = 60000)
        {
            if (IsCurrent) { action(); return; }
            Exception error = null;
            using var done = new ManualResetEventSlim();
            Post(() =>
            {
                try { action(); }
                catch (Exception ex) { error = ex; }
                finally { done.Set(); }
            });
            if (!done.Wait(timeoutMs))
                throw new TimeoutException("the main thread did not answer in time");
            if (error != null) throw new AggregateException(error);
        }

        void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new MainContext(this));
            while (true)
            {
                Action item;
                lock (queue)
                {
                    running = false;
                    while (queue.Count == 0 && !stopped) Monitor.Wait(queue);
                    if (stopped) return;
                    item = queue.Dequeue();
                    running = true;
                }
                // An exception from a work item is passed to onCrash and the loop goes on, whereas
                // on Android an unhandled exception on the UI thread ends the process.
                try { item(); }
                catch (Exception ex) { onCrash(ex); }
                if (stopped) return;
                try { afterItem(); }
                catch (Exception ex) { onCrash(ex); }
            }
        }

        public void Stop()
        {
            lock (queue)
            {
                stopped = true;
                queue.Clear();
                running = false;
                Monitor.PulseAll(queue);
            }
        }

        public void Dispose() => Stop();

        sealed class MainContext : SynchronizationContext
        {
            readonly MainThread main;
            public MainContext(MainThread main) { this.main = main; }
            public override void Post(SendOrPostCallback d, object state) => main.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state) => main.Invoke(() => d(state));
            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
