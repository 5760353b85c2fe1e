namespace EvsaLix.UI.Icons
{
    /// <summary>EvsaLix application icons.</summary>
    public static class AppIcons
    {
        /// <summary>EvsaLix logo mark.</summary>
        public static readonly IconDescriptor EvsaLix =
            new IconDescriptor("EvsaLix", "EvsaLixIconStyle");
    }
}
