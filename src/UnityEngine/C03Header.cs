/*
 * Parses a C03 response, keeping the body's coupon_summary node and the coupon elements under
 * coupon_list for callers to read through two properties.
 */
namespace UnityEngine
{
using System.Xml;

public class C03Header : NewHeader
{
	private XmlNode couponSummaryNode;
	private XmlNodeList couponNodeList;

	override protected string packetName
	{
		get{ return "C03"; }
	}

	override
	public void fromXml(string xml)
	{
		// Base parsing runs first, and body and reader are used only after it. Fields are assigned
		// only when found, so missing nodes keep their earlier values.
		base.fromXml(xml);
		if (body != null)
		{
			couponSummaryNode = reader.getSubNode(body, "coupon_summary");
			XmlNode couponListNode = reader.getSubNode(body, "coupon_list");
			if (couponListNode != null)
			{
				couponNodeList = reader.getNodeList(couponListNode, "coupon");
			}
		}
	}

	public XmlNode CouponSummaryNode
	{
		get{ return couponSummaryNode; }
	}

	public XmlNodeList CouponNodeList
	{
		get{ return couponNodeList; }
	}
}
}
