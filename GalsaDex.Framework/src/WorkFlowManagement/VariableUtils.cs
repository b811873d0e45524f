using System;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.WorkFlowManagement
{
    /// <summary>
    /// Puts variable values into settings and expressions, and maps value types to .NET types.
    /// </summary>
    public static class VariableUtils
    {
        private static readonly Regex _tag = new Regex(@"\[([^\[\]]+)\]");
        private static readonly Regex _sqlTextOrTag = new Regex(@"'(?:[^']|'')*'|" + _tag);

        /// <summary>
        /// Replaces each [Name] tag of a variable in the collection by its value; other text,
        /// including tags of unknown variables, stays as it is.
        /// </summary>
        public static string ReplaceVariableTags(string text, IVariableCollection variables)
        {
            return ReplaceVariableTags(text, variables, false);
        }

        /// <summary>
        /// Sets the command's SQL with each tag of a variable in the collection, and each quoted
        /// text holding such tags, replaced by a parameter named by parameterFormat from its
        /// index ("?" for ODBC), and adds the values as the command's parameters, so that no
        /// value can change the statement.
        /// </summary>
        public static void SetCommandText(DbCommand command, string sql, IVariableCollection variables, string parameterFormat)
        {
            command.CommandText = variables == null ? sql : _sqlTextOrTag.Replace(sql, delegate(Match match)
            {
                object value;
                if (match.Groups[1].Success)
                {
                    IVariable variable = variables.FindByName(match.Groups[1].Value);
                    if (variable == null)
                    {
                        return match.Value;
                    }
                    value = variable.Value ?? "";
                }
                else
                {
                    string text = match.Value.Substring(1, match.Length - 2).Replace("''", "'");
                    value = ReplaceVariableTags(text, variables);
                    if ((string)value == text)
                    {
                        return match.Value;
                    }
                }
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = string.Format(parameterFormat, command.Parameters.Count);
                parameter.Value = value;
                command.Parameters.Add(parameter);
                return parameter.ParameterName;
            });
        }

        /// <summary>
        /// Makes an expression for the Evaluator that gives a value of the type: text becomes a
        /// string literal with its tags replaced; in numbers and dates the tags are replaced by
        /// their values in invariant form, and a plain date becomes a DateTime.
        /// </summary>
        public static string FormatExpression(string expression, IVariableCollection variables, VariableValueType valueType)
        {
            switch (valueType)
            {
                case VariableValueType.Text:
                    string text = ReplaceVariableTags(expression, variables);
                    return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\"";
                case VariableValueType.DateTime:
                    string date = ReplaceVariableTags(expression, variables, true);
                    DateTime parsed;
                    if (DateTime.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed))
                    {
                        return "new System.DateTime(" + parsed.Ticks + "L)";
                    }
                    return date;
                default:
                    return ReplaceVariableTags(expression, variables, true);
            }
        }

        public static Type VariableValueTypeToSystemType(VariableValueType valueType)
        {
            switch (valueType)
            {
                case VariableValueType.Number:
                    return typeof(long);
                case VariableValueType.Decimal:
                    return typeof(double);
                case VariableValueType.DateTime:
                    return typeof(DateTime);
                default:
                    return typeof(string);
            }
        }

        /// <summary>
        /// Whole numbers are Number, other numbers Decimal, dates DateTime and all else Text.
        /// </summary>
        public static VariableValueType SystemTypeToVariableValueType(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    return VariableValueType.Number;
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return VariableValueType.Decimal;
                case TypeCode.DateTime:
                    return VariableValueType.DateTime;
                default:
                    return VariableValueType.Text;
            }
        }

        private static string ReplaceVariableTags(string text, IVariableCollection variables, bool invariant)
        {
            if (text == null || variables == null)
            {
                return text;
            }

            return _tag.Replace(text, delegate(Match match)
            {
                IVariable variable = variables.FindByName(match.Groups[1].Value);
                if (variable == null)
                {
                    return match.Value;
                }
                if (variable.Value == null)
                {
                    return "";
                }
                return invariant ? Convert.ToString(variable.Value, CultureInfo.InvariantCulture) : variable.Value.ToString();
            });
        }
    }
}
