/*
 * Plain holder for the inputs of an EPS fire flow run: the chosen scenarios, the selection set,
 * whether flows come from a Minimum, Increment and Maximum range or from a user-defined list, and
 * the demand mode. The parent model validates and reads it, and it is shared by reference with the
 * editor model.
 */
using System.Xml.Serialization;
using Syrofen.Support.Support;

namespace WaterObjects.Net.EPSFireFlow.Domain
{
    /// <summary>
    /// Holds the input of an EPS fire flow analysis.
    /// </summary>
    public class EPSFireFlowElement
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public EPSFireFlowElement()
        {
            ModelFilename = string.Empty;
            ScenarioIDs = new HmIDCollection();
            // Defaults to Range mode with all three bounds at 0, which IsInputValid rejects
            // because Maximum does not exceed Minimum.
            RangeType = (int)FireFlowRangeType.Range;
            UserDefinedFlows = new FireFlowRangeElementManager();
            Minimum = 0;
            Increment = 0;
            Maximum = 0;
        }
        
        public string ModelFilename { get; set; }
        public HmIDCollection ScenarioIDs { get; set; }
        /// <summary>
        /// Left at 0 by default, which IsInputValid treats as no selection set chosen.
        /// </summary>
        public int SelectionSetID { get; set; }
        public int RangeType { get; set; }
        public double Minimum { get; set; }
        public double Increment { get; set; }
        public double Maximum { get; set; }
        public int FireFlowDemandType { get; set; } 
        public FireFlowRangeElementManager UserDefinedFlows { get; set; } 
    }
}
