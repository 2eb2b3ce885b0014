// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Quest.QP5
{
    /// <summary>
    /// Parse trees for the DB2 DDL statements a schema script holds: CREATE TABLE, CREATE INDEX,
    /// CREATE VIEW, CREATE TRIGGER (StatementBuilder.Trigger.cs), ALTER TABLE ... ADD, CREATE SCHEMA, SET SCHEMA/PATH and COMMENT ON. Each
    /// element carries _s/_e (its text's start and end in the statement); names are QNAME elements
    /// with one IDENTIFIER per part (value as written, dbvalue as the catalog keeps it).
    /// Anything else is Unknown.
    /// </summary>
    internal partial class StatementBuilder
    {
        private static readonly HashSet<string> s_columnEnd = new HashSet<string> { ",", ")" };

        private ChunkTypes BuildStatement(XElement chunk)
        {
            _p = 0;
            if (Is(0, "CREATE"))
            {
                int k = 1;
                if (Is(1, "OR") && Is(2, "REPLACE")) k = 3;
                if (Is(k, "TABLE") || (Is(k, "SUMMARY") && Is(k + 1, "TABLE")))
                {
                    chunk.Add(CreateTable(k));
                    return ChunkTypes.CreateTable;
                }
                if (Is(k, "INDEX") || (Is(k, "UNIQUE") && Is(k + 1, "INDEX")))
                {
                    chunk.Add(CreateIndex(k));
                    return ChunkTypes.CreateIndex;
                }
                if (Is(k, "VIEW"))
                {
                    chunk.Add(CreateView(k));
                    return ChunkTypes.CreateView;
                }
                if (Is(k, "TRIGGER"))
                {
                    chunk.Add(CreateTrigger(k));
                    return ChunkTypes.CreateTrigger;
                }
                if (Is(k, "SCHEMA"))
                {
                    chunk.Add(Tokens(0, _t.Count));
                    return ChunkTypes.CreateSchema;
                }
                return ChunkTypes.Unknown;
            }
            if (Is(0, "ALTER") && Is(1, "TABLE"))
            {
                var alter = AlterTable();
                if (alter == null) return ChunkTypes.Unknown;
                chunk.Add(alter);
                return ChunkTypes.AlterTable;
            }
            if (Is(0, "SET"))
            {
                var set = Set();
                if (set == null) return ChunkTypes.Unknown;
                chunk.Add(set);
                return ChunkTypes.Set;
            }
            if (Is(0, "COMMENT") && Is(1, "ON"))
            {
                var comment = CommentOn();
                if (comment == null) return ChunkTypes.Unknown;
                chunk.Add(comment);
                return ChunkTypes.CreateComment;
            }
            return ChunkTypes.Unknown;
        }

        #region Tokens

        private Token T(int i) { return i >= 0 && i < _t.Count ? _t[i] : null; }
        private bool Is(int i, string word) { var t = T(i); return t != null && t.Is(word); }
        private bool At(string word) { return Is(_p, word); }
        private bool AtEnd { get { return _p >= _t.Count; } }

        private bool Accept(string word)
        {
            if (!At(word)) return false;
            _p++;
            return true;
        }

        private void Expect(string word)
        {
            if (!Accept(word))
                throw new FormatException(string.Format("{0} expected{1}.", word, AtEnd ? " at the end of the statement" : " before \"" + _t[_p].Text + "\""));
        }

        private int StartOf(int i) { return i < _t.Count ? _t[i].Start : _text.Length; }
        private int EndOf(int i) { return i > 0 ? _t[Math.Min(i, _t.Count) - 1].End : 0; }

        private XElement Span(string name, int from, int to)
        {
            return new XElement(name, new XAttribute("_s", StartOf(from)), new XAttribute("_e", Math.Max(StartOf(from), EndOf(to))));
        }

        private XElement Tokens(int from, int to)
        {
            var e = Span("STATEMENT", from, to);
            for (int i = from; i < to && i < _t.Count; i++)
                e.Add(new XElement("TOKEN", new XAttribute("value", _t[i].Upper), new XAttribute("cat", Piece.Category(_t[i])),
                    new XAttribute("_s", _t[i].Start), new XAttribute("_e", _t[i].End)));
            return e;
        }

        /// <summary>Skips to the matching ")" of the "(" at the current position; gives the index of the ")".</summary>
        private int SkipParens()
        {
            int depth = 0;
            for (; _p < _t.Count; _p++)
            {
                if (_t[_p].Is("(")) depth++;
                else if (_t[_p].Is(")") && --depth == 0) return _p++;
            }
            throw new FormatException(") expected at the end of the statement.");
        }

        /// <summary>An expression up to a top-level comma or closing parenthesis (or one of the stop words).</summary>
        private XElement Expr(params string[] stopWords)
        {
            int from = _p, depth = 0;
            for (; _p < _t.Count; _p++)
            {
                var t = _t[_p];
                if (depth == 0 && (t.Kind == TokenKind.Symbol && s_columnEnd.Contains(t.Text))) break;
                if (depth == 0 && t.Kind == TokenKind.Word && stopWords.Contains(t.Upper)) break;
                if (t.Is("(")) depth++;
                else if (t.Is(")")) depth--;
            }
            return Span("EXPR", from, _p);
        }

        #endregion

        #region Names

        private bool AtName { get { var t = T(_p); return t != null && (t.Kind == TokenKind.Word || t.Kind == TokenKind.Quoted); } }

        private XElement QName()
        {
            if (!AtName)
                throw new FormatException(AtEnd ? "A name expected at the end of the statement." : "A name expected before \"" + _t[_p].Text + "\".");
            int from = _p;
            var parts = new List<Token> { _t[_p++] };
            while (At(".") && T(_p + 1) != null && (T(_p + 1).Kind == TokenKind.Word || T(_p + 1).Kind == TokenKind.Quoted))
            {
                _p++;
                parts.Add(_t[_p++]);
            }
            var q = Span("QNAME", from, _p);
            q.SetAttributeValue("value", string.Join(".", parts.Select(p => p.DbValue)));
            foreach (var p in parts)
                q.Add(new XElement("IDENTIFIER", new XAttribute("value", p.Text), new XAttribute("dbvalue", p.DbValue),
                    new XAttribute("_s", p.Start), new XAttribute("_e", p.End)));
            return q;
        }

        /// <summary>"(a, b DESC, ...)" as COLUMN_LIST/COLUMN/QNAME (element name given).</summary>
        private XElement ColumnList(string listName, string itemName, bool orders)
        {
            int from = _p;
            Expect("(");
            var list = new XElement(listName);
            do
            {
                int itemFrom = _p;
                var item = new XElement(itemName, QName());
                if (orders)
                {
                    if (Accept("ASC")) item.Add(new XElement("ASC"));
                    else if (Accept("DESC")) item.Add(new XElement("DESC"));
                    else if (Accept("RANDOM")) item.Add(new XElement("RANDOM"));
                }
                item.SetAttributeValue("_s", StartOf(itemFrom));
                item.SetAttributeValue("_e", EndOf(_p));
                list.Add(item);
            } while (Accept(","));
            Expect(")");
            list.SetAttributeValue("_s", StartOf(from));
            list.SetAttributeValue("_e", EndOf(_p));
            return list;
        }

        private XElement TablespaceClause(string listName)
        {
            return new XElement(listName, new XElement("TABLESPACE", QName()));
        }

        #endregion

        #region Types

        private static readonly string[][] s_multiWordTypes =
        {
            new[] { "CHARACTER", "VARYING" }, new[] { "CHAR", "VARYING" }, new[] { "DOUBLE", "PRECISION" },
            new[] { "LONG", "VARCHAR" }, new[] { "LONG", "VARGRAPHIC" }, new[] { "CHARACTER", "LARGE", "OBJECT" },
            new[] { "CHAR", "LARGE", "OBJECT" }, new[] { "BINARY", "LARGE", "OBJECT" }, new[] { "BINARY", "VARYING" },
        };

        private static readonly HashSet<string> s_builtInTypes = new HashSet<string>
        {
            "CHAR", "CHARACTER", "VARCHAR", "CHARACTER VARYING", "CHAR VARYING", "LONG VARCHAR", "CLOB", "CHARACTER LARGE OBJECT",
            "CHAR LARGE OBJECT", "GRAPHIC", "VARGRAPHIC", "LONG VARGRAPHIC", "DBCLOB", "BLOB", "BINARY LARGE OBJECT", "BINARY",
            "VARBINARY", "BINARY VARYING", "SMALLINT", "INTEGER", "INT", "BIGINT", "DECIMAL", "DEC", "NUMERIC", "DECFLOAT", "REAL",
            "DOUBLE", "DOUBLE PRECISION", "FLOAT", "DATE", "TIME", "TIMESTAMP", "XML", "ROWID", "BOOLEAN",
        };

        private XElement DataType()
        {
            int from = _p;
            var type = new XElement("TYPE");
            string name = null;
            foreach (var words in s_multiWordTypes)
            {
                if (words.Select((w, i) => Is(_p + i, w)).All(b => b))
                {
                    name = string.Join(" ", words);
                    var q = Span("QNAME", _p, _p + words.Length);
                    q.SetAttributeValue("value", name);
                    for (int i = 0; i < words.Length; i++)
                        q.Add(new XElement("IDENTIFIER", new XAttribute("value", _t[_p + i].Text), new XAttribute("dbvalue", words[i])));
                    _p += words.Length;
                    type.Add(q);
                    break;
                }
            }
            if (name == null)
            {
                var q = QName();
                name = (string)q.Attribute("value");
                type.Add(q);
            }
            type.SetAttributeValue("cat", s_builtInTypes.Contains(name) ? "sys" : "ref");
            if (At("("))
            {
                Expect("(");
                int sizeFrom = _p;
                var sizeToken = _t[_p++];
                string sizeText = sizeToken.Text, sizePrefix = null;
                // A size written with its prefix, as in BLOB(2G), lexes as one number token.
                if (sizeToken.Kind == TokenKind.Number && sizeText.Length > 1 && "KMG".IndexOf(char.ToUpperInvariant(sizeText[sizeText.Length - 1])) >= 0)
                {
                    sizePrefix = sizeText.Substring(sizeText.Length - 1).ToUpperInvariant();
                    sizeText = sizeText.Substring(0, sizeText.Length - 1);
                }
                var size = new XElement("SIZE", new XAttribute("value", sizeText));
                if (sizePrefix == null && AtName && (At("K") || At("M") || At("G")))
                    sizePrefix = _t[_p++].Upper;
                if (sizePrefix != null)
                    size.Add(new XElement("PREFIX", new XAttribute("value", sizePrefix)));
                if (At("OCTETS") || At("CODEUNITS16") || At("CODEUNITS32"))
                    size.Add(new XElement("UNITS", new XAttribute("value", _t[_p++].Upper)));
                size.SetAttributeValue("_s", StartOf(sizeFrom));
                size.SetAttributeValue("_e", EndOf(_p));
                type.Add(size);
                if (Accept(","))
                    type.Add(new XElement("SCALE", new XAttribute("value", _t[_p++].Text)));
                Expect(")");
            }
            if (At("FOR") && Is(_p + 2, "DATA"))
            {
                string kind = T(_p + 1).Upper;
                _p += 3;
                if (kind == "BIT") type.SetAttributeValue("for_bit_data", "true");
                else type.SetAttributeValue("for_" + kind.ToLowerInvariant() + "_data", "true");
            }
            type.SetAttributeValue("_s", StartOf(from));
            type.SetAttributeValue("_e", EndOf(_p));
            return type;
        }

        #endregion

        #region CREATE TABLE

        private XElement CreateTable(int k)
        {
            _p = k;
            Accept("SUMMARY");
            Expect("TABLE");
            int from = 0;
            var table = new XElement("TABLE", QName());
            if (Accept("LIKE"))
                table.Add(new XElement("CREATE_LIKE", QName()));
            else if (At("AS"))
            {
                _p++;
                Expect("(");
                var expr = Expr();
                expr.SetAttributeValue("cat", "query");
                Expect(")");
                table.Add(new XElement("CREATE_AS", expr));
            }
            else
            {
                Expect("(");
                do
                {
                    if (At("CONSTRAINT") || At("PRIMARY") || At("UNIQUE") || At("FOREIGN") || At("CHECK"))
                        table.Add(TableConstraint());
                    else
                        ColumnSpec(table);
                } while (Accept(","));
                Expect(")");
            }
            TableOptions(table);
            table.SetAttributeValue("_s", StartOf(from));
            table.SetAttributeValue("_e", EndOf(_p));
            return table;
        }

        private void ColumnSpec(XElement table)
        {
            int from = _p;
            var col = new XElement("COLUMN_SPEC", QName());
            col.Add(DataType());
            while (!AtEnd && !At(",") && !At(")"))
            {
                if (Accept("NOT"))
                {
                    Expect("NULL");
                    col.Add(new XElement("CONSTRAINT", new XAttribute("type", "not_null")));
                }
                else if (Accept("NULL")) { }
                else if (At("WITH") && Is(_p + 1, "DEFAULT"))
                {
                    _p += 2;
                    col.Add(DefaultClause());
                }
                else if (Accept("DEFAULT"))
                    col.Add(DefaultClause());
                else if (At("GENERATED"))
                    col.Add(Generated());
                else if (At("PRIMARY") && Is(_p + 1, "KEY"))
                {
                    _p += 2;
                    table.Add(InlineKey("primary_key", col));
                }
                else if (Accept("UNIQUE"))
                    table.Add(InlineKey("unique", col));
                else if (At("CONSTRAINT") || At("CHECK") || At("REFERENCES"))
                    table.Add(InlineConstraint(col));
                else if (Accept("INLINE"))
                {
                    Expect("LENGTH");
                    col.Add(new XElement("INLINE_LENGTH", new XElement("SIZE", new XAttribute("value", _t[_p++].Text))));
                }
                else if (At("NOT") == false && (At("LOGGED") || At("COMPACT")))
                    col.Add(new XElement(_t[_p++].Upper, new XAttribute("value", "true")));
                else
                    throw new FormatException("Unexpected \"" + _t[_p].Text + "\" in the definition of a column.");
            }
            col.SetAttributeValue("_s", StartOf(from));
            col.SetAttributeValue("_e", EndOf(_p));
            table.Add(col);
        }

        private XElement DefaultClause()
        {
            int from = _p;
            var d = new XElement("DEFAULT");
            if (!AtEnd && !At(",") && !At(")") && !At("NOT") && !At("NULL") || At("NULL") && false)
            {
                var expr = Expr("NOT", "GENERATED", "PRIMARY", "UNIQUE", "CHECK", "CONSTRAINT", "REFERENCES", "INLINE", "LOGGED", "COMPACT");
                d.Add(expr);
            }
            d.SetAttributeValue("_s", StartOf(from));
            d.SetAttributeValue("_e", EndOf(_p));
            return d;
        }

        private XElement Generated()
        {
            Expect("GENERATED");
            var g = new XElement("IDENTITY");
            if (Accept("ALWAYS")) g.Add(new XElement("ALWAYS"));
            else if (Accept("BY")) { Expect("DEFAULT"); g.Add(new XElement("BY_DEFAULT")); }
            Expect("AS");
            if (Accept("IDENTITY"))
            {
                if (At("(")) SkipParens();
                return g;
            }
            var gen = new XElement("GENERATED", g.Elements());
            if (At("("))
            {
                _p++;
                gen.Add(Expr());
                Expect(")");
            }
            else
            {
                while (!AtEnd && !At(",") && !At(")")) _p++;
            }
            return gen;
        }

        private XElement InlineKey(string type, XElement col)
        {
            var name = col.Element("QNAME");
            return new XElement("CONSTRAINT", new XAttribute("type", type),
                new XElement("COLUMN_LIST", new XElement("COLUMN", new XElement(name))));
        }

        private XElement InlineConstraint(XElement col)
        {
            XElement name = null;
            if (Accept("CONSTRAINT")) name = QName();
            XElement c;
            if (Accept("CHECK"))
            {
                c = new XElement("CONSTRAINT", new XAttribute("type", "check"));
                Expect("(");
                c.Add(Expr());
                Expect(")");
            }
            else if (At("REFERENCES"))
            {
                c = new XElement("CONSTRAINT", new XAttribute("type", "foreign_key"),
                    new XElement("COLUMN_LIST", new XElement("COLUMN", new XElement(col.Element("QNAME")))));
                c.Add(References());
            }
            else if (At("PRIMARY") && Is(_p + 1, "KEY"))
            {
                _p += 2;
                c = InlineKey("primary_key", col);
            }
            else if (Accept("UNIQUE"))
                c = InlineKey("unique", col);
            else
                throw new FormatException("A constraint expected.");
            if (name != null) c.AddFirst(name);
            return c;
        }

        private XElement TableConstraint()
        {
            int from = _p;
            XElement name = null;
            if (Accept("CONSTRAINT")) name = QName();
            XElement c;
            if (At("PRIMARY"))
            {
                _p++;
                Expect("KEY");
                c = new XElement("CONSTRAINT", new XAttribute("type", "primary_key"), ColumnList("COLUMN_LIST", "COLUMN", false));
            }
            else if (Accept("UNIQUE"))
                c = new XElement("CONSTRAINT", new XAttribute("type", "unique"), ColumnList("COLUMN_LIST", "COLUMN", false));
            else if (Accept("FOREIGN"))
            {
                Expect("KEY");
                c = new XElement("CONSTRAINT", new XAttribute("type", "foreign_key"), ColumnList("COLUMN_LIST", "COLUMN", false));
                c.Add(References());
            }
            else if (Accept("CHECK"))
            {
                c = new XElement("CONSTRAINT", new XAttribute("type", "check"));
                Expect("(");
                c.Add(Expr());
                Expect(")");
            }
            else
                throw new FormatException("PRIMARY KEY, UNIQUE, FOREIGN KEY or CHECK expected.");
            if (name != null) c.AddFirst(name);
            ConstraintAttributes(c);
            c.SetAttributeValue("_s", StartOf(from));
            c.SetAttributeValue("_e", EndOf(_p));
            return c;
        }

        private XElement References()
        {
            Expect("REFERENCES");
            var r = new XElement("REFERENCES", QName());
            if (At("(")) r.Add(ColumnList("COLUMN_LIST", "COLUMN", false));
            while (At("ON"))
            {
                _p++;
                string which = Accept("DELETE") ? "ON_DELETE" : Accept("UPDATE") ? "ON_UPDATE" : null;
                if (which == null) throw new FormatException("DELETE or UPDATE expected after ON.");
                string action;
                if (Accept("CASCADE")) action = "CASCADE";
                else if (Accept("RESTRICT")) action = "RESTRICT";
                else if (At("SET") && Is(_p + 1, "NULL")) { _p += 2; action = "SET_NULL"; }
                else if (At("NO") && Is(_p + 1, "ACTION")) { _p += 2; action = "NO_ACTION"; }
                else throw new FormatException("A referential action expected.");
                r.Add(new XElement(which, new XElement(action)));
            }
            return r;
        }

        private void ConstraintAttributes(XElement c)
        {
            var attrs = new XElement("CONSTRAINT_ATTRIBUTES");
            while (true)
            {
                if (At("NOT") && Is(_p + 1, "ENFORCED")) { _p += 2; attrs.Add(new XElement("ENFORCED", new XAttribute("value", "false"))); }
                else if (Accept("ENFORCED")) attrs.Add(new XElement("ENFORCED", new XAttribute("value", "true")));
                else if (At("NOT") && Is(_p + 1, "TRUSTED")) { _p += 2; attrs.Add(new XElement("TRUSTED", new XAttribute("value", "false"))); }
                else if (Accept("TRUSTED")) attrs.Add(new XElement("TRUSTED", new XAttribute("value", "true")));
                else if (At("ENABLE") || At("DISABLE"))
                {
                    bool on = _t[_p++].Is("ENABLE");
                    Expect("QUERY");
                    Expect("OPTIMIZATION");
                    attrs.Add(new XElement("ENABLE_QUERY_OPTIMIZATION", new XAttribute("value", on ? "true" : "false")));
                }
                else break;
            }
            if (attrs.HasElements) c.Add(attrs);
        }

        private void TableOptions(XElement table)
        {
            while (!AtEnd)
            {
                if (At("IN"))
                {
                    _p++;
                    table.Add(TablespaceClause("TABLESPACES"));
                }
                else if (At("INDEX") && Is(_p + 1, "IN"))
                {
                    _p += 2;
                    table.Add(TablespaceClause("INDEX_TABLESPACES"));
                }
                else if (At("LONG") && Is(_p + 1, "IN"))
                {
                    _p += 2;
                    table.Add(TablespaceClause("LONG_DATA_TABLESPACES"));
                }
                else if (At("ORGANIZE") && Is(_p + 1, "BY"))
                {
                    _p += 2;
                    var org = new XElement("ORGANIZE_BY");
                    if (Accept("ROW")) org.Add(new XElement("ROW"));
                    else if (Accept("COLUMN")) org.Add(new XElement("COLUMN"));
                    table.Add(org);
                }
                else if (At("DISTRIBUTE") && Is(_p + 1, "BY"))
                {
                    _p += 2;
                    Accept("HASH");
                    table.Add(new XElement("DISTRIBUTE_BY", ColumnList("COLUMN_LIST", "COLUMN", false)));
                }
                else if (At("DATA") && Is(_p + 1, "CAPTURE"))
                {
                    _p += 2;
                    _p++;
                }
                else if (At("NOT") && Is(_p + 1, "LOGGED") && Is(_p + 2, "INITIALLY"))
                {
                    _p += 3;
                    table.Add(new XElement("LOGGED_INITIALLY", new XAttribute("value", "false")));
                }
                else if (At("COMPRESS"))
                {
                    _p += 2;
                }
                else if (At("CCSID"))
                {
                    _p++;
                    table.Add(new XElement("CCSID", new XElement(_t[_p++].Upper)));
                }
                else if (At("("))
                    SkipParens();
                else
                    _p++;
            }
        }

        #endregion

        #region CREATE INDEX

        private XElement CreateIndex(int k)
        {
            _p = k;
            var index = new XElement("INDEX");
            if (At("UNIQUE"))
                index.Add(new XElement("UNIQUE", new XElement("TOKEN", new XAttribute("value", _t[_p++].Upper))));
            Expect("INDEX");
            index.Add(QName());
            Expect("ON");
            var on = new XElement("INDEX_ON", QName());
            int from = _p;
            Expect("(");
            do
            {
                var item = new XElement("INDEX_ITEM", QName());
                if (Accept("ASC")) item.Add(new XElement("ASC"));
                else if (Accept("DESC")) item.Add(new XElement("DESC"));
                else if (Accept("RANDOM")) item.Add(new XElement("RANDOM"));
                on.Add(item);
            } while (Accept(","));
            Expect(")");
            index.Add(on);
            while (!AtEnd)
            {
                if (At("INCLUDE") && Is(_p + 1, "("))
                {
                    _p++;
                    index.Add(new XElement("INCLUDE_COLUMNS", ColumnList("COLUMN_LIST", "COLUMN", false)));
                }
                else if (At("CLUSTER"))
                    index.Add(new XElement("CLUSTER", new XElement("TOKEN", new XAttribute("value", _t[_p++].Upper))));
                else if (Accept("IN"))
                    index.Add(new XElement("TABLESPACE", QName()));
                else if (At("PCTFREE"))
                {
                    _p++;
                    index.Add(new XElement("PCTFREE", new XAttribute("value", _t[_p++].Text)));
                }
                else if ((At("ALLOW") || At("DISALLOW")) && Is(_p + 1, "REVERSE"))
                {
                    string word = _t[_p].Upper;
                    _p += 2;
                    Accept("SCANS");
                    index.Add(new XElement("REVERSE_SCANS", new XElement(word, new XElement("TOKEN", new XAttribute("value", word)))));
                }
                else if ((At("INCLUDE") || At("EXCLUDE")) && Is(_p + 1, "NULL"))
                {
                    bool include = At("INCLUDE");
                    _p += 2;
                    Accept("KEYS");
                    index.Add(new XElement("INCLUDE_NULL_KEYS", new XAttribute("value", include ? "true" : "false")));
                }
                else if (At("COMPRESS") && (Is(_p + 1, "YES") || Is(_p + 1, "NO")))
                {
                    index.Add(new XElement("COMPRESSION", new XAttribute("value", Is(_p + 1, "YES") ? "true" : "false")));
                    _p += 2;
                }
                else if (At("PAGE") && Is(_p + 1, "SPLIT"))
                {
                    _p += 2;
                    if (At("LOW") || At("HIGH") || At("SYMMETRIC"))
                    {
                        string word = _t[_p++].Upper;
                        index.Add(new XElement("PAGE_SPLIT", new XElement(word, new XElement("TOKEN", new XAttribute("value", word)))));
                    }
                }
                else if (At("("))
                    SkipParens();
                else
                    _p++;
            }
            return index;
        }

        #endregion

        #region CREATE VIEW

        private XElement CreateView(int k)
        {
            _p = k;
            Expect("VIEW");
            var view = new XElement("VIEW", QName());
            if (At("("))
            {
                int from = _p;
                Expect("(");
                do
                {
                    view.Add(new XElement("COLUMN_SPEC", QName()));
                } while (Accept(","));
                Expect(")");
            }
            Expect("AS");
            int exprFrom = _p, end = _t.Count;
            for (int i = _p; i + 2 < _t.Count; i++)
                if (_t[i].Is("WITH") && (_t[i + 1].Is("CHECK") || ((_t[i + 1].Is("CASCADED") || _t[i + 1].Is("LOCAL")) && _t[i + 2].Is("CHECK"))))
                {
                    end = i;
                    break;
                }
            var expr = Span("EXPR", exprFrom, end);
            expr.SetAttributeValue("cat", "query");
            view.Add(new XElement("CREATE_AS", expr));
            _p = end;
            if (Accept("WITH"))
            {
                var check = new XElement("WITH_CHECK_OPTION");
                if (Accept("CASCADED")) check.Add(new XElement("CASCADED"));
                else if (Accept("LOCAL")) check.Add(new XElement("LOCAL"));
                view.Add(check);
                _p = _t.Count;
            }
            return view;
        }

        #endregion

        #region ALTER TABLE, SET, COMMENT ON

        private XElement AlterTable()
        {
            _p = 2;
            var alter = new XElement("ALTER_TABLE", QName());
            bool any = false;
            while (!AtEnd)
            {
                if (Accept("ADD"))
                {
                    var add = new XElement("ADD_COLUMN_OR_CONSTRAINT");
                    if (At("CONSTRAINT") || At("PRIMARY") || At("UNIQUE") || At("FOREIGN") || At("CHECK"))
                        add.Add(TableConstraint());
                    else
                    {
                        Accept("COLUMN");
                        ColumnSpec(add);
                        // an inline constraint of the added column stays with the column's add
                    }
                    alter.Add(add);
                    any = true;
                }
                else if (At("FOREIGN") || At("PRIMARY") || At("CONSTRAINT"))
                {
                    alter.Add(new XElement("ADD_COLUMN_OR_CONSTRAINT", TableConstraint()));
                    any = true;
                }
                else
                    return null;
            }
            return any ? alter : null;
        }

        private XElement Set()
        {
            _p = 1;
            Accept("CURRENT");
            string what = At("SCHEMA") || At("SQLID") ? "SET_SCHEMA" : At("PATH") || At("FUNCTION") ? "SET_PATH" : null;
            if (what == null) return null;
            _p++;
            if (_p < _t.Count && _t[_p].Is("PATH")) _p++;
            Accept("=");
            if (AtEnd) return null;
            var rhs = new XElement("RHS");
            if (_t[_p].Kind == TokenKind.String)
            {
                var t = _t[_p++];
                rhs.Add(new XElement("QNAME", new XAttribute("value", t.DbValue), new XElement("IDENTIFIER", new XAttribute("value", t.Text), new XAttribute("dbvalue", t.DbValue))));
            }
            else
                rhs.Add(QName());
            return new XElement(what, rhs);
        }

        private XElement CommentOn()
        {
            _p = 2;
            string kind = _t.Count > _p ? _t[_p].Upper : null;
            if (kind == null) return null;
            _p++;
            var comment = new XElement("COMMENT_ON", new XAttribute("type", kind.ToLowerInvariant()), QName());
            Expect("IS");
            if (AtEnd || _t[_p].Kind != TokenKind.String) return null;
            var lit = _t[_p++];
            comment.Add(new XElement("OBJECT_COMMENT", new XElement("LITERAL", new XAttribute("value", lit.Text), new XAttribute("dbvalue", lit.DbValue))));
            return comment;
        }

        #endregion
    }
}
