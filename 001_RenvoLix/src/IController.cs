namespace RenvoLix
{
    /// <summary>
    /// Basic controller interface. Conence user too puppet.
    /// Do some user-based stuff.
    /// </summary>
    public interface IController
    {
        /// <summary>
        /// Trigger on conection.
        /// </summary>
        void possess(Ec_Controlled puppet, User user);

        /// <summary>
        /// Trigger on disconnection.
        /// </summary>
        void removePuppet(Ec_Controlled puppet);
    }
}
