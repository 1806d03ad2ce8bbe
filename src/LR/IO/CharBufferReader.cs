using System.Text;

namespace LR.IO {
    /// <summary>
    /// Reads character sets written as ranges and backslash escapes.
    /// </summary>
    public static class CharBufferReader {
        // -------------------------------------------------------------
        //				Expand()
        /// <summary>
        /// Expands a set: <c>x-y</c> is every character from x to y; a <c>-</c> at
        /// either end is itself. <c>\n \t \r</c> are escapes; a backslash before
        /// any other character stands for that character.
        /// </summary>
        public static string Expand(string set) {
            StringBuilder chars = new StringBuilder();
            for (int i = 0; i < set.Length;) {
                char first = Next(set, ref i);
                if (i + 1 < set.Length && '-' == set[i]) {
                    i++;
                    char last = Next(set, ref i);
                    for (int c = first; c <= last; c++) {
                        chars.Append((char) c);
                    }  // for
                }  // if
                else {
                    chars.Append(first);
                }  // else
            }  // for
            return(chars.ToString());
        }

        // -------------------------------------------------------------
        //				Next()
        /// <summary>Reads the character or escape at <paramref name="i"/>, and moves past it.</summary>
        private static char Next(string set, ref int i) {
            char c = set[i++];
            if ('\\' != c || i == set.Length) {
                return(c);
            }  // if
            c = set[i++];
            int n = "ntr".IndexOf(c);
            return(n < 0 ? c : "\n\t\r"[n]);
        }
    } // class CharBufferReader
}
