/*
 * Builds a per-step report of an ETL run: rows in, rows out, rows diverted to extra files, and any
 * exception, deduplicate or filter file written. PopulateResultSummary walks engine.Steps in order
 * and asks the engine for row counts. It then takes the run totals from the first and last entries
 * of the summary. ETLStepSummary is the plain record it fills for each step.
 */
namespace Quest.FastETL
{
    using Quest.FastETL.Steps;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public class ETLResultSummary
    {
        public ETLResultSummary()
        {
        }

        public List<ETLStepSummary> AllStepsSummary { get; set; }

        public Dictionary<string, int> ExceptionOuputs { get; set; }

        public int ExceptionFileCount { get; set; }

        public string FinalOutputFile { get; set; }

        public string ExceptionOutputFolder { get; set; }

        public int InitialRowsIn { get; set; }

        public int FinalRowsOut { get; set; }

        public int TotalErrorRows { get; set; }

        /// <summary>
        /// Rebuilds the lists and the file count on every call. getStepImageIndex may be null, in
        /// which case ImageIndex stays 0.
        /// </summary>
        public void PopulateResultSummary(ETLEngine engine, bool preview, Func<IETLStep, int> getStepImageIndex)
        {
            this.AllStepsSummary = new List<ETLStepSummary>();
            this.ExceptionOuputs = new Dictionary<string, int>();
            this.ExceptionFileCount = 0;
            foreach (IETLStep step in engine.Steps)
            {
                // In preview mode, FastTableInput and FastTableOutput steps are left out; steps
                // with no name are left out in every mode.
                if (!preview || (!(step is FastTableOutput) && !(step is FastTableInput)))
                {
                    if (!string.IsNullOrEmpty(step.Name))
                    {
                        ETLStepSummary item = new ETLStepSummary
                        {
                            StepName = step.Name,
                            ColumnsToDrop = this.GetColumnToDrop(engine.GetRealStep(step))
                        };
                        // affectedRows[0] is the step's output row count and affectedRows[1] the
                        // count sent to its extra output; a count below 1 is reported as 0.
                        int[] affectedRows = engine.GetAffectedRows(step);
                        // Rows in are the rows processed by the output that feeds this step's
                        // first input, so each reported step needs at least one input.
                        IETLOutput outputStepTiedToInput = ETLEngine.FindOutputTiedToInput(engine.Steps, step.Inputs[0]);
                        item.RowsInput = engine.ProcessedRowsForOutput(outputStepTiedToInput);
                        // A search-and-replace step passes every row through, so its rows out
                        // equal its rows in.
                        item.RowsOutput = (step is SearchReplaceStep) ? item.RowsInput : affectedRows[0];
                        item.RowsToExtraFile = (affectedRows[1] > 0) ? affectedRows[1] : 0;
                        if (getStepImageIndex != null)
                        {
                            item.ImageIndex = getStepImageIndex(step);
                        }
                        this.AllStepsSummary.Add(item);
                        // Extra-file details are collected only when exception export is on, and
                        // only for outputs that are wired to a CsvExportStep and produced rows.
                        if (engine.ErrorOptions.ExportExceptionOutput)
                        {
                            foreach (IETLOutput output in step.Outputs)
                            {
                                int outputRows = engine.ProcessedRowsForOutput(output);
                                IETLInput input = output.Input;
                                if ((input != null) && (input is CsvExportStep))
                                {
                                    CsvExportStep csvExportStep = input as CsvExportStep;
                                    if (outputRows > 0)
                                    {
                                        // A filter's extra file sets the file type only. It is not
                                        // counted as an exception file, and RowsToExtraFile keeps
                                        // the engine's count.
                                        if (step is FilterStep)
                                        {
                                            item.OutputFileType = OutputFileType.FilterOutput;
                                        }
                                        else
                                        {
                                            this.ExceptionFileCount++;
                                            // The file type is chosen by the output caption first
                                            // and by step type second; any other step keeps the
                                            // default OutputFileType.
                                            if (output.Caption.Contains("Exceptions"))
                                            {
                                                item.OutputFileType = OutputFileType.ExceptionOutput;
                                            }
                                            else if (step is DeduplicateStep)
                                            {
                                                item.OutputFileType = OutputFileType.DeduplicateOutput;
                                            }
                                            string uniqueFileName = csvExportStep.UniqueFileName;
                                            // A relative export name is placed under the exception
                                            // output folder, so 'errors.csv' with the folder
                                            // C:\Out becomes C:\Out\errors.csv.
                                            item.ExtraOutputFile = Path.IsPathRooted(uniqueFileName) ? uniqueFileName : Path.Combine(engine.ErrorOptions.OutputFolder, uniqueFileName);
                                            // The dictionary is keyed by full path, so two outputs
                                            // that resolve to the same path make Dictionary.Add
                                            // throw.
                                            this.ExceptionOuputs.Add(item.ExtraOutputFile, outputRows);
                                            item.RowsToExtraFile = outputRows;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // When every step was left out, for example a preview containing only table input and
            // output, both totals come from the first step's first output and no error rows are
            // reported.
            if (this.AllStepsSummary.Count == 0 && engine.Steps.Length != 0)
            {
                this.FinalRowsOut = this.InitialRowsIn = engine.ProcessedRowsForOutput(engine.Steps.First().Outputs[0]);
                this.TotalErrorRows = 0;
            }
            else
            {
                // Totals are the rows in of the first reported step, the rows out of the last one,
                // and the sum of rows sent to extra files; steps with 3, 0 and 5 extra rows give
                // 8.
                this.InitialRowsIn = this.AllStepsSummary.First().RowsInput;
                this.FinalRowsOut = this.AllStepsSummary.Last().RowsOutput;
                this.TotalErrorRows = this.AllStepsSummary.Sum(s => s.RowsToExtraFile);
            }
        }

        /// <summary>
        /// Only a split-column step reports columns to drop; every other step gives an empty list.
        /// </summary>
        private List<string> GetColumnToDrop(IETLStep step)
        {
            List<string> columnNames = new List<string>();
            if (step is SplitColumnStep)
            {
                columnNames.AddRange(((SplitColumnStep)step).SplitExpression.ColumnsToDrop);
            }
            return columnNames;
        }
    }

    public class ETLStepSummary
    {
        public int ImageIndex { get; set; }

        public string StepName { get; set; }

        public int RowsInput { get; set; }

        public int RowsOutput { get; set; }

        public int RowsToExtraFile { get; set; }

        public string ExtraOutputFile { get; set; }

        public OutputFileType OutputFileType { get; set; }

        public List<string> ColumnsToDrop { get; set; }
    }
}
