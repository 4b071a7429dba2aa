/*
 * Shows fire-flow results as a read-only, unsorted table over an EPSFireFlowResultsElementManager.
 * The first four columns come from the manager's named fields, with scenario and node as pick
 * lists drawn from the domain project. The remaining columns are one pressure column per
 * PressureVsFlows entry in the first row. Each is an EPSFireFlowPressureFieldDefinition that reads
 * its row values back through GetEPSFireFlowResultsElement. Column definitions depend on the field
 * definitions being built first, in that order.
 */
using System.Collections.Generic;
using System.Collections;

using Syrofen.Framework.Manager;
using Syrofen.Framework.Adapting;
using Syrofen.Framework.EditorModel;
using Syrofen.Support.Support;
using Syrofen.Support.Units;
using Syrofen.Domain;
using Syrofen.Framework.Application;

using WaterObjects.Net.EPSFireFlow.Domain;

namespace WaterObjects.Net.EPSFireFlow.EditorModel
{
  public class EPSFireFlowResultsTableEditorModel : SelectableDisconnectedObjectEditorModelBase
  {
    #region Construction

    /// <summary>The objects manager defines what this EditorModel model.</summary>
    public EPSFireFlowResultsTableEditorModel(IObjectListManager amanager, NumericPresentationManager anpm, IDomainProject domainProject)
      :base("EPSFireFlowResultsTableEditorModel", amanager, anpm)
    {
      DomainProject = domainProject;
      AllowEdit = false;
    }

    #endregion Construction
    
    #region ITableEditorModel Implementation
    public override string GetRowLabelAt(int aindex)
    {
      return string.Empty;
    }
    public EPSFireFlowResultsElement GetEPSFireFlowResultsElement(int index)
    {
      // Returns null for an empty list instead of calling ElementAt, so callers such as the
      // pressure column header and InitializeFieldDefinitions can test for no rows. An item that
      // is not a results element also yields null through the as cast.
      if (Count == 0)
      {
        return null;
      }
      return ElementAt(index) as EPSFireFlowResultsElement;
    }

    #endregion

    public override bool SupportsSorting
    {
      get { return false; }
    }

    #region Protected Members

    protected override void InitializeFieldDefinitions()
    {
      IField field = null;

      // Fields are fetched by their registered names, so these strings must match those used in
      // EPSFireFlowResultsElementManager.InitializeFields.
      field = EPSFireFlowResultsElementManager.Field("ScenarioID");
      FieldDefinitions.Add(new ChoiceFieldDefinition(this, field, field.Name));
      ((ChoiceFieldDefinition)FieldDefinitions[FieldDefinitions.Count - 1]).ChoiceDisplayMember = "Key";
      ((ChoiceFieldDefinition)FieldDefinitions[FieldDefinitions.Count - 1]).ChoiceValueMember = "Value";
      ((ChoiceFieldDefinition)FieldDefinitions[FieldDefinitions.Count - 1]).PickOnly = true;
      ((ChoiceFieldDefinition)FieldDefinitions[FieldDefinitions.Count - 1]).ChoicesDelegate = GetScenarios;


      field = EPSFireFlowResultsElementManager.Field("NodeID");
      FieldDefinitions.Add(new ChoiceFieldDefinition(this, field, field.Name));
      ((ChoiceFieldDefinition)FieldDefinitions[FieldDefinitions.Count - 1]).ChoiceDisplayMember = "Key";
      ((ChoiceFieldDefinition)FieldDefinitions[FieldDefinitions.Count - 1]).ChoiceValueMember = "Value";
      ((ChoiceFieldDefinition)FieldDefinitions[FieldDefinitions.Count - 1]).PickOnly = true;
      ((ChoiceFieldDefinition)FieldDefinitions[FieldDefinitions.Count - 1]).ChoicesDelegate = GetNodeLabels;

      field = EPSFireFlowResultsElementManager.Field("TimeAtMinimumPressure");
      FieldDefinitions.Add(FieldDefinition.NewFieldDefinition(this, field, field.Name));

      field = EPSFireFlowResultsElementManager.Field("DemandAtMinimumPressure");
      FieldDefinitions.Add(FieldDefinition.NewFieldDefinition(this, field, field.Name));

      // The pressure column count is taken from row 0 alone, and with no rows only the four fixed
      // columns exist. For example, three entries in row 0 add pressure field definitions at
      // indexes 4, 5 and 6.
      EPSFireFlowResultsElement element = GetEPSFireFlowResultsElement(0);
      if (element == null)
      {
        return;
      }
      for (int i = 0; i < element.PressureVsFlows.Count; i++)
      {
        // Every pressure field shares the name "Pressure" and binds to this model's Pressure
        // property. EPSFireFlowPressureFieldDefinition overrides GetAttributeValue, so the shown
        // values come from entry i of each row, formatted with the presentation manager's pressure
        // and flow formatters.
        IAttributeDefinition attributeDefinition = new DisconnectedAttributeDefinition("Pressure", typeof(double), "pressure", Unit.PSI, Syrofen.Framework.Support.ChoiceValidaterFactory.Current.None());
        IField newField = new ObjectAttributeModel(attributeDefinition, this, "Pressure");
        FieldDefinitions.Add(new EPSFireFlowPressureFieldDefinition(this, newField, newField.Name, NumericPresentationManager["pressure"], NumericPresentationManager["flow"], i));
      }
    }

    protected override void InitializeColumnDefinitions()
    {
      // Fixed columns get widths 25, 20, 15 and 15, and each pressure column gets 15.
      ColumnDefinitions.Add(new ColumnDefinition(FieldDefinitionNamed("ScenarioID"), 25));
      ColumnDefinitions.Add(new ColumnDefinition(FieldDefinitionNamed("NodeID"), 20));
      ColumnDefinitions.Add(new ColumnDefinition(FieldDefinitionNamed("TimeAtMinimumPressure"), 15));
      ColumnDefinitions.Add(new ColumnDefinition(FieldDefinitionNamed("DemandAtMinimumPressure"), 15));
      // Starts at 4 because the four fixed fields are added first. The pressure fields share one
      // name, so they are taken by index rather than through FieldDefinitionNamed.
      for (int i = 4; i < FieldDefinitions.Count; i++)
      {
        ColumnDefinitions.Add(new ColumnDefinition((IFieldDefinition)FieldDefinitions[i], 15));
      }
    }

    protected override string[] ElementProperties
    {
      get { return new string[] { }; }
    }
    #endregion

    #region Private Members

    private IDomainProject DomainProject { get; set; }
    
    private EPSFireFlowResultsElementManager EPSFireFlowResultsElementManager
    {
      get { return ElementManager as EPSFireFlowResultsElementManager; }
    }
    private double Pressure { get; set; }

    private IList GetScenarios(IFieldDefinition aifd,
                                     int aintIdOrPosition)
    {
      // Scenarios are listed from the domain project's scenario manager, identified by position.
      ModelingElementManagerWrapper scenariosWrapper =
        new ModelingElementManagerWrapper(DomainProject.DomainDataSet.ScenarioManager, true, ElementIdentifierFormat.Position);
      return scenariosWrapper.AvailableChoices(aifd, aintIdOrPosition);
    }
    private IList GetNodeLabels(IFieldDefinition aifd,
                                      int aintIdOrPosition)
    {
      // Node choices come from the domain element manager returned for this id, identified by
      // position like the scenarios.
      IDomainElementManager nodes = DomainProject.DomainDataSet.DomainElementManager(53);
      var labelsWrapper = new ModelingElementManagerWrapper(nodes, true, ElementIdentifierFormat.Position);
      return labelsWrapper.AvailableChoices(aifd, aintIdOrPosition);
    }
    #endregion
  }
}
