using System;

namespace QUAVORIX.Messaging;

/// <summary>
/// Tells on which platform the messaging runs. On Android (Mono for Android) the big messages are logged shorter.
/// </summary>
public static class PlatformHelper
{
    /// <summary>
    /// True when the Mono for Android runtime (assembly Mono.Android) is loaded in the process.
    /// </summary>
    public static readonly Lazy<bool> IsMonoDroid = new Lazy<bool>(() => Type.GetType("Android.OS.Build, Mono.Android", false) != null);
}
