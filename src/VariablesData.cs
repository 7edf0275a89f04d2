/*
 * Keeps a block of name=value lines separated by CRLF and reads or rewrites single values by name.
 * Each lookup is a case-insensitive substring search for name=, so the first hit wins, even when
 * it sits inside a longer name such as UserId=.
 */
using System;

namespace ExplorerClientApplication
{
    public class VariablesData
    {
        public string textData = "";

        public VariablesData()
        {
        }

        /// <summary>
        /// Replaces the value in place and keeps the following CRLF; an absent name leaves the text
        /// unchanged and adds nothing. For example, A=1\r\nB=2 updated with ("a", "9") gives
        /// A=9\r\nB=2, keeping the stored spelling of the name.
        /// </summary>
        public void UpdateValue(string varName, string val)
        {
            int ind = textData.IndexOf(varName + "=", StringComparison.OrdinalIgnoreCase);
            if (ind >= 0)
            {
                string head;
                string body;
                head = textData.Substring(0, ind + varName.Length + 1);
                body = textData.Remove(0, ind + varName.Length + 1);
                ind = body.IndexOf("\r\n");
                if (ind >= 0)
                {
                    body = body.Remove(0, ind);
                }
                else
                {
                    body = "";
                }
                textData = head + val + body;
            }
        }

        public string StringValue(string varName)
        {
            int ind = textData.IndexOf(varName + "=", StringComparison.OrdinalIgnoreCase);
            if (ind >= 0)
            {
                string resp = textData.Remove(0, ind + varName.Length + 1);
                ind = resp.IndexOf("\r\n");
                if (ind >= 0)
                {
                    return resp.Substring(0, ind);
                }
                else
                {
                    return resp;
                }
            }
            return "";
        }

        /// <summary>
        /// A missing or non-numeric value gives 0.
        /// </summary>
        public int IntValue(string varName)
        {
            try
            {
                return int.Parse(this.StringValue(varName));
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Matches true in any letter case; a missing value gives false.
        /// </summary>
        public bool BoolValue(string varName)
        {
            return this.StringValue(varName).ToUpper() == "TRUE";
        }
    }
}
