/*
 * Scenario picker whose initially checked scenarios are the collection given at construction,
 * which the parent model passes as the live ScenarioIDs of its input element.
 */
using Syrofen.Framework.Application;
using Syrofen.Framework.Support;
using Syrofen.Support.Support;

namespace WaterObjects.Net.EPSFireFlow.Application
{
   public class EPSFireFlowScenarioPickerFormModel : ScenarioPickerFormModel
   {
      #region Constructors

      public EPSFireFlowScenarioPickerFormModel(IApplicationModel aapplicationModel
            , IDomainProject domainProject
            , HmIDCollection selectedScenarioIDs)
         : base("EPSFireFlowScenarioPickerFormModel", aapplicationModel, domainProject)
      {
         SelectedScenarioIDs = selectedScenarioIDs;
      }

      #endregion

      #region Methods

      /// <summary>
      /// Returns the stored collection itself rather than a copy.
      /// </summary>
      protected override HmIDCollection GetScenarioIdsToBeCheckedToStartWith()
      {
         return SelectedScenarioIDs;
      }

      #endregion

      #region Properties

      private HmIDCollection SelectedScenarioIDs { get; set; }

      #endregion
   }
}
