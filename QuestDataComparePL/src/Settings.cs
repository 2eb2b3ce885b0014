/*
 * Gives the compare engine fixed log texts and four one-line helpers that pass a message to
 * System.Diagnostics.Trace as information, warning or error. The output goes wherever the
 * configured trace listeners send it.
 */
using System;
using System.Diagnostics;

namespace Quest.DataCompare.PL
{
    /// <summary>The compare engine's log: messages go to the trace listeners.</summary>
    public static class Settings
    {
        public const string Log__ReadingStarted = "Reading the schema started.";
        public const string Log__ReadingTables = "Reading tables.";
        public const string Log__ReadingViews = "Reading views.";
        public const string Log__ReadingColumns = "Reading columns.";
        public const string Log__ReadingIndexes = "Reading indexes.";
        public const string Log__ReadingForeignKeys = "Reading foreign keys.";
        public const string Log__ReadingTriggers = "Reading triggers.";
        public const string Log__ExtractionError = "An object could not be read.";
        public const string Log__ExtractingCompleted = "Extracting completed.";
        public const string Log__FatalReadingError = "Reading the schema failed.";
        public const string Log__ReadingCompleted = "Reading the schema completed.";

        public static void LogInfo(string message)
        {
            // Trace calls are compiled only when the TRACE symbol is defined; without it, these
            // helpers do nothing.
            Trace.TraceInformation(message);
        }

        public static void LogWarning(string message)
        {
            Trace.TraceWarning(message);
        }

        public static void LogError(string message)
        {
            Trace.TraceError(message);
        }

        public static void LogException(Exception exception)
        {
            // Logs the full ToString of the exception, with its type, message and stack trace; a
            // null exception throws NullReferenceException.
            Trace.TraceError(exception.ToString());
        }
    }
}
