using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace LR.App {
    /// <summary>
    /// Base class of a command-line program: reads the options, then runs <see cref="Main"/>.
    /// </summary>
    public abstract class CmdLineApp {

        /// <summary>The options added by <see cref="AddCmdLineOption"/>.</summary>
        private List<(string name, char letter, string usage, string help)> m_options = new();
        private HashSet<char> m_optsSet = new HashSet<char>();
        /// <summary>The first option given that was never added, or null.</summary>
        private string m_badOpt;
        /// <summary>The operands after the options.</summary>
        protected string[] m_opttail;

#region Properties
        // -------------------------------------------------------------
        //				CmdName
        /// <summary>Gets the command's name.</summary>
        protected string CmdName {
            get {
                return(Assembly.GetEntryAssembly().GetName().Name);
            }
        }

        // -------------------------------------------------------------
        //				StdIn
        /// <summary>Gets the standard input.</summary>
        protected TextReader StdIn {
            get {
                return(Console.In);
            }
        }

        // -------------------------------------------------------------
        //				StdOut
        /// <summary>Gets the standard output.</summary>
        protected TextWriter StdOut {
            get {
                return(Console.Out);
            }
        }

        // -------------------------------------------------------------
        //				UsageLines
        /// <summary>Gets the lines that <see cref="Usage"/> writes first.</summary>
        protected abstract string[] UsageLines { get; }
#endregion Properties

#region Methods
        // -------------------------------------------------------------
        //				Enter()
        /// <summary>
        /// Reads the options from <paramref name="args"/> and runs the program.
        /// </summary>
        /// <returns>
        /// The exit code: 2 for a usage error, 1 for a <see cref="FatalError"/>, else
        /// that of <see cref="Main"/>.
        /// </returns>
        public int Enter(string[] args) {
            try {
                int i = 0;
                for (; i < args.Length && args[i].StartsWith('-') && "-" != args[i]; i++) {
                    if ("--" == args[i]) {
                        i++;
                        break;
                    }  // if
                    else if (args[i].StartsWith("--")) {
                        SetOption(args[i], m_options.FindIndex(o => "--" + o.name == args[i]));
                    }  // if
                    else {
                        foreach (char c in args[i].Substring(1)) {
                            SetOption("-" + c, m_options.FindIndex(o => o.letter == c));
                        }  // foreach
                    }  // else
                }  // for
                m_opttail = args[i..];
                if (!AdjustCmdLineOptions()) {
                    Usage();
                    return(2);
                }  // if
                return(Main());
            } catch (FatalError e) {
                Console.Error.WriteLine("{0}: {1}{2}", CmdName, e.Message,
                    null == e.InnerException ? "" : ": " + e.InnerException.Message);
                return(1);
            } finally {
                StdOut.Flush();
            }  // try
        }

        // -------------------------------------------------------------
        //				SetOption()
        /// <summary>Marks option <paramref name="n"/> set, or keeps an unknown one.</summary>
        private void SetOption(string arg, int n) {
            if (n < 0) {
                m_badOpt ??= arg;
            }  // if
            else {
                m_optsSet.Add(m_options[n].letter);
            }  // else
        }

        // -------------------------------------------------------------
        //				AddCmdLineOption()
        /// <summary>
        /// Adds an option, given as <c>-letter</c> or <c>--name</c>.
        /// </summary>
        /// <param name="takesArg">Whether it takes an argument; not supported.</param>
        /// <param name="required">Whether it must be given; not supported.</param>
        /// <param name="value">Its value when set; not kept, as no caller reads it.</param>
        /// <param name="usage">How it is written, for <see cref="Usage"/>.</param>
        /// <param name="help">What it does, for <see cref="Usage"/>.</param>
        protected void AddCmdLineOption(string name, char letter, bool takesArg, bool required,
                                        string value, string usage, string help) {
            m_options.Add((name, letter, usage, help));
        }

        // -------------------------------------------------------------
        //				AdjustCmdLineOptions()
        /// <summary>
        /// Checks the options; false, after naming it, when one was never added.
        /// </summary>
        protected virtual bool AdjustCmdLineOptions() {
            if (null != m_badOpt) {
                Console.Error.WriteLine("{0}: unknown option {1}", CmdName, m_badOpt);
                return(false);
            }  // if
            return(true);
        }

        // -------------------------------------------------------------
        //				IsOptionSet()
        /// <summary>Tells whether the option with this letter was given.</summary>
        protected bool IsOptionSet(char letter) {
            return(m_optsSet.Contains(letter));
        }

        // -------------------------------------------------------------
        //				Main()
        /// <summary>Runs the program once the options are read.</summary>
        /// <returns>The exit code.</returns>
        protected abstract int Main();

        // -------------------------------------------------------------
        //				Usage()
        /// <summary>Writes the usage lines and the options' help to standard error.</summary>
        protected void Usage() {
            foreach (string line in UsageLines) {
                Console.Error.WriteLine(line);
            }  // foreach
            foreach (var o in m_options) {
                Console.Error.WriteLine("    {0,-4}{1}", o.usage, o.help);
            }  // foreach
        }

        // -------------------------------------------------------------
        //				Fatal()
        /// <summary>Ends the program with a formatted message.</summary>
        /// <exception cref="FatalError">Always, with <paramref name="e"/> as its cause.</exception>
        protected void Fatal(Exception e, string format, params object[] args) {
            throw new FatalError(String.Format(format, args), e);
        }
#endregion Methods
    } // class CmdLineApp
}
