namespace RenvoLix
{
    /// <summary>
    /// Basic menu interface. Has a basic callback, which sends the menu that was call from.
    /// </summary>
    public interface IHasMenu
    {
        /// <summary>
        /// This function will be triggered when a menu has been selected and triggered.
        /// </summary>
        void menuCallback(Menu menu);
    }
}
