// Stand-in for the app store's billing, which is not rebuilt: every purchase answers unpaid,
// unless a test's own call sets paid.
public static class AppStore
{
	public static bool paid;

	public static bool Purchase(string productId)
	{
		return paid;
	}
}
