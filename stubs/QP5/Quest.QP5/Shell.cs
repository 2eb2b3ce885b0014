// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
using System;

namespace Quest.QP5
{
    /// <summary>Parser entry: splits a script into statements (chunks) and parses each one.</summary>
    public partial class Shell : IDisposable
    {
        private ParseInfoVersion _version = ParseInfoVersion.Current;
        public Shell(Language language) { Language = language; ChunkTerminator = ";"; }
        public static void Init(int flags) { }
        public static void Init() { }
        public Language Language { get; private set; }
        public string ChunkTerminator { get; set; }
        public void SetParseInfoVersion(ParseInfoVersion version) { _version = version; }
        public void SetLanguageExtensions(LanguageExtensions extensions) { }
        public ChunkList Chunks(string script) { return Chunks(script, _version); }
        public ChunkList Chunks(string script, ParseInfoVersion version) { return new ChunkList(new DdlParser(script ?? string.Empty, ChunkTerminator).Parse()); }
        public ChunkList Chunks(string script, ParseInfoVersion version, ParseInfoFlag flags) { return Chunks(script, version); }
        public void Dispose() { }
    }
}
