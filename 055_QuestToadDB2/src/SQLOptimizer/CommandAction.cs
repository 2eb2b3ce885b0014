using System;
using System.Xml;


namespace Quest.Toad.DB2.SQLOptimizer
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum CommandAction {
        oaNone,
        oaRewrite,
        oaFormat,
        oaGetPlan,
        oaRunResult,
        oaRunElapsedTime,
        oaRunResponseTime,
    }
}
