namespace EvsaLix.UI.UserInput
{
    /// <summary>
    /// Ordering of pending user input requests from Low to High.
    /// </summary>
    public enum UserInputPriority
    {
        Low,
        Normal,
        High
    }
}
