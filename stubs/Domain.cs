// Stand-in for the host framework's data model (Syrofen.Domain), which cannot be had: a model is
// read from a plain XML file (see stubs/example-model.xml) into junctions, tanks, pipes, selection
// sets and scenarios, each scenario with its own calculation options and active topology.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Syrofen.Domain.CalculationEngine;
using Syrofen.Support.Support;
using Syrofen.Support.Units;

namespace Syrofen.Domain.CalculationEngine
{
    public enum TimeAnalysisType
    {
        SteadyState,
        EPS
    }
}

namespace Syrofen.Domain
{
    public enum ModelingElementType
    {
        SelectionSet,
        DomainElement,
        Pipe
    }

    public interface IModelingElementManager
    {
        object Element(int id);
        IField ModelingElementField(string name);
    }

    public interface ISelectionSetManager : IModelingElementManager
    {
        bool Exists(int id);
    }

    public interface IDomainElementManager : IModelingElementManager
    {
    }

    public interface IScenarioManager : IModelingElementManager
    {
        ICalculationOptionsManager CalculationOptionsManager(string engine);
        int ActiveScenarioID { get; set; }
    }

    public interface ICalculationOptionsManager
    {
        IField CalculationOptionsField(string name);
    }

    public interface IScenario
    {
        int CalculationOptionsID(string engine);
        string Label { get; }
        int AlternativeID(string alternativeType);
    }

    public interface IFieldManager
    {
        IField AlternativeField(string name, int fieldType, int domainElementTypeID, int alternativeID);
        IField ModelingElementField(string name, ModelingElementType elementType, int id);
    }

    public interface INumericalEngine
    {
        IResultDataConnection ResultDataConnection { get; }
    }

    public interface IWaterNumericalEngine : INumericalEngine
    {
        void SetLicensingInfo(Syrofen.LicensingFacade.ILicense license);
    }

    public interface IResultDataConnection
    {
        bool IsActive(int scenarioID);
        void Close(int scenarioID);
    }

    public interface IDomainDataSet
    {
        ISelectionSetManager SelectionSetManager { get; }
        IScenarioManager ScenarioManager { get; }
        IFieldManager FieldManager { get; }
        bool Exists(int id);
        int DomainElementTypeID(int id);
        INumericalEngine NumericalEngine(string name);
        IDomainElementManager DomainElementManager(int typeID);
    }

    public static class WaterResultDataConnection
    {
        /// <summary>The engine's output file of a scenario, beside the model file.</summary>
        public static string OutputFileName(IDomainDataSet dataSet, int scenarioID)
        {
            string modelFile = ((DomainDataSet)dataSet).FileName;
            return Path.Combine(Path.GetDirectoryName(modelFile), Path.GetFileNameWithoutExtension(modelFile) + "." + scenarioID + ".out");
        }
    }

    /// <summary>An element of the model file: its ID, label and attributes as written.</summary>
    class ModelElement : IScenario
    {
        public ModelElement(XElement xml)
        {
            Xml = xml;
            ID = (int)xml.Attribute("id");
            Label = (string)xml.Attribute("label") ?? xml.Name.LocalName + "-" + ID;
        }

        public XElement Xml { get; private set; }
        public int ID { get; private set; }
        public string Label { get; private set; }

        public double Number(string name)
        {
            return (double?)Xml.Attribute(name) ?? 0.0;
        }

        public HmIDCollection IDs(string name)
        {
            HmIDCollection ids = new HmIDCollection();
            ids.AddRange(((string)Xml.Attribute(name) ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse));
            return ids;
        }

        // A scenario's calculation options and alternatives carry its own ID.
        public int CalculationOptionsID(string engine)
        {
            return ID;
        }

        public int AlternativeID(string alternativeType)
        {
            return ID;
        }
    }

    /// <summary>The elements of one kind, in file order.</summary>
    class ModelingElementManager : ISelectionSetManager, IDomainElementManager, IScenarioManager, ICalculationOptionsManager
    {
        public ModelingElementManager(IEnumerable<ModelElement> elements)
        {
            Elements = elements.ToList();
        }

        public List<ModelElement> Elements { get; private set; }
        public int ActiveScenarioID { get; set; }

        public object Element(int id)
        {
            return Elements.FirstOrDefault(e => e.ID == id);
        }

        public bool Exists(int id)
        {
            return Element(id) != null;
        }

        public IField ModelingElementField(string name)
        {
            if (name == "SelectionSetElementIDs")
            {
                return new DelegateField(name, id => ((ModelElement)Element(id)).IDs("elements"));
            }
            return new DelegateField(name, id => ((ModelElement)Element(id)).Label);
        }

        public ICalculationOptionsManager CalculationOptionsManager(string engine)
        {
            return this;
        }

        /// <summary>TimeAnalysisType: the scenario's time analysis type as an int.</summary>
        public IField CalculationOptionsField(string name)
        {
            return new DelegateField(name, id => (int)(TimeAnalysisType)Enum.Parse(typeof(TimeAnalysisType), (string)((ModelElement)Element(id)).Xml.Attribute("timeAnalysis") ?? "EPS"));
        }
    }

    /// <summary>A model read from its file.</summary>
    class DomainDataSet : IDomainDataSet, IFieldManager
    {
        public const int NodeTypeID = 53, TankTypeID = 54, JunctionTypeID = 55, PipeTypeID = 69;

        public DomainDataSet(string fileName)
        {
            FileName = Path.GetFullPath(fileName);
            XElement root = XDocument.Load(FileName).Root;
            if (root.Name != "Model")
            {
                throw new InvalidDataException(FileName + " is not a model file.");
            }
            Model = root;
            Func<string, ModelingElementManager> elements = name => new ModelingElementManager(root.Elements(name).Select(x => new ModelElement(x)));
            Junctions = elements("Junction");
            Tanks = elements("Tank");
            Pipes = elements("Pipe");
            Nodes = new ModelingElementManager(Junctions.Elements.Concat(Tanks.Elements));
            Selections = elements("SelectionSet");
            Scenarios = elements("Scenario");
            Scenarios.ActiveScenarioID = Scenarios.Elements.Select(e => e.ID).FirstOrDefault();
            FlowUnit = (string)root.Attribute("flowUnit") == "L/s" ? Unit.LitersPerSecond : Unit.GPM;
            PressureUnit = (string)root.Attribute("pressureUnit") == "kPa" ? Unit.KPa : Unit.PSI;
            Engine = new EpaNetEngine(this);
        }

        public string FileName { get; private set; }
        public XElement Model { get; private set; }
        public Unit FlowUnit { get; private set; }
        public Unit PressureUnit { get; private set; }
        public ModelingElementManager Junctions { get; private set; }
        public ModelingElementManager Tanks { get; private set; }
        public ModelingElementManager Pipes { get; private set; }
        public ModelingElementManager Nodes { get; private set; }
        public ModelingElementManager Selections { get; private set; }
        public ModelingElementManager Scenarios { get; private set; }
        public EpaNetEngine Engine { get; private set; }

        public ISelectionSetManager SelectionSetManager
        {
            get { return Selections; }
        }

        public IScenarioManager ScenarioManager
        {
            get { return Scenarios; }
        }

        public IFieldManager FieldManager
        {
            get { return this; }
        }

        public bool Exists(int id)
        {
            return DomainElementTypeID(id) != 0;
        }

        public int DomainElementTypeID(int id)
        {
            return Junctions.Exists(id) ? JunctionTypeID : Tanks.Exists(id) ? TankTypeID : Pipes.Exists(id) ? PipeTypeID : 0;
        }

        public INumericalEngine NumericalEngine(string name)
        {
            return Engine;
        }

        public IDomainElementManager DomainElementManager(int typeID)
        {
            return typeID == JunctionTypeID ? Junctions : typeID == TankTypeID ? Tanks : typeID == NodeTypeID ? Nodes : Pipes;
        }

        /// <summary>ZALVEBEXActiveTopologyIsActive: false for the nodes the scenario lists as inactive.</summary>
        public IField AlternativeField(string name, int fieldType, int domainElementTypeID, int alternativeID)
        {
            HmIDCollection inactive = ((ModelElement)Scenarios.Element(alternativeID)).IDs("inactive");
            return new DelegateField(name, id => !inactive.Contains(id));
        }

        public IField ModelingElementField(string name, ModelingElementType elementType, int id)
        {
            return (elementType == ModelingElementType.SelectionSet ? Selections : elementType == ModelingElementType.Pipe ? Pipes : Nodes).ModelingElementField(name);
        }

        /// <summary>The active junctions and tanks of a scenario.</summary>
        public IEnumerable<ModelElement> ActiveNodes(int scenarioID)
        {
            IField isActive = AlternativeField("ZALVEBEXActiveTopologyIsActive", 3, NodeTypeID, scenarioID);
            return Nodes.Elements.Where(n => (bool)isActive.GetValue(n.ID));
        }
    }
}
