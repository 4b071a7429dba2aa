using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Syrofen.Support.Support;
using Syrofen.Support.Library;

namespace WaterObjects.Net.EPSFireFlow.Domain
{
    public class EPSFireFlowResultsElement
    {

        #region Constructors

        public EPSFireFlowResultsElement(int scenarioID, int nodeId, double timeAtMinimumPressure, double demand, int count)
        {
            // The dictionary is pre-sized with the row count from the caller, but it grows if more
            // rows are added.
            PressureVsFlows = DictionaryLibrary.NewDictionary<int, System.Collections.Generic.KeyValuePair<double, double>>(count);

            ScenarioID = scenarioID;
            NodeID = nodeId;
            // Stored as double seconds, although it is computed as an integer number of seconds.
            TimeAtMinimumPressure = timeAtMinimumPressure;
            DemandAtMinimumPressure = demand;
        }
        public void AddPressureForFlow(int index, double flow, double pressure)
        {
            // Add throws on a repeated index, so each row index may be set only once.
            PressureVsFlows.Add(index, new KeyValuePair<double, double>(flow, pressure));
        }

        #endregion

        #region Properties

        /// <summary>
        /// The scenario ID reference.
        /// </summary>
        public int ScenarioID { get; set; }

        /// <summary>
        /// The node ID reference.
        /// </summary>
        public int NodeID { get; set; }

        /// <summary>
        /// The time at minimum pressure (within the simulation duration).
        /// Stored in seconds.
        /// </summary>
        public double TimeAtMinimumPressure{ get; set; }
        /// <summary>
        /// This is the node demand at the minimum-pressure time, the base demand added in
        /// AddToBaseline mode.
        /// </summary>
        public double DemandAtMinimumPressure { get; set; }

        /// <summary>
        /// Format is Index (foreign key used for grid lookup) to flow and pressure pairs.
        /// </summary>
        public IDictionary<int, KeyValuePair<double, double>> PressureVsFlows { get; private set; }
        #endregion

    }
}
