using Microsoft.Xna.Framework;

namespace RenvoLix
{
    /// <summary>
    /// ACTOR INTERFACE
    /// Generic interface for handling user control of STOC and the pipping of those inputs to ACtor
    /// </summary>
    public interface IEcControlled
    {
        Ec_Controlled getControl();

        void owned(User user);

        void disowned();

        /// <summary>
        /// The input is passed by ref, so an implementation can change the caller's state as well
        /// as return one.
        /// </summary>
        InputState syphonInput(ref InputState input);

        Vector2 position { get; set; } //Without this, IController can't interface it to a camera.
    }
}
