// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
using System;
using System.Xml.Linq;

namespace Quest.QP5
{
    /// <summary>
    /// CREATE TRIGGER: TRIGGER with the trigger's QNAME, then TRIGGER_BODY holding TIMING, EVENTS/EVENT
    /// (COLUMN_LIST for UPDATE OF), TRIGGER_ON (@object), REFERENCING (NEW_ROW, OLD_ROW, NEW_TABLE,
    /// OLD_TABLE with ALIAS), TRIGGER_TYPE, [NOT] SECURED tokens, TRIGGER_WHEN/EXPR and STMT (the body).
    /// </summary>
    internal partial class StatementBuilder
    {
        private XElement Tok()
        {
            var t = _t[_p++];
            return new XElement("TOKEN", new XAttribute("value", t.Upper), new XAttribute("_s", t.Start), new XAttribute("_e", t.End));
        }

        private XElement CreateTrigger(int k)
        {
            _p = k;
            Expect("TRIGGER");
            var trigger = new XElement("TRIGGER", QName());
            var body = new XElement("TRIGGER_BODY");
            trigger.Add(body);
            if (Accept("NO")) Expect("CASCADE");
            var timing = new XElement("TIMING");
            if (At("BEFORE") || At("AFTER")) timing.Add(Tok());
            else if (At("INSTEAD")) { timing.Add(Tok()); Expect("OF"); }
            else throw new FormatException("BEFORE, AFTER or INSTEAD OF expected.");
            body.Add(timing);
            var events = new XElement("EVENTS");
            do
            {
                var ev = new XElement("EVENT");
                if (!(At("INSERT") || At("DELETE") || At("UPDATE"))) throw new FormatException("INSERT, DELETE or UPDATE expected.");
                bool update = At("UPDATE");
                ev.Add(Tok());
                if (update && Accept("OF"))
                {
                    var cols = new XElement("COLUMN_LIST");
                    do cols.Add(new XElement("COLUMN", QName())); while (Accept(","));
                    ev.Add(cols);
                }
                events.Add(ev);
            } while (Accept("OR"));
            body.Add(events);
            Expect("ON");
            body.Add(new XElement("TRIGGER_ON", new XAttribute("object", timing.Element("TOKEN").Attribute("value").Value == "INSTEAD" ? "view" : "table"), QName()));
            if (Accept("REFERENCING"))
            {
                var refs = new XElement("REFERENCING");
                while (At("OLD") || At("NEW") || At("OLD_TABLE") || At("NEW_TABLE"))
                {
                    var word = Tok();
                    string kind = word.Attribute("value").Value;
                    if ((kind == "OLD" || kind == "NEW") && Accept("TABLE")) kind += "_TABLE";
                    else if (kind == "OLD" || kind == "NEW") { Accept("ROW"); kind += "_ROW"; }
                    var alias = new XElement("ALIAS");
                    if (At("AS")) alias.Add(Tok());
                    alias.Add(QName());
                    if (kind.EndsWith("_TABLE")) word.SetAttributeValue("value", kind);
                    refs.Add(new XElement(kind, word, alias));
                }
                body.Add(refs);
            }
            if (At("FOR") && Is(_p + 1, "EACH"))
                body.Add(new XElement("TRIGGER_TYPE", Tok(), Tok(), Tok()));
            if (Accept("MODE")) _p++;
            if (At("NOT") && Is(_p + 1, "SECURED")) { body.Add(Tok()); body.Add(Tok()); }
            else if (At("SECURED")) body.Add(Tok());
            if (Accept("WHEN"))
            {
                int from = _p + 1;
                SkipParens();
                body.Add(new XElement("TRIGGER_WHEN", Span("EXPR", from, _p - 1)));
            }
            body.Add(Span("STMT", _p, _t.Count));
            _p = _t.Count;
            return trigger;
        }
    }
}
