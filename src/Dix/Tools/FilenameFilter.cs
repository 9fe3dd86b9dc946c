/*
 * Decides whether a file name passes sets of include and exclude wildcard patterns. Each pattern
 * is turned into an anchored, case-insensitive regular expression and kept in one of two lists.
 * IsMatch first rejects any name matched by an exclude pattern. It then accepts a name matched by
 * any include pattern, or every name when no include pattern was added.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace TordeRio.Dix.Tools
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FilenameFilter {
        // Lists of filters initialized in constructor
        private List<Regex> include, exclude;

        public FilenameFilter() {
            include = new List<Regex>();
            exclude = new List<Regex>();
        }

        public void AddIncludeFilter(string filter) {
            include.Add(WildcardToRegex(filter));
        }

        public void AddExcludeFilter(string filter) {
            exclude.Add(WildcardToRegex(filter));
        }

        /// <summary>
        /// A * becomes .* and a ? becomes a single dot. A backslash makes the next character
        /// literal and is dropped when it is the last character, and every other character is
        /// escaped. For example, "*.txt" gives ^.*\.txt$.
        /// </summary>
        private Regex WildcardToRegex(string wildcard) {
            StringBuilder sb = new StringBuilder(wildcard.Length + 8);
            sb.Append('^');
            for (int i = 0; i < wildcard.Length; i++) {
                char c = wildcard[i];
                switch (c) {
                    case '*':
                        sb.Append(@".*");
                        break;
                    case '?':
                        sb.Append('.');
                        break;
                    case '\\':
                        if (i < wildcard.Length - 1) {
                            sb.Append(Regex.Escape((wildcard[++i]).ToString()));
                        }
                        break;
                    default:
                        sb.Append(Regex.Escape(c.ToString()));
                        break;
                }
            }
            sb.Append('$');
            return new Regex(sb.ToString(), RegexOptions.IgnoreCase | RegexOptions.Compiled);
        }

        private bool IsIncludeMatch(string filename) {
            if (include.Count == 0) {
                return true;
            }
            foreach (Regex re in include) {
                if (re.IsMatch(filename)) {
                    return true;
                }
            }
            return false;
        }

        private bool IsExcludeMatch(string filename) {
            if (exclude.Count == 0)
                return false;
            foreach (Regex re in exclude) {
                if (re.IsMatch(filename)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// With include "*.cs" and exclude "*Test*": "FooTest.cs" is rejected because exclusion
        /// wins, "Foo.cs" is accepted, and "Foo.txt" is rejected.
        /// </summary>
        public bool IsMatch(string filename) {
            if (IsExcludeMatch(filename)) {
                return false;
            }

            if (!IsIncludeMatch(filename)) {
                return false;
            }
            return true;
        }
    }
}
