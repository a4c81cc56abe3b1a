/*
 * Bundles the saved state for one undo step. Each constructor fills one of six detail fields and
 * leaves the rest null, and EventDetails reads the field matching the kind of object being
 * restored.
 */
using UnityEngine;

public class ExtraInfo {

	public PillarInfo			pillarInfo;
	public WallInfo				wallInfo;
	public RoomInfo				roomInfo;
	public ProductInfo			productInfo;
	public WallOpeningInfo		wallOpeningInfo;
	public WallOpeningEndInfo	wallopeningEndInfo;

	public ExtraInfo()
	{
	}

	public ExtraInfo(WallInfo wallDetails)
	{
		wallInfo = wallDetails;
	}

	public ExtraInfo(PillarInfo pillarDetails)
	{
		pillarInfo = pillarDetails;
	}

	public ExtraInfo(RoomInfo roomDetails)
	{
		roomInfo = roomDetails;
	}

	public ExtraInfo(ProductInfo productDetails)
	{
		productInfo = productDetails;
	}


	public ExtraInfo(WallOpeningInfo openingDetails)
	{
		wallOpeningInfo = openingDetails;
	}
	public ExtraInfo(WallOpeningEndInfo openingDetails)
	{
		wallopeningEndInfo = openingDetails;
	}
}
