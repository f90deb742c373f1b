// Stand-in for the store billing library's Purchase record (the Android billing plug-in is not here).
// Only what the app reads: a one-line description of the purchase for its log.
public class Purchase
{
	public string sku;
	public string orderId;

	public string toSimpleLine()
	{
		return "sku=" + sku + ", orderId=" + orderId;
	}
}
