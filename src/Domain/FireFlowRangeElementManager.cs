/*
 * Manages a list of FireFlowRangeElement items, exposed through one Flow field in GPM under the
 * "flow" unit key. NewElement builds each item from an optional double argument, and
 * SetDefaultValues leaves items unchanged.
 */
using System;
using Syrofen.Support.Support;
using Syrofen.Support.Units;
using Syrofen.Framework.Manager;
using Syrofen.Framework.Support;

namespace WaterObjects.Net.EPSFireFlow.Domain
{
  public class FireFlowRangeElementManager : SelectableObjectListManagerBase
  {
    #region Construction
    public FireFlowRangeElementManager()
    {
      InitializeFields();
    }
    #endregion

    #region Public Members

    public override FieldCollection SupportedFields()
    {
      return Fields;
    }

    public override Type ElementType
    {
      get { return typeof(FireFlowRangeElement); }
    }

    protected override object NewElement(object[] aarrayArgs)
    {
      // Only one boxed double is accepted. Anything else falls through to a flow of 0.0, such as
      // null, two arguments, or a boxed int 5.
      if (aarrayArgs != null && aarrayArgs.Length == 1 && aarrayArgs[0] is double)
      {
        return new FireFlowRangeElement((double)aarrayArgs[0]);
      }

      return new FireFlowRangeElement(0.0);
    }

    protected override void SetDefaultValues(int aiPosition)
    {
      return;
    }

    #endregion

    #region Private Members


    private void InitializeFields()
    {
      if (Fields == null)
      {
        // No name map is kept here, so the Flow field is reachable only through SupportedFields.
        Fields = new FieldCollection();

        IAttributeDefinition attributeDefinition;
        IField field;
        attributeDefinition = new DisconnectedAttributeDefinition("Flow", typeof(double), "flow", Unit.GPM, ChoiceValidaterFactory.Current.None(), "FireFlowRangeFlowLabel", string.Empty, string.Empty, 0.0);
        field = new ObjectListAttributeModel(attributeDefinition, this, "Flow");
        Fields.Add(field);

      }
    }

    #endregion

    private FieldCollection Fields { get; set; }
  }
}
