/*
 * Describes the result rows of a fire-flow run to the list framework. Once per instance it builds
 * four field definitions: scenario, node, and time and demand at minimum pressure. Each field is
 * kept both in an ordered collection returned by SupportedFields and in a name map used by Field.
 * NewElement turns a positional argument array into an EPSFireFlowResultsElement. SetDefaultValues
 * leaves new rows untouched. The results table editor model looks up these fields by name to build
 * its fixed columns.
 */
using System;
using System.Collections.Generic;

using Syrofen.Framework.Manager;
using Syrofen.Framework.Support;
using Syrofen.Support.Support;
using Syrofen.Support.Units;

namespace WaterObjects.Net.EPSFireFlow.Domain
{
  public class EPSFireFlowResultsElementManager : SelectableObjectListManagerBase
  {
    #region Construction


    public EPSFireFlowResultsElementManager()
    {
      InitializeFields();
    }

    #endregion 

    #region Public Members

    public override FieldCollection SupportedFields()
    {
      return Fields;
    }

    /// <summary>
    /// Looks a field up by the exact name it was registered under in InitializeFields, such as
    /// "NodeID". The Dictionary indexer throws KeyNotFoundException for any other name instead of
    /// returning null.
    /// </summary>
    public IField Field(string name)
    {
      return FieldMap[name];
    }

    public override Type ElementType
    {
      get { return typeof(EPSFireFlowResultsElement); }
    }

    /// <summary>
    /// Arguments are read by position and unboxed exactly: scenario ID, node ID and selection set
    /// ID as int, minimum as double, range type as int. A boxed value of another type, such as a
    /// long node ID, throws InvalidCastException, and an array shorter than five throws
    /// IndexOutOfRangeException.
    /// </summary>
    protected override object NewElement(object[] aarrayArgs)
    {
      int scenarioID = (int)aarrayArgs[0];
      int nodeId = (int)aarrayArgs[1];
      int selectionSetID = (int)aarrayArgs[2];
      double minimum = (double)aarrayArgs[3];
      int rangeType = (int)aarrayArgs[4];
      return new EPSFireFlowResultsElement(scenarioID, nodeId,  selectionSetID, minimum, rangeType);
    }

    protected override void SetDefaultValues(int aiPosition)
    {
      return;
    }
    #endregion
    #region Private Members


    private void InitializeFields()
    {
      // The null check means the fields are built once per instance. Each field goes into Fields,
      // which keeps the column order, and into FieldMap, whose Add throws on a repeated name.
      if (Fields == null)
      {
        Fields = new FieldCollection();
        FieldMap = new Dictionary<string, IField>();

        // Scenario ID
        IAttributeDefinition attributeDefinition;
        IField field;
        attributeDefinition = new DisconnectedAttributeDefinition("ScenarioID", typeof(int));
        field = new ObjectListAttributeModel(attributeDefinition,
                                                  this,
                                                  "ScenarioID");
        Fields.Add(field);
        FieldMap.Add(field.Name , field);

        // Node Id.
        attributeDefinition = new DisconnectedAttributeDefinition("NodeID", typeof(int));
      
        field = new ObjectListAttributeModel(attributeDefinition,
                                                  this,
                                                  "NodeID");
        Fields.Add(field);
        FieldMap.Add(field.Name, field);

        // The two result values are declared as doubles in seconds and gallons per minute, under
        // the "time_extended" and "flow" unit keys.
        attributeDefinition = new DisconnectedAttributeDefinition("TimeAtMinimumPressure", typeof(double), "time_extended", Unit.Seconds, ChoiceValidaterFactory.Current.None());
        field = new ObjectListAttributeModel(attributeDefinition, this, "TimeAtMinimumPressure");
        Fields.Add(field);
        FieldMap.Add(field.Name, field);

        attributeDefinition = new DisconnectedAttributeDefinition("DemandAtMinimumPressure", typeof(double), "flow", Unit.GallonsPerMinute, ChoiceValidaterFactory.Current.None());
        field = new ObjectListAttributeModel(attributeDefinition, this, "DemandAtMinimumPressure");
        Fields.Add(field);
        FieldMap.Add(field.Name, field);
      }
    }
    #endregion
  
    private FieldCollection Fields { get; set; }
    private IDictionary<string,IField> FieldMap { get; set; }
  }
}
