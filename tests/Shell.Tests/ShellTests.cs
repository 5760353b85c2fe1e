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

    [Fact]
    public async Task AnActivationWhoseBlockFailedRunsTheBlockAgainNextTime()
    {
        // A view model's activation block that fails once is run again by the next activation.
        var item = new Activatable();
        int runs = 0;
        item.WhenActivated(async () => ++runs == 1 ? throw new InvalidOperationException() : Enumerable.Empty<IAsyncDisposable>());

        await Assert.ThrowsAsync<InvalidOperationException>(() => item.Activator.Activate());
        await item.Activator.Activate();
        Assert.Equal(2, runs);
    }

    private sealed class Activatable : IActivatable
    {
        public ComponentActivator Activator { get; } = new ComponentActivator();

        public ValueTask DisposeAsync() => Activator.DisposeAsync();
    }
}
