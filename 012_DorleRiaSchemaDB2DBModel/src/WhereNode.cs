/*
 * Holds a tree of name values and renders it, piece by piece, as a SQL WHERE condition. Each level
 * of the tree matches one column in the field list carried by WhereNodeParam, whose position
 * starts before the first field and advances with Next as Generate descends. Leaves become column
 * = 'value' tests, sibling leaves collapse into an IN list and nested branches are joined with OR
 * in brackets. A node with a null name stands for NULL and is emitted as IS NULL only when strong
 * is true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel
{
    internal class WhereNode : IComparable<WhereNode>, IEnumerable
    {
        private IEnumerable<WhereNode> _children;
        private readonly string _name;

        private IEnumerable<WhereNode> Children
        {
            get { return _children; }
            // Collections are kept as given, and any other sequence is copied to a list so
            // repeated Any, Take, First and ElementAt calls do not re-run a query.
            set { _children = value is ICollection ? value : value.ToList(); }
        }

        internal WhereNode()
        {
        }

        internal WhereNode(string name)
        {
            _name = name;
        }

        /// <summary>
        /// A node with no children is a leaf.
        /// </summary>
        private bool IsOuter => Children == null || !Children.Any();

        /// <summary>
        /// Quotes the name as an SQL string literal and doubles any embedded quote, so it's becomes
        /// 'it''s'.
        /// </summary>
        private string QName => "'" + _name.Replace("'", "''") + "'";

        internal bool NeedBrackets
        {
            get
            {
                // Requires children to be present; it is true only with two or more children whose
                // first child is a branch or a null leaf.
                if (_children.Take(2).Count() <= 1)
                {
                    return false;
                }

                var first = _children.First();
                return !first.IsOuter || first._name == null;
            }
        }

        /// <summary>
        /// Any other collection held by Children is first copied into a List so the new child can
        /// be appended.
        /// </summary>
        internal void Add(WhereNode child)
        {
            if (Children == null)
            {
                Children = new List<WhereNode>();
            }
            else if (!(Children is List<WhereNode>))
            {
                Children = Children.ToList();
            }

            ((List<WhereNode>)Children).Add(child);
        }

        /// <summary>
        /// Trace with fields {SCHEMA, NAME}, an unnamed root, a child S1 and the leaves T1 and T2
        /// under S1. The root stays at the unset position and S1 is rendered at SCHEMA, giving
        /// SCHEMA = 'S1' AND. T1 and T2 then form the value list NAME IN ('T1', 'T2').
        /// </summary>
        internal IEnumerable<string> Generate(WhereNodeParam p, bool strong)
        {
            // Position 255 means no field. For a named root, Next wraps the byte to 0 in the
            // default unchecked context, so the root's own name is tested against fields[0]. An
            // unnamed root keeps 255, and its children start at fields[0].
            if (p.Field == null && _name != null)
            {
                p = p.Next;
            }

            if (IsOuter)
            {
                if (p.Field != null)
                {
                    if (_name != null)
                    {
                        yield return p.Field;
                        yield return " = ";
                        yield return QName;
                    }
                    else if (strong)
                    {
                        yield return p.Field;
                        yield return " IS NULL";
                    }
                }
            }
            else
            {
                // In strong mode this is always true; otherwise it is true only when some
                // descendant has a name, so a subtree of null leaves adds no AND.
                bool hasChild = strong || ToPlain().Skip(1).Any(ch => ch._name != null);
                if (p.Field != null)
                {
                    if (_name != null)
                    {
                        yield return p.Field;
                        yield return " = ";
                        yield return QName;
                        if (hasChild)
                        {
                            yield return " AND ";
                        }
                    }
                    else if (strong)
                    {
                        yield return p.Field;
                        yield return " IS NULL";
                        yield return " AND ";
                    }
                }

                // Counting stops at two, and at three below, which is enough to tell one child
                // from several without enumerating them all.
                int childrenCount = Children.Take(2).Count();
                var first = Children.First();
                // When the first child is a leaf, the children are read as a value list for the
                // next field. CompareTo orders a null name first, so in a sorted list the null
                // leaf is the first child.
                if (hasChild && first.IsOuter)
                {
                    bool hasNull = first._name == null;
                    if (hasNull && strong)
                    {
                        if (childrenCount > 1 && p.Field != null)
                        {
                            yield return "(";
                        }
                        yield return p.Next.Field;
                        yield return " IS NULL";
                    }

                    // With no null child, children A, B and C give 3 and render an IN list; with
                    // children null and X the count is 1 and renders field = 'X'.
                    int countNotNull = Children.Take(3).Count() - (hasNull ? 1 : 0);
                    if (countNotNull > 0)
                    {
                        if (hasNull && strong)
                        {
                            yield return " OR ";
                        }
                        yield return p.Next.Field;
                        if (countNotNull > 1)
                        {
                            yield return " IN (";
                            foreach (var name in PlEnumerable.JoinEnum<string>(Children.Skip(hasNull ? 1 : 0).Select(ch => ch.QName), ", "))
                            {
                                yield return name;
                            }
                            yield return ")";
                        }
                        else
                        {
                            yield return " = ";
                            yield return Children.ElementAt(hasNull ? 1 : 0).QName;
                        }

                        if (hasNull && strong && childrenCount > 1 && p.Field != null)
                        {
                            yield return ")";
                        }
                    }
                }
                else
                {
                    // Each child is rendered against the next field and joined with OR, in
                    // brackets when several children sit under a field test so that the preceding
                    // AND covers them all.
                    if (childrenCount > 1 && p.Field != null)
                    {
                        yield return "(";
                    }

                    foreach (var part in PlEnumerable.JoinEnum<string>(Children.Select(ch => ch.Generate(p.Next, strong)), " OR "))
                    {
                        yield return part;
                    }

                    if (childrenCount > 1 && p.Field != null)
                    {
                        yield return ")";
                    }
                }
            }
        }

        /// <summary>
        /// Lists this node and all of its descendants in depth-first preorder.
        /// </summary>
        private IEnumerable<WhereNode> ToPlain()
        {
            yield return this;
            if (Children == null)
            {
                yield break;
            }

            foreach (var node in Children.SelectMany(ch => ch.ToPlain()))
            {
                yield return node;
            }
        }

        int IComparable<WhereNode>.CompareTo(WhereNode other)
        {
            // Ordinal comparison by name, in which a null name sorts before any non-null name.
            return string.CompareOrdinal(_name, other._name);
        }

        public override string ToString()
        {
            return _name;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return (Children ?? Enumerable.Empty<WhereNode>()).GetEnumerator();
        }

        public struct WhereNodeParam
        {
            /// <summary>
            /// The value 255 means before the first field; Next changes a copy, so the caller's
            /// value does not move.
            /// </summary>
            private byte _position;
            private readonly string[] _fields;

            public WhereNodeParam(string[] fields)
                : this(255, fields)
            {
            }

            private WhereNodeParam(byte position, string[] fields)
            {
                _position = position;
                _fields = fields;
            }

            /// <summary>
            /// Indexes the array directly, so the tree must not be deeper than the field list.
            /// </summary>
            public string Field => _position == 255 ? null : _fields[_position];

            public WhereNodeParam Next
            {
                get
                {
                    var next = this;
                    next._position++;
                    return next;
                }
            }

            /// <summary>
            /// Lets a string[] be passed wherever a WhereNodeParam is expected, starting at the
            /// unset position.
            /// </summary>
            public static implicit operator WhereNodeParam(string[] fields)
            {
                return new WhereNodeParam(fields);
            }
        }
    }
}
