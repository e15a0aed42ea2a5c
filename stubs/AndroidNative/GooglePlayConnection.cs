// Stand-in for the Android-native plugin (Google Play sign-in): not the plugin, not Google Play,
// and not the real product. Connect signs in at once and reports success.
using System;

public enum GPConnectionState
{
    STATE_DISCONNECTED,
    STATE_CONNECTED
}

/// <summary>The outcome of a sign-in.</summary>
public class GooglePlayConnectionResult
{
    public GooglePlayConnectionResult(bool isSuccess)
    {
        IsSuccess = isSuccess;
    }

    public bool IsSuccess { get; private set; }
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    public static Action<GooglePlayConnectionResult> ActionConnectionResultReceived = delegate { };

    /// <summary>Disconnected until Connect is called.</summary>
    public static GPConnectionState State { get; private set; }

    /// <summary>Signs in: State becomes connected, then ActionConnectionResultReceived reports success.</summary>
    public void Connect()
    {
        State = GPConnectionState.STATE_CONNECTED;
        ActionConnectionResultReceived(new GooglePlayConnectionResult(true));
    }
}
