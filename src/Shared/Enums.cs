/*
 * Single-member enums for graph, group, placement, slice and totals types, each holding only the
 * value listed.
 */
namespace GARRETRA.OCT.UI.Shared
{
	public enum CubeGraphType
	{
		ThreeDee
	}

	public enum CubeGraphGroupType
	{
		Cross
	}

	public enum GroupPlacementType
	{
		Side
	}
}

namespace GARRETRA.OCT.CubeData
{
	public enum SliceType
	{
		ReturnDisplayedCrossaxes
	}
}

namespace GARRETRA.OCT.Metadata
{
	public enum TotalsTypeEnum
	{
		SUM
	}
}
