// Stand-in for the host's hydraulic engine ("EpaNetEngine"), its results file reader and its
// hydrant curve generator, which cannot be had. It is no network solver: a node's pressure is
// staticPressure - resistance * flow^1.85 (gpm, psi), its demand the model's demand times the
// hourly pattern factor, over an extended period of `duration` hours.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Syrofen.Calculations.Pressure.Domain;
using Syrofen.Domain;
using Syrofen.Lib.CalculationEngineHelpers;
using Syrofen.LicensingFacade;

namespace Syrofen.Lib.CalculationEngineHelpers
{
    public interface IHydrantCurveGenerator
    {
        void CalculateHydrantCurve(int nodeID, double nominalFlow, int intervals, int[] times);
        double[] GetXValuesForTime(int time);
        double[] GetYValuesForTime(int time);
    }
}

namespace Syrofen.Domain
{
    class EpaNetEngine : IWaterNumericalEngine, IHydrantCurveGenerator, IResultDataConnection
    {
        readonly DomainDataSet m_dataSet;
        readonly HashSet<int> m_activeResults = new HashSet<int>();
        readonly Dictionary<int, double[][]> m_curves = new Dictionary<int, double[][]>();

        public EpaNetEngine(DomainDataSet dataSet)
        {
            m_dataSet = dataSet;
        }

        public ILicense License { get; private set; }

        public IResultDataConnection ResultDataConnection
        {
            get { return this; }
        }

        public void SetLicensingInfo(ILicense license)
        {
            License = license;
        }

        public static double Pressure(ModelElement node, double flow)
        {
            return node.Number("staticPressure") - node.Number("resistance") * Math.Pow(flow, 1.85);
        }

        /// <summary>Runs the scenario hourly and writes its output file; true on failure.</summary>
        public bool Compute(int scenarioID)
        {
            try
            {
                double[] pattern = ((string)m_dataSet.Model.Attribute("pattern") ?? "1").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(f => double.Parse(f, CultureInfo.InvariantCulture)).ToArray();
                int duration = (int?)m_dataSet.Model.Attribute("duration") ?? 24;
                using (StreamWriter writer = new StreamWriter(WaterResultDataConnection.OutputFileName(m_dataSet, scenarioID)))
                {
                    foreach (ModelElement node in m_dataSet.ActiveNodes(scenarioID))
                    {
                        for (int hour = 0; hour <= duration; hour++)
                        {
                            double demand = node.Number("demand") * pattern[hour % pattern.Length];
                            writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}\t{1}\t{2:R}\t{3:R}", node.ID, hour * 3600, demand, Pressure(node, demand)));
                        }
                    }
                }
                m_activeResults.Add(scenarioID);
                return false;
            }
            catch (Exception)
            {
                return true;
            }
        }

        public bool IsActive(int scenarioID)
        {
            return m_activeResults.Contains(scenarioID);
        }

        public void Close(int scenarioID)
        {
            m_activeResults.Remove(scenarioID);
        }

        /// <summary>For each time, intervals + 1 flows evenly from 0 to twice the nominal flow.</summary>
        public void CalculateHydrantCurve(int nodeID, double nominalFlow, int intervals, int[] times)
        {
            ModelElement node = (ModelElement)m_dataSet.Nodes.Element(nodeID);
            double[] flows = Enumerable.Range(0, intervals + 1).Select(i => 2 * nominalFlow * i / intervals).ToArray();
            double[] pressures = flows.Select(f => Pressure(node, f)).ToArray();
            foreach (int time in times)
            {
                m_curves[time] = new[] { flows, pressures };
            }
        }

        public double[] GetXValuesForTime(int time)
        {
            return m_curves[time][0];
        }

        public double[] GetYValuesForTime(int time)
        {
            return m_curves[time][1];
        }
    }
}

namespace Syrofen.Calculations.Pressure.Domain
{
    public interface INodeRanges
    {
        int GetTimeOfMinPressure(string nodeID);
    }

    public interface INodeResults
    {
        double GetDemand(string nodeID, int seconds);
    }
}

namespace Syrofen.Calculations.Pressure.ResultsReader
{
    public interface IPressureResultsReader
    {
        void Open(string fileName);
        bool IsValid { get; }
        void Close();
    }

    /// <summary>Reads an engine output file: node, seconds, demand, pressure a line.</summary>
    public class PressureResultsReader : IPressureResultsReader, INodeRanges, INodeResults
    {
        List<string[]> m_rows;

        public void Open(string fileName)
        {
            try
            {
                m_rows = File.ReadAllLines(fileName).Select(l => l.Split('\t')).ToList();
                IsValid = m_rows.All(r => r.Length == 4);
            }
            catch (IOException)
            {
                IsValid = false;
            }
        }

        public bool IsValid { get; private set; }

        public void Close()
        {
            m_rows = null;
            IsValid = false;
        }

        static double Number(string text)
        {
            return double.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>The first time at which the node's pressure is lowest, in seconds.</summary>
        public int GetTimeOfMinPressure(string nodeID)
        {
            string[] lowest = m_rows.Where(r => r[0] == nodeID).Aggregate((a, b) => Number(b[3]) < Number(a[3]) ? b : a);
            return int.Parse(lowest[1]);
        }

        public double GetDemand(string nodeID, int seconds)
        {
            return Number(m_rows.First(r => r[0] == nodeID && int.Parse(r[1]) == seconds)[2]);
        }
    }
}
