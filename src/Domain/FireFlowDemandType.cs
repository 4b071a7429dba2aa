/*
 * Two choices for fire-flow demand: add to, or replace, baseline.
 */
namespace WaterObjects.Net.EPSFireFlow.Domain
{
    public enum FireFlowDemandType
    {
        AddToBaseline,
        ReplaceBaseline,
	}
}
