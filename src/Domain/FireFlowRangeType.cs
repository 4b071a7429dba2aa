/*
 * Two choices for a fire-flow range: Range or UserDefined.
 */
namespace WaterObjects.Net.EPSFireFlow.Domain
{
    public enum FireFlowRangeType
    {
        Range,
        UserDefined,
	}
}
