using System;
using System.Xml.Linq;
using Quest.FastData;

namespace Quest.FastETL
{
    /// <summary>
    /// One step of an ETL flow. Steps hand rows on from their outputs to the inputs attached to
    /// them; the engine runs the steps that have no inputs (the sources).
    /// </summary>
    public interface IETLStep : ICloneable, IDisposable
    {
        int Id { get; set; }
        string Name { get; set; }
        object Tag { get; set; }
        IETLOutput[] Outputs { get; }
        IETLInput[] Inputs { get; }
        IETLStep Clone(bool forExecution);
        int GetAffectedRows(ETLEngine engine);
        void ValidateForExecution(ETLEngine engine);
        void Execute(ETLEngine engine);
        XElement ToXml();
        void FromXml(XElement xml);
    }

    /// <summary>Where rows leave a step.</summary>
    public interface IETLOutput
    {
        string Caption { get; }
        int OutputId { get; set; }
        IETLInput Input { get; set; }
        void LoadCompleted(ETLEngine engine);
    }

    /// <summary>Where rows enter a step: first the schema, then the rows, then the end of the load.</summary>
    public interface IETLInput
    {
        string Caption { get; }
        int InputId { get; set; }
        void SetSchema(ETLEngine engine, FastTable schema);
        void ProcessRow(ETLEngine engine, object[] row);
        void LoadCompleted(ETLEngine engine);
    }

    public enum ETLStepColumnsTypeEnum
    {
        SingleColumn,
        MultipleColumns
    }

    /// <summary>A step that works on named columns.</summary>
    public interface IETLStepColumns
    {
        ETLStepColumnsTypeEnum ColumnTypes { get; }
        string[] Columns { get; set; }
    }

    /// <summary>A data source an ETL flow can read from.</summary>
    public interface IETLConnection
    {
        XElement ConnectionElement();
    }

    public enum OutputFileType
    {
        None,
        FilterOutput,
        ExceptionOutput,
        DeduplicateOutput
    }
}
