// Stand-in for the Xam.Plugin.Connectivity plugin (not served by any registry here): the phone is always connected.
using System;

namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        bool IsConnected { get; }
    }
}

namespace Plugin.Connectivity
{
    using Plugin.Connectivity.Abstractions;

    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; } = new Connectivity();

        class Connectivity : IConnectivity
        {
            public bool IsConnected => true;
        }
    }
}
