/*
 * Holds a single settable flow value, the item type FireFlowRangeElementManager manages.
 */
namespace WaterObjects.Net.EPSFireFlow.Domain
{
  public class FireFlowRangeElement
  {
    #region Construction
    public FireFlowRangeElement(double flow)
    {
      Flow = flow;
    }
    #endregion

    #region Public Members

    public double Flow { get; set; }

    #endregion
  }
}
