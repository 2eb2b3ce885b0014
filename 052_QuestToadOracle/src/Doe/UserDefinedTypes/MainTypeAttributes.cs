/*
 * Describes a database object type (its name, schema, attributes and methods) and turns it back
 * into CREATE TYPE and CREATE TYPE BODY SQL. In Alter mode the constructor reads the existing type
 * through Trl query objects. Attribute rows and method rows become TypeRecordAttributes records in
 * one shared list, and each method's parameters come from a separate query keyed by its name. The
 * stored body source is normalized, cut at method headers and matched back to the methods by name.
 * GetCreateSql walks that same list twice, once for the specification and once for the body, and
 * ParametersList, pragrmaRestriction and functionReturnType supply the repeated pieces. The
 * private string helpers serve only the body parsing.
 */
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Text.RegularExpressions;
using Quest.FastData;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.Table.Columns;
using Quest.Toad.Oracle.Doe.UserDefinedTypes.Enums;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Oracle.Trl.UserDefinedTypes;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Doe.UserDefinedTypes;

/// <summary>
/// Holds one object type's name, schema, members and body text. A Create instance starts empty,
/// while an Alter instance fills itself in the constructor, so for Alter the Trl passed in must be
/// a UserDefinedTypeTrl.
/// </summary>
public class MainTypeAttributes : GlobalizedObject
{
    /// <summary>
    /// Bound to notifyAboutImportantChanges in the constructor and handed out by
    /// ImportantChangedDelegate, so whoever holds it relays calls to the AttributesChangedImportant
    /// subscribers present at call time.
    /// </summary>
    private TypeAttrChangedEventHandler _attrChangedDelegate;
    public event TypeAttrChangedEventHandler AttributesChangedImportant;
    
    /// <summary>
    /// In Alter mode the constructor casts this to UserDefinedTypeTrl and builds every list query
    /// from it and its Connection.
    /// </summary>
    private ITrl _trl;
    
    private string _typeName = "";
    private string _schemaName = "";
    /// <summary>
    /// Always replaced by the constructor argument; GetCreateSql uses it to choose between CREATE
    /// and CREATE OR REPLACE.
    /// </summary>
    private EnumActionType _actionType = EnumActionType.Create;
    /// <summary>
    /// Whole body source as read and normalized by the constructor; GetCreateSql does not read it
    /// and rebuilds the body from each method's SqlBody instead.
    /// </summary>
    private string _sqlBody = "";

    /// <summary>
    /// One list for both kinds of member, told apart by MethodOrType. In Alter mode all attributes
    /// are added before all methods, and GetCreateSql emits members in list order.
    /// </summary>
    private readonly ArrayList _typesList;

    public MainTypeAttributes(ITrl trl, EnumActionType actionType)
    {
        _trl = trl;
        _actionType = actionType;
        
        _typesList = new ArrayList();
        
        _attrChangedDelegate = notifyAboutImportantChanges;

        // Only Alter loads from the database; for Create the list stays empty and the name fields
        // stay blank until a caller sets them.
        if (actionType == EnumActionType.Alter)
        {
            var typeTrl = (UserDefinedTypeTrl)_trl;

            var parser = new TrlParser(typeTrl);
            // Goes through the property setters, so a non-empty name or schema raises
            // OnPropertiesUpdated during construction.
            TypeName = parser.DatabaseObject;
            SchemaName = parser.Schema;

            // Each list query is addressed by the type Trl's string form plus a fixed suffix and
            // runs on the type's connection.
            var attrList = new TypeAttributesListTrl(typeTrl + "/TypeAttributesListTrl", typeTrl.Connection);

            var methodList = new TypeMethodsListTrl(typeTrl + "/TypeMethodsListTrl", typeTrl.Connection);

            foreach (FastRow row in attrList.FastTable.Rows)
            {
                var recordAttrs = new TypeRecordAttributes(this);
                recordAttrs.MethodOrType = EnumMethodOrType.Type;

                recordAttrs.Name = DoeUtils.ReadField(row, "ATTR_NAME", "").ToString();
                var attrTypeMode = DoeUtils.ReadField(row, "ATTR_TYPE_MOD", "").ToString();
                var attrTypeOwner = DoeUtils.ReadField(row, "ATTR_TYPE_OWNER", "").ToString();
                var attrTypeName = DoeUtils.ReadField(row, "ATTR_TYPE_NAME", "").ToString();
                var length = DoeUtils.ReadField(row, "LENGTH", "").ToString();
                var precision = DoeUtils.ReadField(row, "PRECISION", "").ToString();
                var scale = DoeUtils.ReadField(row, "SCALE", "").ToString();

                // A REF modifier wins. Otherwise a blank owner means a built-in type and any owner
                // means a nested object type; for example, mode "", owner "HR" and name
                // "ADDRESS_T" give NestedObject with Schema "HR" and NestedType "ADDRESS_T".
                if (string.Compare(attrTypeMode.Trim(), "REF", true) == 0)
                {
                    recordAttrs.AttributeProperties.AttributeType = EnumObjectTypeAttributeType.Ref;
                }
                else
                {
                    if (string.IsNullOrEmpty(attrTypeOwner.Trim()))
                    {
                        recordAttrs.AttributeProperties.AttributeType = EnumObjectTypeAttributeType.OracleBuiltInDatatype;
                    }
                    else
                    {
                        recordAttrs.AttributeProperties.AttributeType = EnumObjectTypeAttributeType.NestedObject;
                    }
                }
                
                

                // Only built-in attributes keep length, precision and scale, with the type name
                // parsed into a DataTypeEnum by ColumnDataType; REF and nested attributes keep the
                // type name and owner instead.
                if (recordAttrs.AttributeProperties.AttributeType ==
                    EnumObjectTypeAttributeType.OracleBuiltInDatatype)
                {
                    var columnDataType = new ColumnDataType(attrTypeName);
                    recordAttrs.AttributeProperties.DataType = columnDataType.DataTypeEnum;
                    recordAttrs.AttributeProperties.Length = length;
                    recordAttrs.AttributeProperties.Precision = precision;
                    recordAttrs.AttributeProperties.Scale = scale;
                }
                else
                {
                    recordAttrs.AttributeProperties.NestedType = attrTypeName;
                    recordAttrs.AttributeProperties.Schema = attrTypeOwner;
                }

                // Runs for every kind of attribute, so any attribute whose Length is blank after
                // the branch above ends up with "1".
                if (string.IsNullOrEmpty(recordAttrs.AttributeProperties.Length.Trim()))
                {
                    recordAttrs.AttributeProperties.Length = "1";
                }
                
                _typesList.Add(recordAttrs);
            }


            foreach (FastRow row in methodList.FastTable.Rows)
            {
                var recordAttrs = new TypeRecordAttributes(this);
                // FirstLoad stays true while the kind, return type and parameters are assigned,
                // and is reset to false just before the record is stored.
                recordAttrs.MethodProperties.FirstLoad = true;
                recordAttrs.MethodOrType = EnumMethodOrType.Method;

                recordAttrs.Name = DoeUtils.ReadField(row, "METHOD_NAME", "").ToString();
                var methodType = DoeUtils.ReadField(row, "METHOD_TYPE", "").ToString();
                var returnTypeMode = DoeUtils.ReadField(row, "RESULT_TYPE_MOD", "").ToString();
                var returnTypeOwner = DoeUtils.ReadField(row, "RESULT_TYPE_OWNER", "").ToString();
                var returnTypeName = DoeUtils.ReadField(row, "RESULT_TYPE_NAME", "").ToString();

                // METHOD_TYPE MAP or ORDER, in any letter case, picks those kinds. Any other
                // method is a procedure when RESULT_TYPE_NAME is blank and a function otherwise.
                if (string.Compare(methodType.Trim(), "MAP", true) == 0)
                {
                    recordAttrs.MethodProperties.ProcedureOrFunction = EnumProcedureOrFunction.MapFunction;
                }
                else if (methodType.Trim().ToUpper() == "ORDER")
                {
                    recordAttrs.MethodProperties.ProcedureOrFunction = EnumProcedureOrFunction.OrderFunction;
                }
                else
                {
                    if (string.IsNullOrEmpty(returnTypeName.Trim()))
                    {
                        recordAttrs.MethodProperties.ProcedureOrFunction = EnumProcedureOrFunction.Procedure;
                    }
                    else
                    {
                        recordAttrs.MethodProperties.ProcedureOrFunction = EnumProcedureOrFunction.Function;
                    }
                }

                // Return type name and owner are stored for every method, including procedures,
                // where both are blank.
                recordAttrs.MethodProperties.ObjectType = returnTypeName;
                recordAttrs.MethodProperties.SchemaType = returnTypeOwner;

                // Same REF-then-owner rule as for attributes; only a built-in return type gets a
                // parsed Datatype, which functionReturnType later renders.
                if (returnTypeMode.Trim().ToUpper() == "REF")
                {
                    recordAttrs.MethodProperties.ReturnType = EnumObjectTypeAttributeType.Ref;
                }
                else
                {
                    if (string.IsNullOrEmpty(returnTypeOwner.Trim()))
                    {
                        recordAttrs.MethodProperties.ReturnType = EnumObjectTypeAttributeType.OracleBuiltInDatatype;
                        var columnDataType = new ColumnDataType(returnTypeName);
                        recordAttrs.MethodProperties.Datatype =  columnDataType.DataTypeEnum;

                    }
                    else
                    {
                        recordAttrs.MethodProperties.ReturnType = EnumObjectTypeAttributeType.NestedObject;
                    }
                }


                var parametersList = new TypeMethodParametersTrl(typeTrl + "/TypeMethodParametersTrl", typeTrl.Connection, recordAttrs.Name);
                parametersList.InvalidateCache();

                foreach (FastRow rowParam in parametersList.FastTable.Rows)
                {
                    // Every parameter gets DataType parsed from its type name and NestedType set
                    // to that same name, whatever its kind; ParameterType decides which of the two
                    // ParametersList prints.
                    ParameterProperties parameter = new ParameterProperties(recordAttrs.MethodProperties);

                    var paramName = DoeUtils.ReadField(rowParam, "PARAM_NAME", "").ToString();
                    var paramMode = DoeUtils.ReadField(rowParam, "PARAM_MODE", "").ToString();
                    var paramTypeMode = DoeUtils.ReadField(rowParam, "PARAM_TYPE_MOD", "").ToString();
                    var paramTypeOwner = DoeUtils.ReadField(rowParam, "PARAM_TYPE_OWNER", "").ToString();
                    var paramTypeName = DoeUtils.ReadField(rowParam, "PARAM_TYPE_NAME", "").ToString();

                    parameter.Name = paramName;
                    parameter.Schema = paramTypeOwner;
                    var columnDataType = new ColumnDataType(paramTypeName);
                    parameter.DataType = columnDataType.DataTypeEnum;
                    parameter.NestedType = paramTypeName;

                    // The mode match ignores case. Anything other than IN or OUT, including a
                    // blank mode, becomes InOut.
                    if (paramMode.Trim().ToUpper() == "IN")
                    {
                        parameter.ParameterMode = EnumParameterMode.In;
                    }
                    else if (paramMode.Trim().ToUpper() == "OUT")
                    {
                        parameter.ParameterMode = EnumParameterMode.Out;
                    }
                    else
                    {
                        parameter.ParameterMode = EnumParameterMode.InOut;
                    }

                    if (paramTypeMode.Trim().ToUpper() == "REF")
                    {
                        parameter.ParameterType = EnumObjectTypeAttributeType.Ref;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(paramTypeOwner.Trim()))
                        {
                            parameter.ParameterType = EnumObjectTypeAttributeType.OracleBuiltInDatatype;
                        }
                        else
                        {
                            parameter.ParameterType = EnumObjectTypeAttributeType.NestedObject;
                        }
                    }
                    
                    recordAttrs.MethodProperties.ParametersList.Add(parameter);
                }

                recordAttrs.MethodProperties.FirstLoad = false;
                
                _typesList.Add(recordAttrs);
            }

            // The first column of each row is trimmed, and the rows are joined with line breaks
            // into one text, which is then trimmed again as a whole.
            var sqlBodyList = new TypeSqlBodyTrl(typeTrl + "/TypeSqlBodyTrl", typeTrl.Connection);
            var sb = new StringBuilder();
            for (var i = 0; i < sqlBodyList.FastTable.Rows.Count; i++)
            {
                sb.AppendLine(sqlBodyList.FastTable.Rows[i][0].ToString().Trim());
            }

            SqlBodyTotal = sb.ToString();
            SqlBodyTotal = SqlBodyTotal.Trim();
            // очищаем от CRLF и несдвоенных CR
            SqlBodyTotal = SqlBodyTotal.Replace("\r", "");
            // удаляем лишние символы конца строки
            string s1;
            // Repeats until a pass changes nothing, because one Replace pass leaves runs behind:
            // "\n\n\n\n" becomes "\n\n" after one pass and "\n" after two. Runs of spaces outside
            // quoted literals collapse in a single pass.
            do
            {
                s1 = SqlBodyTotal;
                SqlBodyTotal = s1.Replace("\n\n", "\n");

                // удаляем пары пробелов
                SqlBodyTotal = collapseSpaces(SqlBodyTotal);
            } while (s1 != SqlBodyTotal);
            // Parsing works on a copy, so SqlBodyTotal keeps the normalized text.
            string s;
            s = SqlBodyTotal;
            // Removes the type body's own closing END so that the last method chunk ends with that
            // method's END; "… END; END;" becomes "… END; ".
            s = cutTail(s);
            // Every method header keyword becomes the same marker, so one Split yields one chunk
            // per method. "MAP MEMBER FUNCTION area" is cut at "MEMBER FUNCTION": "MAP " ends the
            // previous chunk, before that chunk's END is cut off, and " area …" starts the next
            // one.
            string delim = "-My_Unique=Temporary!Delimiter-";
            s = replaceIgnoreCase(s, "MEMBER PROCEDURE", delim);
            s = replaceIgnoreCase(s, "STATIC PROCEDURE", delim);
            s = replaceIgnoreCase(s, "MEMBER FUNCTION", delim);
            s = replaceIgnoreCase(s, "STATIC FUNCTION", delim);
            s = replaceIgnoreCase(s, "MAP FUNCTION", delim);
            s = replaceIgnoreCase(s, "ORDER FUNCTION", delim);
            // A constructor's "RETURN SELF AS RESULT" is also a cut point. The chunk after it
            // starts with IS or AS, for which getName returns "", so that chunk is skipped.
            s = replaceIgnoreCase(s, "RETURN SELF AS RESULT", delim);
            Hashtable hbody = new Hashtable();
            // StringSplitOptions.None keeps empty chunks, so index 0 always holds whatever
            // precedes the first header.
            string[] arrStr = s.Split(new string[] { delim }, System.StringSplitOptions.None);
            for (int i = 1; i < arrStr.Length; i++) // цикл начинаем со второго элемента, потому что первый - это "член типа"
            {
                string str = arrStr[i]; // отдельная функция или отдельная процедура
                string sFunctionName = getName(str, delim);
                if (!string.IsNullOrEmpty(sFunctionName))
                {
                    // Keeps only the text after the first BEGIN, and cutTail then removes the
                    // method's own END. For "foo(a NUMBER) IS BEGIN x := 1; END;" this leaves " x
                    // := 1; ". The script writes the body after its own BEGIN, so a method that
                    // declares locals between IS or AS and BEGIN keeps them in a DECLARE block:
                    // "foo IS v NUMBER; BEGIN x := v; END;" gives "DECLARE v NUMBER; BEGIN x := v; END;".
                    Match header = Regex.Match(str, @"\b(IS|AS)\b", RegexOptions.IgnoreCase);
                    // The text after the first standalone IS or AS, meaning the declaration
                    // section plus the body; it is empty when the chunk has neither word.
                    string declared = header.Success ? str.Substring(header.Index + header.Length) : string.Empty;
                    // Drops the header and any declarations up to the first BEGIN; a chunk without
                    // BEGIN is left whole.
                    str = cutBegin(str, "BEGIN");
                    str = cutTail(str);
                    if (!Regex.IsMatch(declared, @"^\s*BEGIN\b", RegexOptions.IgnoreCase) && Regex.IsMatch(declared, @"\bBEGIN\b", RegexOptions.IgnoreCase))
                        str = "DECLARE\n" + cutTail(declared).Trim() + "\nEND;";
                    // For a duplicated name only the first chunk's body is kept; keys are compared
                    // exactly at this point.
                    if (!hbody.ContainsKey(sFunctionName))
                        hbody.Add(sFunctionName, str);
                }
            }
            // A method with no matching chunk keeps whatever SqlBody it already had.
            foreach (TypeRecordAttributes recordAttrs in _typesList)
            {
                if (recordAttrs.MethodOrType == EnumMethodOrType.Method)
                {
                    object bodyValue = getValueByStringKey(hbody, recordAttrs.Name); // производится сравнение без учета регистра
                    if (bodyValue != null)
                        recordAttrs.MethodProperties.SqlBody = bodyValue.ToString().Trim();
                }
            }
        }
    }

    /// <summary>
    /// Looks up a key in three passes: exact key, then trimmed and case-insensitive, then
    /// DoeUtils.NameCompare on the trimmed strings. The later passes return the first match in the
    /// Hashtable's enumeration order, and null comes back when nothing matches; for example, key
    /// "AREA" and name "area" fail the first pass and match in the second.
    /// </summary>
    private static object getValueByStringKey(Hashtable hTable, string sKey)
    {
        if (hTable.ContainsKey(sKey))
        {
            return hTable[sKey];
        }
        else
        {
            foreach (object key in hTable.Keys)
            {
                if (string.Compare(key.ToString().Trim(), sKey.Trim(), true) == 0)
                    return hTable[key];
            }
            foreach (object key in hTable.Keys)
            {
                string k = key.ToString().Trim();
                string s = sKey.Trim();
                if (DoeUtils.NameCompare(k, s) == 0)
                    return hTable[key];
            }


            return null;
        }
    }

    /// <summary>
    /// Each pass finds the first case-insensitive hit and replaces every copy of that exact
    /// spelling with a marker; passes repeat until nothing changes, and then the marker becomes
    /// newValue. "member function a … MEMBER FUNCTION b" takes two changing passes and a third that
    /// finds nothing. Swapping in newValue only at the end keeps the loop from finding oldValue
    /// again inside newValue.
    /// </summary>
    private string replaceIgnoreCase(string sourceStr, string oldValue, string newValue)
    {
        string curString;
        string generatedString;

        curString = sourceStr;
        generatedString = sourceStr;

        string sSome = "-My_Unique=Temporary!Delimiter-";


        do
        {
            curString = generatedString;
            int index = generatedString.IndexOf(oldValue, System.StringComparison.OrdinalIgnoreCase);
            if (index >= 0)
            {
                string subStr = generatedString.Substring(index, oldValue.Length);
                generatedString = generatedString.Replace(subStr, sSome);
            }
        } while (generatedString != curString);

        return generatedString.Replace(sSome, newValue);
    }

    /// <summary>
    /// Collapses runs of spaces to one, except inside single-quoted string literals.
    /// </summary>
    private static string collapseSpaces(string source)
    {
        var sb = new StringBuilder(source.Length);
        bool inLiteral = false;
        for (int i = 0; i < source.Length; i++)
        {
            char c = source[i];
            // Each single quote flips the flag, so a doubled quote inside a literal flips it twice
            // and stays inside. "a   'x  y'  b" becomes "a 'x  y' b". Only the space character is
            // collapsed; tabs and line breaks are kept.
            if (c == '\'')
                inLiteral = !inLiteral;
            if (c == ' ' && !inLiteral && sb.Length > 0 && sb[sb.Length - 1] == ' ')
                continue;
            sb.Append(c);
        }

        return sb.ToString();
    }

    /// <summary>
    /// Returns the text after the first case-insensitive occurrence of beginStr, or the input
    /// unchanged when it is absent; "foo IS BEGIN x; END;" with "BEGIN" gives " x; END;".
    /// </summary>
    private string cutBegin(string sourceStr, string beginStr)
    {
        int index = sourceStr.IndexOf(beginStr, System.StringComparison.OrdinalIgnoreCase);
        if (index < 0)
            return sourceStr;

        string generatedString = sourceStr.Substring(index + beginStr.Length);
        return generatedString;
    }


    /// <summary>
    /// Returns the text before the last case-insensitive "END", or the input unchanged when there
    /// is none; " x := 1; END;" gives " x := 1; ".
    /// </summary>
    private string cutTail(string sourceStr)
    {
        int index = sourceStr.LastIndexOf("END", System.StringComparison.OrdinalIgnoreCase);
        if (index < 0)
            return sourceStr;

        string generatedString = sourceStr.Substring(0, index);
        return generatedString;
    }

    /// <summary>
    /// Reads the method name at the start of a chunk. A quoted name runs to its closing quote and
    /// keeps both quotes, while an unquoted one stops at a space, a line break or "("; " area
    /// RETURN NUMBER" gives "area" and "\"My Fn\"(x NUMBER)" gives "\"My Fn\"". Any exception
    /// leaves the result "".
    /// </summary>
    private string getName(string sourceStr, string keyStr)
    {
        string funcName = "";
        try
        {
            // Split has already removed the marker from each chunk, so cutBegin normally finds no
            // keyStr here and returns the chunk unchanged.
            string str = cutBegin(sourceStr, keyStr);
            // Tested on the upper-cased text, so a chunk starting with the keyword IS or AS counts
            // as a header leftover. An unquoted method name that only starts with those letters,
            // such as ISVALID, is read as a name.
            string head = str.Trim().ToUpper();
            if ((head.StartsWith("IS") || head.StartsWith("AS")) && (head.Length == 2 || char.IsWhiteSpace(head[2])))
            {
                funcName = "";
            }
            else
            {
                System.Text.StringBuilder sbName = new System.Text.StringBuilder();
                str = str.Trim();
                if (str.Length > 0 && str[0] == ' ')
                    str = str.Substring(1);
                char beginEnd = ' ';
                if (!string.IsNullOrEmpty(str) && str[0] == '"')
                {
                    beginEnd = '\"';
                }
                for (int i = 0; i < str.Length; i++)
                {

                    if (beginEnd == '\"')
                    {
                        // Index 0 is the opening quote, so the search for the closing quote starts
                        // at index 1; the closing quote itself is appended after the loop.
                        if (i > 0 && str[i] == '"')
                            break;
                    }
                    else
                    {
                        if (str[i] == ' ' || str[i] == '\n' || str[i] == '(') 
                            break;
                    }

                    sbName.Append(str[i]);
                }

                if (beginEnd == '\"')
                    sbName.Append(beginEnd);

                funcName = sbName.ToString().Trim();
            }
        }
        catch
        {
        }

        return funcName;
    }

    public TypeAttrChangedEventHandler ImportantChangedDelegate => _attrChangedDelegate;

    /// <summary>
    /// Passes the sender and arguments on unchanged; with no subscribers it does nothing.
    /// </summary>
    private void notifyAboutImportantChanges(object source, System.EventArgs arg)
    {
        if (AttributesChangedImportant != null)
        {
            AttributesChangedImportant.Invoke(source, arg);
        }
    }

    public ITrl Trl => _trl;

    /// <summary>
    /// ReadOnly(true) shows the property as read-only in a property grid, but code can still set
    /// it.
    /// </summary>
    [PropertyOrder(10), ReadOnly(true), 
     GlobalizedCategory("General"), 
     GlobalizedName("pl/sql block")]
    public string SqlBodyTotal
    {
        get => _sqlBody;
        // Assigns only on a real change and, unlike TypeName and SchemaName, raises no
        // OnPropertiesUpdated.
        set
        {
            if (_sqlBody != value)
            {
                _sqlBody = value;
            }
        }
    }

    public ArrayList TypesList => _typesList;

    public string TypeName
    {
        get => _typeName;
        // A change raises OnPropertiesUpdated with this instance as sender and null arguments;
        // assigning the same value raises nothing.
        set
        {
            if (value != _typeName)
            {
                _typeName = value;
                OnPropertiesUpdated(this, null);
            }
        }
    }

    public string SchemaName
    {
        get => _schemaName;
        set
        {
            if (value != _schemaName)
            {
                _schemaName = value;
                OnPropertiesUpdated(this, null);
            }
        }
    }

    public EnumActionType ActionType => _actionType;

    /// <summary>
    /// Builds the script in two parts: the type specification, then a TYPE BODY when at least one
    /// method exists. Schema and name are joined without quoting, and with an empty list the whole
    /// result is "CREATE TYPE S.T\n".
    /// </summary>
    public string GetCreateSql()
    {
        var sb = new StringBuilder();

        if (ActionType == EnumActionType.Alter)
        {
            sb.Append("CREATE OR REPLACE TYPE ");
        }
        else
        {
            sb.Append("CREATE TYPE ");
        }

        sb.Append(SchemaName + "." + TypeName);

        if (TypesList.Count > 0)
        {
            sb.Append(" AS OBJECT\n(");

            // The first member is preceded by a line break and each later one by ",\n", so
            // attributes A and B give "(\nA …,\nB …\n);".
            int i = 0;
            foreach (TypeRecordAttributes recordAttrs in TypesList)
            {
                i++;
                if (i > 1)
                {
                    sb.Append(",\n");
                }
                else
                {
                    sb.Append("\n");
                }

                if (recordAttrs.MethodOrType == EnumMethodOrType.Type)
                {
                    sb.Append(recordAttrs.Name);

                    // Nested and REF attributes quote schema and type name through
                    // DoeUtils.QuoteSql, while built-in attributes print DataTypeWithLength.
                    if (recordAttrs.AttributeProperties.AttributeType ==
                        EnumObjectTypeAttributeType.NestedObject)
                    {
                        sb.Append(" ");
                        sb.Append(DoeUtils.QuoteSql(recordAttrs.AttributeProperties.Schema) + "." +
                                  DoeUtils.QuoteSql(recordAttrs.AttributeProperties.NestedType));
                    }
                    else if (recordAttrs.AttributeProperties.AttributeType == EnumObjectTypeAttributeType.Ref)
                    {
                        sb.Append(" REF ");
                        sb.Append(DoeUtils.QuoteSql(recordAttrs.AttributeProperties.Schema) + "." +
                                  DoeUtils.QuoteSql(recordAttrs.AttributeProperties.NestedType));
                    }
                    else
                    {
                        sb.Append(" ");
                        sb.Append(recordAttrs.AttributeProperties.DataTypeWithLength);
                    }
                }
                else // meth 
                {
                    if (recordAttrs.MethodProperties.ProcedureOrFunction == EnumProcedureOrFunction.Procedure)
                    {
                        sb.Append(" MEMBER PROCEDURE ");
                        sb.Append(recordAttrs.Name);

                        sb.Append(ParametersList(recordAttrs.MethodProperties.ParametersList));

                        // pragrmaRestriction output starts with ",\n", so a restriction becomes
                        // its own element in the member list, right after its method.
                        sb.Append(pragrmaRestriction(recordAttrs.MethodProperties));
                    }
                    else if (recordAttrs.MethodProperties.ProcedureOrFunction ==
                             EnumProcedureOrFunction.Function)
                    {
                        sb.Append(" MEMBER FUNCTION ");
                        sb.Append(recordAttrs.Name);

                        sb.Append(ParametersList(recordAttrs.MethodProperties.ParametersList));

                        sb.Append(functionReturnType(recordAttrs));

                        sb.Append(pragrmaRestriction(recordAttrs.MethodProperties));
                    }
                    else if (recordAttrs.MethodProperties.ProcedureOrFunction ==
                             EnumProcedureOrFunction.MapFunction)
                    {
                        // MAP functions print no parameter list, whatever their ParametersList
                        // holds.
                        sb.Append(" MAP MEMBER FUNCTION ");
                        sb.Append(recordAttrs.Name);
                        sb.Append(functionReturnType(recordAttrs));
                        sb.Append(pragrmaRestriction(recordAttrs.MethodProperties));
                    }
                    else if (recordAttrs.MethodProperties.ProcedureOrFunction ==
                             EnumProcedureOrFunction.OrderFunction)
                    {
                        sb.Append(" ORDER MEMBER FUNCTION ");
                        sb.Append(recordAttrs.Name);
                        sb.Append(ParametersList(recordAttrs.MethodProperties.ParametersList));
                        sb.Append(functionReturnType(recordAttrs));
                        sb.Append(pragrmaRestriction(recordAttrs.MethodProperties));
                    }
                }
            }

            sb.Append("\n);\n");
        }

        sb.Append("\n");

        // Attribute records are not counted, so a type with only attributes gets no body.
        int countMethodTypes = 0;
        foreach (TypeRecordAttributes recordAttrs in TypesList)
        {
            if (recordAttrs.MethodOrType == EnumMethodOrType.Method)
            {
                countMethodTypes++;
            }
        }

        if (countMethodTypes > 0)
        {
            sb.Append("CREATE OR REPLACE TYPE BODY ");
            sb.Append(SchemaName + "." + TypeName + " AS\n");

            foreach (TypeRecordAttributes recordAttrs in TypesList)
            {
                if (recordAttrs.MethodOrType == EnumMethodOrType.Method)
                {
                    if (recordAttrs.MethodProperties.ProcedureOrFunction == EnumProcedureOrFunction.Procedure)
                    {
                        sb.Append(" MEMBER PROCEDURE ");
                        sb.Append(recordAttrs.Name);
                        sb.Append(ParametersList(recordAttrs.MethodProperties.ParametersList));
                    }
                    else if (recordAttrs.MethodProperties.ProcedureOrFunction ==
                             EnumProcedureOrFunction.Function)
                    {
                        sb.Append(" MEMBER FUNCTION ");
                        sb.Append(recordAttrs.Name);
                        sb.Append(ParametersList(recordAttrs.MethodProperties.ParametersList));
                        sb.Append(functionReturnType(recordAttrs));
                    }
                    else if (recordAttrs.MethodProperties.ProcedureOrFunction ==
                             EnumProcedureOrFunction.MapFunction)
                    {
                        sb.Append(" MAP MEMBER FUNCTION ");
                        sb.Append(recordAttrs.Name);
                        sb.Append(functionReturnType(recordAttrs));
                    }
                    else if (recordAttrs.MethodProperties.ProcedureOrFunction ==
                             EnumProcedureOrFunction.OrderFunction)
                    {
                        sb.Append(" ORDER MEMBER FUNCTION ");
                        sb.Append(recordAttrs.Name);
                        sb.Append(ParametersList(recordAttrs.MethodProperties.ParametersList));
                        sb.Append(functionReturnType(recordAttrs));
                    }

                    // Each method gets its own IS, BEGIN and END wrapper, with the stored SqlBody
                    // placed after three spaces of indent.
                    sb.Append(" IS\n");
                    sb.Append("  BEGIN\n");
                    sb.Append(string.Format("   {0}", recordAttrs.MethodProperties.SqlBody));
                    sb.Append("\n");
                    sb.Append("  END;\n");
                }
            }

            // Closes the whole TYPE BODY after the last method.
            sb.Append(" END;\n");
        }

        return sb.ToString();
    }

    /// <summary>
    /// Returns "" for a null or empty list, so no parentheses are printed; otherwise it gives
    /// entries joined by ", " inside one pair of parentheses, each entry being name, mode, then
    /// type.
    /// </summary>
    private string ParametersList(ArrayList arrayList)
    {
        StringBuilder sb = new StringBuilder();
        if (arrayList != null && arrayList.Count > 0)
        {
            sb.Append("(");
            int i = 0;
            foreach (ParameterProperties param in arrayList)
            {
                i++;
                if (i > 1)
                {
                    sb.Append(", ");
                }

                sb.Append(param.Name);

                if (param.ParameterMode == EnumParameterMode.In)
                {
                    sb.Append(" IN ");
                }
                else if (param.ParameterMode == EnumParameterMode.Out)
                {
                    sb.Append(" OUT ");
                }
                else if (param.ParameterMode == EnumParameterMode.InOut)
                {
                    sb.Append(" IN OUT ");
                }

                // A REF parameter prints "REF " and then, because it is not built-in, schema.type,
                // as in "p IN REF HR.T"; built-in types are rendered from the parsed DataType by
                // ColumnDataType.
                if (param.ParameterType == EnumObjectTypeAttributeType.Ref)
                {
                    sb.Append("REF ");
                }

                if (param.ParameterType == EnumObjectTypeAttributeType.OracleBuiltInDatatype)
                {
                    ColumnDataType columnDataType = new ColumnDataType(param.DataType);
                    sb.Append(columnDataType.ToString());
                }
                else
                {
                    sb.Append(param.Schema + "." + param.NestedType);
                }
            }

            sb.Append(")");
        }

        return sb.ToString();
    }

    /// <summary>
    /// Returns "" when no flag is set; otherwise it lists the set flags in the fixed order WNDS,
    /// WNPS, RNDS, RNPS. With WNDS and RNPS set on method area the result is ",\nPRAGMA
    /// RESTRICT_REFERENCES( area, WNDS, RNPS)". The name is read through
    /// method.TypeRecordAttributes.
    /// </summary>
    private string pragrmaRestriction(MethodProperties method)
    {
        if (method.WNDS || method.WNPS || method.RNDS || method.RNPS)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(",\n");
            sb.Append("PRAGMA RESTRICT_REFERENCES( " + method.TypeRecordAttributes.Name);
            if (method.WNDS)
            {
                sb.Append(", WNDS");
            }

            if (method.WNPS)
            {
                sb.Append(", WNPS");
            }

            if (method.RNDS)
            {
                sb.Append(", RNDS");
            }

            if (method.RNPS)
            {
                sb.Append(", RNPS");
            }

            sb.Append(")");

            return sb.ToString();
        }
        else
            return "";
    }

    /// <summary>
    /// Always starts with " RETURN ". ORDER functions return INTEGER whatever ReturnType holds.
    /// Others print "REF " plus schema.type for REF, ColumnDataType text for built-in types, and
    /// SchemaType.ObjectType unquoted for nested types.
    /// </summary>
    private string functionReturnType(TypeRecordAttributes recordTypeMethod)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(" RETURN ");
        if (recordTypeMethod.MethodProperties.ProcedureOrFunction != EnumProcedureOrFunction.OrderFunction)
        {
            if (recordTypeMethod.MethodProperties.ReturnType == EnumObjectTypeAttributeType.Ref)
            {
                sb.Append("REF ");
            }

            if (recordTypeMethod.MethodProperties.ReturnType == EnumObjectTypeAttributeType.OracleBuiltInDatatype)
            {
                ColumnDataType columnDataType = new ColumnDataType(recordTypeMethod.MethodProperties.Datatype);
                sb.Append(columnDataType.ToString());
            }
            else
            {
                sb.Append(recordTypeMethod.MethodProperties.SchemaType + "." +
                          recordTypeMethod.MethodProperties.ObjectType);
            }
        }
        else
        {
            sb.Append("INTEGER");
        }

        return sb.ToString();
    }
}
