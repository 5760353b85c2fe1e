namespace EvsaLix.UI.UserInput
{
    /// <summary>
    /// Ordering of pending user input requests from Low to High.
    /// </summary>
    public enum UserInputPriority
    {
        Low,
        Normal,
        High,

        // The names callers give a request's purpose share the three queues above.
        Background = Low,
        UserInteractive = Normal,
        Critical = High
    }
}
