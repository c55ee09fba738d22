// Stand-in for the OneSignal push SDK (global namespace): OneSignalWrapper.Init() and
// OneSignal.GetPermissionSubscriptionState(). There is no
// push service here, so the device is never subscribed: subscribed false, userId and pushToken null.
public static class OneSignal
{
	public static OSPermissionSubscriptionState GetPermissionSubscriptionState()
	{
		return new OSPermissionSubscriptionState();
	}
}

public class OSPermissionSubscriptionState
{
	public OSSubscriptionState subscriptionStatus = new OSSubscriptionState();
}

public class OSSubscriptionState
{
	public bool subscribed;
	public string userId;
	public string pushToken;
}

public static class OneSignalWrapper
{
	// There is no push service to start.
	public static void Init()
	{
	}
}
