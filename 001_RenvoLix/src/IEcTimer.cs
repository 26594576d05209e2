namespace RenvoLix
{
    /// <summary>
    /// A basic interface to edit for impelmentation for handling timers.
    /// </summary>
    public interface IEcTimer
    {
        /// <summary>
        /// Trigger on the update occurance of the specified timer.
        /// </summary>
        /// <param name="idtimer">Timer id, can be anything.</param>
        void timerCallback(int idtimer);
    }
}
