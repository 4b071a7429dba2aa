/*
 * Defines one pressure column of the results table, tied to one index of each row's
 * PressureVsFlows entries. A row's value is the Value of the entry at ColumnIndex. The header uses
 * that entry's Key in row 0, formatted as a flow from GPM into the flow formatter's display unit.
 * It is inserted, with that unit's label, into the localized residual pressure label.
 */
using Syrofen.Framework.Adapting;
using Syrofen.Support.Support;
using Syrofen.Support.Units;
using Syrofen.Framework.Support;

namespace WaterObjects.Net.EPSFireFlow.EditorModel
{
  public class EPSFireFlowPressureFieldDefinition : UnitizedFieldDefinition
  {
    #region Construction

    public EPSFireFlowPressureFieldDefinition(IElementEditorModel aam, IField aad, string asName, NumericFormatter aformatter, NumericFormatter flowFormatter, int columnIndex)
      : base(aam, aad, asName, aformatter)
    {
      ColumnIndex = columnIndex;
      FlowFormatter = flowFormatter;
    }

    #endregion Construction

    protected override object GetAttributeValue(int aposition)
    {
      var results = (EPSFireFlowResultsTableEditorModel)EditorModel;
      var element = results.GetEPSFireFlowResultsElement(aposition);
      double value = element.PressureVsFlows[ColumnIndex].Value;
      return value;
    }

    protected override string DefaultLabel
    {
      get
      {
        var results = (EPSFireFlowResultsTableEditorModel) EditorModel;
        var element = results.GetEPSFireFlowResultsElement(0);
        // With no rows there is no flow to show, so the header is empty.
        if (element == null)
        {
          return string.Empty;
        }
        string demand = FlowFormatter.StringFromDoubleUnit(element.PressureVsFlows[ColumnIndex].Key, Unit.GPM);
        return TextManager.Current["ResidualPressureColumnLabel", demand, FlowFormatter.DisplayUnit.Label];
      }
    }
    #region Private members

    private int ColumnIndex { get; set; }
    private NumericFormatter FlowFormatter { get; set; }

    #endregion Private members
      
  }
}
