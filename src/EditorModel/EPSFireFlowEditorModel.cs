/*
 * Edits the fire-flow settings of one element, treated as an EPSFireFlowElement, and follows the
 * open project. The constructor subscribes to the project manager's open and close events. Opening
 * resets the element's range and selection values, takes the project's numeric presentation
 * manager and rebuilds the field definitions. Closing drops the project and presentation manager
 * and clears the fields. Every field definition reports value changes through
 * FieldDefinition_ValueSet, and choice fields get their entries from the Get… delegates. The
 * user-defined flow table model is created lazily and disposed with this model.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Syrofen.Framework.Adapting;
using Syrofen.Framework.Manager;
using Syrofen.Framework.Support;
using Syrofen.Support.Support;
using Syrofen.Support.Supplement;
using Syrofen.Support.Units;
using Syrofen.Support.NumericalMethods;

using Syrofen.Domain;
using Syrofen.Framework.Application;

using WaterObjects.Net.EPSFireFlow.Domain;

namespace WaterObjects.Net.EPSFireFlow.EditorModel
{
  public class EPSFireFlowEditorModel : SingleElementEditorModelBase
  {
    #region Data
    /// <summary>
    /// Created on first read of FireFlowRangeElementTableEditorModel and owned by this model;
    /// Dispose releases it.
    /// </summary>
    private FireFlowRangeElementTableEditorModel m_tableModel;
    #endregion
    #region Construction

    public EPSFireFlowEditorModel(object aoElement, IDomainApplicationModel domainApplicationModel)
      : base("EPSFireFlowEditorModel", aoElement)
    {
      DomainApplicationModel = domainApplicationModel;
      // These subscriptions are removed in Dispose; otherwise the project manager's events would
      // keep this model reachable.
      DomainApplicationModel.ProjectManager.ProjectOpened += new ProjectEventHandler(ProjectManager_ProjectOpened);
      DomainApplicationModel.ProjectManager.ProjectClosed += new ProjectEventHandler(ProjectManager_ProjectClosed);
    }
    #endregion

    public override void Dispose()
    {
      // A newly created delegate still detaches the handler added in the constructor, because
      // delegate equality compares target and method.
      DomainApplicationModel.ProjectManager.ProjectOpened -= new ProjectEventHandler(ProjectManager_ProjectOpened);
      DomainApplicationModel.ProjectManager.ProjectClosed -= new ProjectEventHandler(ProjectManager_ProjectClosed);
      // The table model exists only if its property was read, so there may be nothing to dispose.
      if (m_tableModel != null)
      {
        m_tableModel.Dispose();
      }
      m_tableModel = null;
      base.Dispose();
    }

    #region Public Members

    protected override string[] ElementProperties
    {
      get
      {
        return new string[] { "ModelFilename",
                              "SelectionSetID",
                              "Minimum",
                              "Increment",
                              "Maximum"};
      }
    }

    public ITableEditorModel FireFlowRangeElementTableEditorModel
    {
      get
      {
        // Built on first read from the element's UserDefinedFlows, so the element must be an
        // EPSFireFlowElement by then. Later reads return the same instance until Dispose.
        if (m_tableModel == null)
        {
          m_tableModel = new FireFlowRangeElementTableEditorModel(((EPSFireFlowElement)Element).UserDefinedFlows, DomainApplicationModel);
        }

        return m_tableModel;
      }
    }
    #endregion

    #region Protected Members

    protected override void InitializeFieldDefinitions()
    {
      // With no numeric presentation manager, as after a project closes, no fields are built.
      // ProjectManager_ProjectOpened sets one and then calls this method again.
      if( NumericPresentationManager ==null)
      {
        return;
      }
      IAttributeDefinition attributeDefinition = null;

      IField field;

      attributeDefinition = new DisconnectedAttributeDefinition("ModelFilename", typeof(string));
      field = new ObjectAttributeModel(attributeDefinition, Element, "ModelFilename");
      // Each field binds to the element property of the same name. It is then wired to
      // FieldDefinition_ValueSet through the last entry, which relies on Add appending at the end.
      FieldDefinitions.Add(FieldDefinition.NewFieldDefinition(this, field, field.Name));
      ((FieldDefinitionBase)FieldDefinitions[FieldDefinitions.Count - 1]).ValueSet += FieldDefinition_ValueSet;

      attributeDefinition = new DisconnectedAttributeDefinition("FireFlowDemandType", typeof(int));
      field = new ObjectAttributeModel(attributeDefinition, Element, "FireFlowDemandType");
      // Choice fields show each entry's Key, store its Value, allow picking only from the list,
      // and fetch entries through the given delegate.
      FieldDefinitions.Add(new ChoiceFieldDefinition(this, field, field.Name));
      ((ChoiceFieldDefinition)FieldDefinitions[FieldDefinitions.Count - 1]).ChoiceDisplayMember = "Key";
      ((ChoiceFieldDefinition)FieldDefinitions[FieldDefinitions.Count - 1]).ChoiceValueMember = "Value";
      ((ChoiceFieldDefinition)FieldDefinitions[FieldDefinitions.Count - 1]).PickOnly = true;
      ((ChoiceFieldDefinition)FieldDefinitions[FieldDefinitions.Count - 1]).ChoicesDelegate = GetFireFlowDemandTypes;
      ((FieldDefinitionBase)FieldDefinitions[FieldDefinitions.Count - 1]).ValueSet += FieldDefinition_ValueSet;

      attributeDefinition = new DisconnectedAttributeDefinition("RangeType", typeof(int));
      field = new ObjectAttributeModel(attributeDefinition, Element, "RangeType");
      // Set up like the demand type field, except that DoMapping is turned off for this field.
      FieldDefinitions.Add(new ChoiceFieldDefinition(this, field, field.Name));
      ((ChoiceFieldDefinition)FieldDefinitions[FieldDefinitions.Count - 1]).ChoiceDisplayMember = "Key";
      ((ChoiceFieldDefinition)FieldDefinitions[FieldDefinitions.Count - 1]).ChoiceValueMember = "Value";
      ((ChoiceFieldDefinition)FieldDefinitions[FieldDefinitions.Count - 1]).PickOnly = true;
      ((ChoiceFieldDefinition)FieldDefinitions[FieldDefinitions.Count - 1]).DoMapping = false;
      ((ChoiceFieldDefinition)FieldDefinitions[FieldDefinitions.Count - 1]).ChoicesDelegate = GetRangeTypes;
      ((FieldDefinitionBase)FieldDefinitions[FieldDefinitions.Count - 1]).ValueSet  += FieldDefinition_ValueSet;

      attributeDefinition = new DisconnectedAttributeDefinition("SelectionSetID", typeof(int));
      field = new ObjectAttributeModel(attributeDefinition, Element, "SelectionSetID");
      // Selection set choices come from GetSelectionSets, which offers only a none entry with
      // value 0 when no project is open.
      FieldDefinitions.Add(new ChoiceFieldDefinition(this, field, field.Name));
      ((ChoiceFieldDefinition)FieldDefinitions[FieldDefinitions.Count - 1]).ChoiceDisplayMember = "Key";
      ((ChoiceFieldDefinition)FieldDefinitions[FieldDefinitions.Count - 1]).ChoiceValueMember = "Value";
      ((ChoiceFieldDefinition)FieldDefinitions[FieldDefinitions.Count - 1]).PickOnly = true;
      ((ChoiceFieldDefinition)FieldDefinitions[FieldDefinitions.Count - 1]).ChoicesDelegate = GetSelectionSets;
      ((FieldDefinitionBase)FieldDefinitions[FieldDefinitions.Count - 1]).ValueSet += FieldDefinition_ValueSet;

      // Minimum, Increment and Maximum are doubles in GPM under the "flow" unit key, each with its
      // own label key.
      attributeDefinition = new DisconnectedAttributeDefinition("Minimum", typeof(double), "flow", Unit.GPM, ChoiceValidaterFactory.Current.None(), "RangeMinimumLabel", string.Empty, string.Empty, 0.0);
      field = new ObjectAttributeModel(attributeDefinition, Element, "Minimum");
      FieldDefinitions.Add(FieldDefinition.NewFieldDefinition(this, field, field.Name));
      ((FieldDefinitionBase)FieldDefinitions[FieldDefinitions.Count - 1]).ValueSet += FieldDefinition_ValueSet;

      attributeDefinition = new DisconnectedAttributeDefinition("Increment", typeof(double), "flow", Unit.GPM, ChoiceValidaterFactory.Current.None(), "RangeIncrementLabel", string.Empty, string.Empty, 0.0);
      field = new ObjectAttributeModel(attributeDefinition, Element, "Increment");
      FieldDefinitions.Add(FieldDefinition.NewFieldDefinition(this, field, field.Name));
      ((FieldDefinitionBase)FieldDefinitions[FieldDefinitions.Count - 1]).ValueSet += FieldDefinition_ValueSet;

      attributeDefinition = new DisconnectedAttributeDefinition("Maximum", typeof(double), "flow", Unit.GPM, ChoiceValidaterFactory.Current.None(), "RangeMaximumLabel", string.Empty, string.Empty, 0.0);
      field = new ObjectAttributeModel(attributeDefinition, Element, "Maximum");
      FieldDefinitions.Add(FieldDefinition.NewFieldDefinition(this, field, field.Name));
      ((FieldDefinitionBase)FieldDefinitions[FieldDefinitions.Count - 1]).ValueSet += FieldDefinition_ValueSet;
    }

    #endregion
    #region Private Members

    #endregion

    private IDomainProject Project { get; set; }
    private IDomainApplicationModel DomainApplicationModel { get; set; }
  
    /// <summary>
    /// Resets the scenarios, range and selection set before rebuilding fields, so values from the
    /// previous project never point at the wrong scenarios or selection set.
    /// </summary>
    private void ProjectManager_ProjectOpened(object aobject, ProjectEventArgs apea)
    {
      ((EPSFireFlowElement)Element).ScenarioIDs.Clear();
      ((EPSFireFlowElement)Element).SelectionSetID = 0;
      ((EPSFireFlowElement)Element).Minimum = 0.0;
      ((EPSFireFlowElement)Element).Increment = 0.0;
      ((EPSFireFlowElement)Element).Maximum = 0.0;
      ((EPSFireFlowElement)Element).RangeType = 0;
      // The as cast leaves Project null if the opened project is not an IDomainProject;
      // GetSelectionSets then falls back to the none entry.
      Project = apea.Project as IDomainProject;
      // Must come before InitializeFieldDefinitions, which builds nothing while the presentation
      // manager is null.
      SetNumericPresentationManager(apea.Project.NumericPresentationManager);
      
      // Clearing first keeps the rebuilt fields from being appended after the old ones.
      FieldDefinitions.Clear();
      InitializeFieldDefinitions();
  
      // EditorModelTargetChanged tells listeners that the whole field set was replaced, as
      // distinct from the TargetValuesSet raised for a single value change.
      OnItemsChanged(new ItemsChangedEventArgs(ItemChangeType.EditorModelTargetChanged, new ArrayList()));
    }

    private void ProjectManager_ProjectClosed(object aobject, ProjectEventArgs apea)
    {
      // The fields are cleared but not rebuilt, since InitializeFieldDefinitions would return
      // early without a presentation manager.
      Project = null;
      SetNumericPresentationManager(null);
      FieldDefinitions.Clear();
      OnItemsChanged(new ItemsChangedEventArgs(ItemChangeType.EditorModelTargetChanged, new ArrayList()));
    }

    IList GetSelectionSets(IFieldDefinition aifd, int aintIdOrPosition)
    {
      // Needs both a project and an open project. Selection sets are then listed from its
      // selection set manager, identified by position.
      if (Project != null && Project.IsOpen)
      {
        ISelectionSetManager selections = Project.DomainDataSet.SelectionSetManager;
        ModelingElementManagerWrapper selectionsWrapper = new ModelingElementManagerWrapper(selections, true, ElementIdentifierFormat.Position);
        return selectionsWrapper.AvailableChoices(aifd, aintIdOrPosition);
      }
      // The fallback holds one entry, the localized none text with value 0. That matches the
      // SelectionSetID of 0 set when a project opens.
      IList availableChoices = new ArrayList();
      availableChoices.Add(new DictionaryEntryEx(TextManager.Current["noneWithBrackets"], 0, DictionaryEntryExStringType.DisplayString));
      return availableChoices;
    }
  
    private IList GetRangeTypes(IFieldDefinition aifd, int aintIdOrPosition)
    {
      // The array order sets the choice order: Range, then UserDefined.
      return ChoiceFieldDefinitionFactory.NewFactoryChoiceList(
        new FireFlowRangeType[] {
          FireFlowRangeType.Range,
          FireFlowRangeType.UserDefined
        });
    }

    private void FieldDefinition_ValueSet(object sender, EventArgs e)
    {
      // Any field value change is reported as TargetValuesSet with an empty item list.
      OnItemsChanged(new ItemsChangedEventArgs(ItemChangeType.TargetValuesSet, new ArrayList()));
    }

    private IList GetFireFlowDemandTypes(IFieldDefinition aifd, int aintIdOrPosition)
    {
      // Offers two demand choices in array order: AddToBaseline, then ReplaceBaseline.
      return ChoiceFieldDefinitionFactory.NewFactoryChoiceList(
        new FireFlowDemandType[] {
          FireFlowDemandType.AddToBaseline,
          FireFlowDemandType.ReplaceBaseline
        });

    }
  }
}
