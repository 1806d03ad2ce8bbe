using System;

namespace LR.App {
    /// <summary>
    /// An error that ends the command; <see cref="CmdLineApp.Enter"/> reports it.
    /// </summary>
    public class FatalError: Exception {
        // -------------------------------------------------------------
        //				constructor
        /// <summary>Makes the error with its message and cause.</summary>
        public FatalError(string message, Exception inner): base(message, inner) {
        }
    } // class FatalError
}
