// Stand-in for QuickStep's recipe: one block function a line, "Function Name=Value ...",
// a value with spaces in double quotes, "#" starts a comment; and the filling of a function's input type.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace RohdeSchwarz.QuickStep.Abstraction.Recipe
{
    /// <summary>
    /// One step of a recipe: a block function and its parameters
    /// </summary>
    public class RecipeStep
    {
        public int Line;
        public string Function;
        public readonly Dictionary<string, string> Parameters = new Dictionary<string, string>();

        public static List<RecipeStep> Read(string path)
        {
            List<RecipeStep> steps = new List<RecipeStep>();
            string[] lines = File.ReadAllLines(path);
            for (int i = 0; i < lines.Length; i++)
            {
                List<string> words = Split(lines[i]);
                if (words.Count == 0)
                {
                    continue;
                }
                RecipeStep step = new RecipeStep { Line = i + 1, Function = words[0] };
                foreach (string word in words.GetRange(1, words.Count - 1))
                {
                    int equals = word.IndexOf('=');
                    if (equals <= 0)
                    {
                        throw new FormatException(string.Format("{0} line {1}: '{2}' is not Name=Value", path, i + 1, word));
                    }
                    step.Parameters[word.Substring(0, equals)] = word.Substring(equals + 1);
                }
                steps.Add(step);
            }
            return steps;
        }

        /// <summary>
        /// Splits a line into words at spaces outside double quotes, up to a "#" outside them
        /// </summary>
        private static List<string> Split(string line)
        {
            List<string> words = new List<string>();
            StringBuilder word = null;
            bool quoted = false;
            foreach (char c in line)
            {
                if (!quoted && c == '#')
                {
                    break;
                }
                if (c == '"')
                {
                    quoted = !quoted;
                    word = word ?? new StringBuilder();
                }
                else if (!quoted && char.IsWhiteSpace(c))
                {
                    if (word != null)
                    {
                        words.Add(word.ToString());
                    }
                    word = null;
                }
                else
                {
                    word = (word ?? new StringBuilder()).Append(c);
                }
            }
            if (word != null)
            {
                words.Add(word.ToString());
            }
            return words;
        }
    }
}

namespace RohdeSchwarz.QuickStep.Abstraction.Parameters
{
    /// <summary>
    /// Fills a block function's input type from a recipe step's parameters
    /// </summary>
    public static class InputData
    {
        public static object Create(Type inputType, Dictionary<string, string> parameters)
        {
            object data = Activator.CreateInstance(inputType);
            foreach (KeyValuePair<string, string> parameter in parameters)
            {
                FieldInfo field = inputType.GetField(parameter.Key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (field == null)
                {
                    throw new ArgumentException(inputType.Name + " has no parameter " + parameter.Key);
                }
                Type type = Nullable.GetUnderlyingType(field.FieldType) ?? field.FieldType;
                field.SetValue(data, Convert.ChangeType(parameter.Value, type, CultureInfo.InvariantCulture));
            }
            return data;
        }
    }
}
