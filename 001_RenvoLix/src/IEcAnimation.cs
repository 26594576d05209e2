namespace RenvoLix
{
    /// <summary>
    /// This is a basic animation callback interface.
    /// </summary>
    public interface IEcAnimation
    {
        /// <summary>
        /// The is the basic trigger for animation, either by replay or frame progression.
        /// </summary>
        /// <param name="id">The animation instance.</param>
        /// <param name="frame">The current progress.</param>
        void animationCallback(string id, float frame);
    }
}
