// Phone stand-in: counts the HTTP requests in flight (HttpClient's diagnostic events), so the phone can wait
// for the app to settle after each command.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace PhoneHost
{
    sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        const string RequestEvent = "System.Net.Http.Request";
        const string ResponseEvent = "System.Net.Http.Response";
        static int inFlight;
        static int started;

        /// <summary>Requests sent and not answered yet (every HttpClient of this process).</summary>
        public static int InFlight => Volatile.Read(ref inFlight);

        public static void Ensure()
        {
            if (Interlocked.Exchange(ref started, 1) == 0)
                DiagnosticListener.AllListeners.Subscribe(new HttpWatch());
        }

        void IObserver<DiagnosticListener>.OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
                listener.Subscribe(this, name => name == RequestEvent || name == ResponseEvent);
        }

        void IObserver<KeyValuePair<string, object>>.OnNext(KeyValuePair<string, object> e)
        {
            if (e.Key == RequestEvent) Interlocked.Increment(ref inFlight);
            else if (e.Key == ResponseEvent && Interlocked.Decrement(ref inFlight) < 0) Interlocked.Exchange(ref inFlight, 0);
        }

        void IObserver<DiagnosticListener>.OnCompleted() { }
        void IObserver<DiagnosticListener>.OnError(Exception error) { }
        void IObserver<KeyValuePair<string, object>>.OnCompleted() { }
        void IObserver<KeyValuePair<string, object>>.OnError(Exception error) { }
    }
}
