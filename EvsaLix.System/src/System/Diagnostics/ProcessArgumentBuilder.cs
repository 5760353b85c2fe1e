using System.Text;

namespace System.Diagnostics;

/// <summary>
/// Provides a convenient means to build the arguments for an ExecutableProcess.
/// </summary>
public sealed class ProcessArgumentBuilder
{
    /// <summary>
    /// Arguments build up with a leading space each; GetArguments trims them.
    /// </summary>
    private readonly StringBuilder _arguments = new StringBuilder();

    /// <summary>
    /// Gets or sets a value indicating whether to show the console window.
    /// </summary>
    /// <value><c>true</c> if showing; otherwise, <c>false</c>.</value>
    public bool ShowWindow { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether to use the operating system shell start the process.
    /// </summary>
    /// <value>
    ///   <c>true</c> if use shell execute; otherwise, <c>false</c>.
    /// </value>
    public bool UseShellExecute { get; set; }

    /// <summary>
    /// Gets or sets the working directory where the executable will be started.
    /// </summary>
    /// <value>The working directory.</value>
    public DirectoryPath WorkingDirectory { get; set; }

    /// <summary>
    /// Appends the specified argument.
    /// </summary>
    /// <param name="argument">The argument.</param>
    public void Append(string argument)
    {
        // No quoting is added, so an argument with spaces must be quoted by the caller.
        _arguments.Append(" " + argument);
    }

    /// <summary>
    /// Gets the arguments.
    /// </summary>
    /// <returns>The arguments string.</returns>
    public string GetArguments()
    {
        // Trim drops the leading space: Append("a") then Append("b") gives "a b".
        return _arguments.ToString().Trim(' ');
    }
}
