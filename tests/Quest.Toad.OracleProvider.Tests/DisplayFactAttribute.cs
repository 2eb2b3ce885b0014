using System;
using Xunit;

namespace Quest.Toad.OracleProvider.Tests
{
    /// <summary>A test that creates WinForms controls: Mono needs an X display (e.g. Xvfb) for them.</summary>
    public sealed class DisplayFactAttribute : FactAttribute
    {
        public DisplayFactAttribute()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")) && Environment.OSVersion.Platform == PlatformID.Unix)
                Skip = "Needs an X display (run under Xvfb).";
        }
    }
}
