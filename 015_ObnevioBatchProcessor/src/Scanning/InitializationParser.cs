/*
 * Parses a customization string of named, quoted values into an InitializationParserResult using a
 * character-by-character state machine. Parse walks the string, and the current state decides
 * whether ParseExpression, ParseName or ParseValue handles each character. These helpers share the
 * name and value builders, the kind flags and the state through instance fields, and each may move
 * the loop index forward. An opening bracket picks the kind of entry, the name runs to the
 * matching closing character, and the value sits between single quotes, with backslash escapes
 * resolved by ParseForNextExpectedCharacter. ParseFieldValues separately splits one value on '|'.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Obnevio.BatchProcessor.Scanning
{
    /// <summary>
    /// Provides method to parse the customization initialization
    /// </summary>
    public class InitializationParser
    {
        /// <summary>
        /// Text read by Parse; set only by the constructor.
        /// </summary>
        string parseString = string.Empty;
        InitializationParserResult result = new InitializationParserResult();

        /// <summary>
        /// Builders for the entry in progress; null means that part has not started, and ParseValue
        /// clears both once an entry is stored.
        /// </summary>
        StringBuilder currentName;
        StringBuilder currentValue;
        /// <summary>
        /// Record which bracket opened the current name, so ParseValue knows which dictionary
        /// receives the entry; with none set, a named entry goes to Parts.
        /// </summary>
        bool isField = false;
        bool isTag = false;
        bool isUserAttr = false;
        bool isAttr = false;
        /// <summary>
        /// Parse has no branch for Invalid, so once a bad escape sets it, the remaining characters
        /// are ignored and the entries stored so far are returned.
        /// </summary>
        ParseState state;

        /// <summary>
        /// States the parser can be in
        /// </summary>
        enum ParseState
        {
            Expr,
            Name,
            Value,
            Field,
            Tag,
            Attribute,
            UserAttribute,
            Invalid
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public InitializationParser(string customizationString)
        {
            this.parseString = customizationString;
        }

        /// <summary>
        /// Parses the customization string and gets the fields, tags, etc.
        /// </summary>
        public InitializationParserResult Parse()
        {
            // Only the result and state are reset here; the builders and flags are cleared by
            // ParseValue when an entry completes.
            this.result = new InitializationParserResult();
            state = ParseState.Expr;

            // Each handler returns the index it finished on and the increment moves past it, so a
            // handler can consume lookahead or, by returning i - 1, have the same character read
            // again. Example: [Title]:'A\'B' Color:'Red' gives Fields["Title"] = "A'B" and
            // Parts["Color"] = "Red".
            for (int i = 0; i < parseString.Length; i++)
            {
                if (state == ParseState.Expr)
                    i = ParseExpression(i);
                else if (state == ParseState.Name)
                    i = ParseName(i, ':');
                else if (state == ParseState.Value)
                    i = ParseValue(i);
                else if (state == ParseState.Field)
                {
                    // Set on every character of the name, which keeps it true until ParseValue
                    // clears it.
                    isField = true;
                    i = ParseName(i, ']');
                }
                else if (state == ParseState.Tag)
                {
                    isTag = true;
                    i = ParseName(i, '}');
                }
                else if (state == ParseState.Attribute)
                {
                    isAttr = true;
                    i = ParseName(i, '>');
                }
                else if (state == ParseState.UserAttribute)
                {
                    isUserAttr = true;
                    i = ParseName(i, ')');
                }
            }
            return result;
        }

        /// <summary>
        /// Parses for a name from a customization string given an end character.
        /// </summary>
        int ParseName(int i, char endChar)
        {
            if (currentName == null)
            {
                currentName = new StringBuilder();
            }

            var c = parseString[i];
            // A backslash escapes only another backslash or the end character, found after
            // skipping whitespace; on success i jumps to that character so it is not read again.
            if (c == '\\')
            {
                if (!ParseForNextExpectedCharacter(parseString, i + 1, new[] { '\\', endChar }, out i, out c))
                {
                    // When anything else follows, c is the default char, which is still appended
                    // before parsing stops.
                    state = ParseState.Invalid;
                }
                currentName.Append(c);
            }
            else if (c == endChar)
            {
                // The end character itself is dropped, and ParseValue ignores text before the
                // opening quote, so the colon after ']' is optional.
                state = ParseState.Value;
            }
            else
            {
                currentName.Append(c);
            }
            return i;
        }

        /// <summary>
        /// Parses a value from a customization string.
        /// </summary>
        int ParseValue(int i)
        {
            var c = parseString[i];
            
            // The first quote starts the value and the next unescaped quote ends it; characters
            // before the first quote, such as ':' or spaces, are skipped because currentValue is
            // still null.
            if (c == '\'')
            {  
                if (currentValue == null)
                {
                    currentValue = new StringBuilder();
                }
                else
                {
                    IDictionary<string, string> dict = null;
                    if (isField)
                    {
                        dict = result.Fields;
                    }
                    else if (isTag)
                    {
                        dict = result.Tags;
                    }
                    else if (isAttr)
                    {
                        dict = result.Attributes;
                    }
                    else if (isUserAttr)
                    {
                        dict = result.UserAttributes;
                    }
                    else if (currentName != null)
                    {
                        dict = result.Parts;
                    }

                    if (dict != null)
                    {
                        // A repeated name replaces the earlier value in the same dictionary.
                        dict[currentName.ToString()] = currentValue.ToString();
                    }

                    // Resetting everything sends the loop back to looking for the next entry; a
                    // value never closed by a quote is not stored.
                    state = ParseState.Expr;
                    currentName = null;
                    currentValue = null;
                    isField = false;
                    isTag = false;
                    isAttr = false;
                    isUserAttr = false;
                }
            }
            else if (currentValue != null)
            {
                if (c == '\\')
                {
                    // Escapes inside a value cover only backslash and the single quote.
                    if (!ParseForNextExpectedCharacter(parseString, i + 1, new[] { '\\', '\'' }, out i, out c))
                    {
                        state = ParseState.Invalid;
                    }
                    currentValue.Append(c);
                }
                else
                {
                    currentValue.Append(c);
                }
            }

            return i;
        }

        /// <summary>
        /// Parses the next character, and if it matches the matchChar, then it 
        /// returns true, if the next character is not whitespace or does not match the match char,
        /// then false is returned.
        /// </summary>
        static bool ParseForNextExpectedCharacter(string data, int index, char[] matchChars, out int nextIndex, out char matchChar)
        {
            // Skips whitespace from index; the first other character decides the result: true with
            // its index if it is in matchChars, otherwise false with its index. At the end of data
            // it returns false with index unchanged, and the caller's loop increment then steps
            // past it.
            int originalIndex = index;
            for (; index < data.Length; index++)
            {
                if (!char.IsWhiteSpace(data[index]))
                {
                    for (int i = 0; i < matchChars.Length; i++)
                    {
                        if (data[index] == matchChars[i])
                        {
                            nextIndex = index;
                            matchChar = matchChars[i];
                            return true;
                        }
                    }
                    matchChar = default(char);
                    nextIndex = index;
                    return false;
                }
            }
            matchChar = default(char);
            nextIndex = originalIndex;
            return false;

        }

        /// <summary>
        /// Parses an expression for name/value or tags, etc. 
        /// </summary>
        int ParseExpression(int i)
        {
            if (!char.IsWhiteSpace(parseString[i]))
            {
                if (parseString[i] == '[')
                    state = ParseState.Field;
                else if (parseString[i] == '{')
                    state = ParseState.Tag;
                else if (parseString[i] == '<')
                    state = ParseState.Attribute;
                else if (parseString[i] == '(')
                    state = ParseState.UserAttribute;
                else
                {
                    // Returning i - 1 makes the loop read this character again, now as the first
                    // character of the name.
                    state = ParseState.Name;
                    return i - 1;
                }
            }
            return i;
        }

        /// <summary>
        /// Parses the field value and returns a list of field objects that
        /// represent the values in the customization string.
        /// </summary>
        public static object[] ParseFieldValues(string fieldValue)
        {
            // Splits on unescaped '|', where a backslash escapes '\' or '|'. Example: a||b\|c|
            // gives "a", "", "b|c"; empty segments in the middle are kept, but a trailing empty
            // one is not, since the final builder is then null or empty.
            var retList = new List<string>();

            StringBuilder valueBuilder = null;
            int i;
            for (i = 0; i < fieldValue.Length; i++)
            {
                if (valueBuilder == null)
                {
                    valueBuilder = new StringBuilder();
                }
                var c = fieldValue[i];
                if (c == '\\')
                {
                    // If the escape fails, nothing is appended and the character that followed the
                    // backslash is skipped as well.
                    if (ParseForNextExpectedCharacter(fieldValue, i + 1, new[] { '\\', '|' }, out i, out c))
                    {
                        valueBuilder.Append(c);
                    }
                }
                else if (c == '|')
                {
                    retList.Add(valueBuilder.ToString());
                    valueBuilder = null;
                }
                else
                {
                    valueBuilder.Append(c);
                }
            }
            if (valueBuilder != null &&
                valueBuilder.Length > 0)
            {
                retList.Add(valueBuilder.ToString());
            }

            // The elements are strings, returned as object[].
            object[] retArray = retList.ToArray();
            return retArray;
        }
    }
}
