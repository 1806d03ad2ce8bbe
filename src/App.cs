using System;
using System.IO;
using System.Resources;
using LR.App;
using LR.IO;

namespace Shell.NET.Translate {
    /// <!--Class Documentation Comments-->
    /// <summary>
    /// The Translate Application Class
    /// </summary>
    /// <remarks>
    /// <para>Translate characters.</para>
    /// </remarks>
    /// <example>
    /// The <see cref="Shell.NET.Translate"/> namespace contains detailed
    /// information about running the Translate program.
    /// </example>
    /// <seealso name="Shell.NET.Translate.App.Main"/>
    /// <seealso name="LR.App"/>
    /// <include file='Documentation.cs.xml' path='Documentation/Class[@name="App"]/Summary'/>
    public class App: CmdLineApp {

        private bool m_optComplement;
        private bool m_optDelete;
        private bool m_optSqueeze;
        private string m_string1;
        private string m_string2;
        /// <summary>
        /// This starts as '\0', which Write never emits, so the first output character is never
        /// squeezed.
        /// </summary>
        private char m_lastch;

#region Constructors
        // -------------------------------------------------------------
        //				main ()
        /// <!--Main Entry Point-->
        /// <summary>
        /// .NET Application entry point.
        /// </summary>
        /// <param name="args">
        /// Command line arguments.
        /// </param>
        /// <include file='Documentation.cs.xml' path='Documentation/Class[@name="App"]/Main/*'/>
        [STAThread]
        static void Main(string[] args) {
            CmdLineApp cmd = new App();
            Environment.Exit(cmd.Enter(args));
        }

        // -------------------------------------------------------------
        //				constructor
        /// <!--Main Constructor-->
        /// <summary>
        /// The App class constructor.
        /// Sets the command line arguments table.
        /// </summary>
        /// <seealso name="LR.App.CmdLineApp.AddCmdLineOption()"/>
        /// <include file='Documentation.cs.xml' path='Documentation/Class[@name="App"]/Constructor[@name=::"App()"]/*'/>
        protected App() {
            AddCmdLineOption("complement", 'c', false, false, "true", "-c", "complement the set of characters of string1.");
            AddCmdLineOption("delete", 'd', false, false, "true", "-d", "delete all characters of string1.");
            AddCmdLineOption("squeeze", 's', false, false, "true", "-s", "squeeze repeated characters of string2.");
        }
#endregion Constructors

#region Properties
        // -------------------------------------------------------------
        //				UsageLines
        /// <!--Usage Lines Property-->
        /// <summary>
        /// Gets the Usage text.
        /// </summary>
        /// <value>
        /// An array of strings.  Each string is displayed into the output
        /// stream by <see cref="LR.App.CmdLineApp.Usage"/>.
        /// </value>
        protected override string[] UsageLines {
            get {
                return(new string[] { "usage: Translate [options] string1 string2" });
            }
        }

#endregion Properties

#region Methods
        // -------------------------------------------------------------
        //				AdjustCmdLineOptions()
        /// <!--Adjust Command Line Options Callback-->
        /// <summary>
        /// Adjusts the command line options.
        /// </summary>
        /// <returns>
        /// <see langword="true"/> or <see langword="false"/>
        /// </returns>
        /// <remarks>
        /// Adjust the command line options.  This check for incompatible
        /// command line option combinations.
        /// </remarks>
        /// <seealso name="LR.App.CmdLineApp.IsOptionSet()"/>
        /// <seealso name="LR.App.CmdLineApp.Fatal(string, params object[])"/>
        /// <include file='Documentation.cs.xml' path='Documentation/Class[@name="App"]/Method[@name=::"AdjustCmdLineOptions()"]/*'/>
        protected override bool AdjustCmdLineOptions() {
            // If the base check fails, the option fields keep their default of false.
            if (!base.AdjustCmdLineOptions()) {
                return(false);
            }  // if
            // These flags are read for every character by Translate and Write. They must be set
            // before Main runs the copy loop.
            m_optComplement = IsOptionSet('c');
            m_optDelete = IsOptionSet('d');
            m_optSqueeze = IsOptionSet('s');
            return(true);
        }

        // -------------------------------------------------------------
        //				Main()
        /// <summary>
        /// The application driver.
        /// </summary>
        /// <returns>
        /// <see cref="System.Int32"/>
        /// </returns>
        /// <exception cref="LR.App.FatalError">
        /// <para>Not inlcuding Translate exceptions.</para>
        /// <para>
        /// The program can throw different exceptions: .NET-specific, and
        /// <see cref="LR.App.FatalError"/>.
        /// </para>
        /// </exception>
        /// <exception cref="System.SecurityException">
        /// <para>
        /// Not including Translate exceptions.
        /// </para>
        /// <para>
        /// The <see cref="System.Security.Permissions.FileIOPermission"/> attribute
        /// for the <see cref="LR.IO.CharBufferReader.OpenFile"/> method has demand values
        /// defined by the enumeration <see cref="System.Security.Permissions.FileIOPermissionAccess"/>; these
        /// values are SecurityAction.Demand and SecurityAction.InheritanceDemand.
        /// </para>
        /// </exception>
        /// <remarks>
        /// <para>
        /// Generate the output file.
        /// Calls the static class <see cref="LR.IO.CharBufferReader"/>
        /// and <see cref="CharBuffer"/>.
        /// </para>
        /// <para>
        /// This copies <see cref='StdIn'/> to <see cref='StdOut'/>
        /// with transformations.
        /// </para>
        /// </remarks>
        /// <seealso name="Translate()"/>
        /// <seealso name="System.Security.Permissions.FileIOPermission"/>
        /// <include file='Documentation.cs.xml' path='Documentation/Class[@name="App"]/Method[@name=::"Main()"]/*'/>
        protected override int Main() {
            // Exactly two operands are required, even with -d. In that case string2 is still read
            // by Write for squeezing.
            if (null == m_opttail || 2 != m_opttail.Length) {
                Usage();
                // Exit code 2 marks a usage error. 0 is returned after a full copy.
                return(2);
            }
            // Both sets are expanded before any input is read, because every character is looked
            // up in them.
            m_string1 = CharBufferReader.Expand(m_opttail[0]);
            m_string2 = CharBufferReader.Expand(m_opttail[1]);
            Translate();
            return(0);
        }

        // -------------------------------------------------------------
        //				Translate ()
        /// <summary>
        /// Driver method for the main loop.
        /// </summary>
        /// <exception cref="LR.App.FatalError">
        /// Not including translate exceptions.
        /// </exception>
        /// <exception cref="System.IO.IOException">
        /// Thrown by the input reader.
        /// </exception>
        /// <remarks>
        /// Drives the main loop.
        /// </remarks>
        /// <seealso name="Translate(char)"/>
        /// <seealso name="LR.App.CmdLineApp.Fatal(Exception, string, params object[])"/>
        /// <include file='Documentation.cs.xml' path='Documentation/Class[@name="App"]/Method[@name=::"Translate()"]/*'/>
        private void Translate() {
            try {
                // The -1 end-of-input check comes before the cast, so -1 never becomes a
                // character.
                for (int ch; (-1 != (ch = StdIn.Read()));) {
                    Translate((char) ch);
                }  // for
            } catch (IOException e) {
                Fatal(e, "Error occured in translate()");
            }  // try
        }

        // -------------------------------------------------------------
        //				Translate ()
        /// <summary>
        /// Driver method for main loop.
        /// </summary>
        /// <param name="c">The current character.</param>
        /// <exception cref="LR.App.FatalError">
        /// Transforms the current character into an output character.
        /// </exception>
        /// <remarks>
        /// <para>
        /// The input and transformation are driven through this method.
        /// </para>
        /// </remarks>
        /// <seealso name="Xlat(char, int)"/>
        /// <seealso name="Write(char)"/>
        /// <seealso name="LR.App.CmdLineApp.Fatal(Exception, string, params object[])"/>
        /// <include file='Documentation.cs.xml' path='Documentation/Class[@name="App"]/Method[@name=::"Translate(char)"]/*'/>
        private void Translate(char c) {
            // IndexOf returns the first match, so a duplicate in string1 uses its first position.
            // For "aa" "xy", 'a' becomes 'x'.
            int n = m_string1.IndexOf(c);
            // A character passes through unchanged when it is outside string1 without -c, or
            // inside string1 with -c. Since && binds tighter than ||, this reads as two
            // alternatives.
            if (n==-1 && !m_optComplement || n!=-1 && m_optComplement) {
                // Unchanged characters still go through Write, so they take part in NUL dropping
                // and squeezing.
                Write(c);
            }  // if
            else if (m_optDelete) {
                // Under -d, characters selected by string1 or its complement are dropped, and
                // string2 is not used to replace them.
                return;
            }  // if
            else {
                Write(Xlat(c, n));
            }  // else
        }

        // -------------------------------------------------------------
        //				Xlat ()
        /// <summary>
        /// Calculte an output character.
        /// </summary>
        /// <param name="c">The current input character.</param>
        /// <param name="n">Zero-based index of the input string.</param>
        /// <returns>
        /// <see cref="System.Char"/>
        /// </returns>
        /// <exception cref="LR.App.FatalError">
        /// Not including Translate exceptions.
        /// </exception>
        /// <remarks>
        /// Get the replacement character.
        /// </remarks>
        /// <seealso name="LR.App.CmdLineApp.Fatal(Exception, string, params object[])"/>
        /// <include file='Documentation.cs.xml' path='Documentation/Class[@name="App"]/Method[@name=::"Xlat(char, int)"]/*'/>
        private char Xlat(char c, int n) {
            // n is -1 only under -c, so every complemented character maps to the last character of
            // string2. For -c "abc" "xy", 'z' becomes 'y'.
            if (n<0 || n>=m_string2.Length) {
                if (m_string2.Equals("")) {
                    // An empty string2 yields '\0', which Write drops, so translating to an empty
                    // set deletes the matched characters.
                    return('\x0');
                }  // if
                else {
                    // A string2 shorter than string1 is padded with its last character. For "abcd"
                    // "xy", 'd' at index 3 becomes 'y'.
                    return(m_string2[m_string2.Length-1]);
                }  // Else
            }  // if
            else {
                return(m_string2[n]);
            }  // else
        }

        // -------------------------------------------------------------
        //				Write ()
        /// <summary>
        /// Write the output character.
        /// </summary>
        /// <param name="c">The output character.</param>
        /// <remarks>
        /// This is the only way to write an output character.
        /// It handles squeeze repetition.
        /// </remarks>
        /// <include file='Documentation.cs.xml' path='Documentation/Class[@name="App"]/Method[@name=::"Write(char)"]/*'/>
        private void Write(char c) {
            // '\0' is never written. This also drops NUL characters read from input, even ones
            // that would pass unchanged.
            if ('\0' == c) {
                return;
            }  // if
            else if (m_optSqueeze && m_lastch == c && -1 != m_string2.IndexOf(c)) {
                    return;
            }  // if
            else {
                StdOut.Write(c);
                // m_lastch changes only on a real write, so deleted characters do not break a run.
                // With -d -s "b" "a", input "aba" gives "a".
                m_lastch = c;
            }  // else
        }
#endregion Methods
    } // class App
}
