/*
 * Parses a string of semicolon-separated key=value pairs into a dictionary with string keys and
 * values.
 */
namespace TordeRio.TelveRix
{
    using System.Collections.Generic;

    public class CustomParameters : Dictionary<string, string>
    {
        /// <summary>
        /// Each item is split on '=': the first part is the key and the second the value, later
        /// parts are dropped, and an item without '=' maps to an empty string. Duplicate keys keep
        /// the last value. For example, "A=1;B;A=2=x;" gives A as 2, B as "", and, from the
        /// trailing ';', an empty key mapped to "".
        /// </summary>
        public CustomParameters(string parameters)
        {
            string[] arr = parameters.Split(';');
            foreach (var item in arr)
            {
                string key = null;
                string value = null;
                string[] pair = item.Split('=');

                if (pair.Length >= 1)
                {
                    key = pair[0];
                }

                if (pair.Length >= 2)
                {
                    value = pair[1];
                }

                if (key != null)
                {
                    if (this.ContainsKey(key))
                    {
                        if (value != null)
                        {
                            this[key] = value;
                        }
                        else
                        {
                            this[key] = "";
                        }
                    }
                    else
                    {
                        if (value != null)
                        {
                            this.Add(key, value);
                        }
                        else
                        {
                            this.Add(key, "");
                        }
                    }
                }
            }
        }
    }
}
