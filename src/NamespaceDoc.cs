using System;

namespace Shell.NET.Translate {
#region NamespaceDoc
    /// <summary>
    /// The <see cref="Shell.NET.Translate"/> namespace contains
    /// classes that provide a simplified C# API to the &quot;Translate&quot;
    /// application.  The main class is <see cref="Shell.NET.Translate.App"/>
    /// which serves as the driver in a standard Translate application.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The following sample code demonstrates a modest Translate application:
    /// </para>
    /// <code>
    ///     using System;
    ///     using LR.App;
    ///     using Shell.NET.Translate;
    ///
    ///     class MyTranslate: App {
    ///         string MyCmd() { return CmdName; }
    ///         [STAThread]
    ///         static void Main(string[] args) {
    ///             CmdLineApp cmd = new MyTranslate();
    ///             Environment.Exit(cmd.Enter(args));
    ///         }
    ///     }
    /// </code>
    /// <para>
    /// For detailed documentation, see <see cref="Manual"/>.
    /// </para>
    /// </remarks>
    /// <include file='Documentation.cs.xml' path='Documentation/NamespaceDoc[@name="LR"]'/>
    class NamespaceDoc {
    }
#endregion NamespaceDoc
}
