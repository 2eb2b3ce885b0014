using System;

namespace Quest.Reactive
{
    class Version
    {
        public const string Short = "3.0";
        public const string BuildNumber = "102";
        public const string Full = "3.0.0.102";
        public const string CurYear = "2020";
        public const string CopyRight = "Copyright " + Quest.Reactive.Version.CurYear + " Quest Software Inc. ALL RIGHTS RESERVED.";
    }
}
