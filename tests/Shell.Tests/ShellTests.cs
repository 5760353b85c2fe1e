using EvsaLix.Composition;
using EvsaLix.UI;
using Xunit;

public class ShellTests
{
    [Fact]
    public void TheMainWindowFindsTheArgumentsTheProgramRegistered()
    {
        // Program.Main registers the arguments; the shell's window view model looks them up later.
        var builder = new CompositionHostBuilder();
        var arguments = builder.UseApplicationArguments<ApplicationArguments>();

        Assert.True(builder.Properties.TryRetrieveApplicationArguments(out ApplicationArguments found));
        Assert.Same(arguments, found);
        Assert.Same(arguments, builder.UseApplicationArguments<ApplicationArguments>());
    }
}
