namespace RenvoLix
{
    /// <summary>
    /// The prefabs of one pack file.
    /// </summary>
    public class Pack
    {
        public string name;
        Prefab[] prefabs;

        public Pack(string name, Prefab[] prefabs)
        {
            this.name = name;
            this.prefabs = prefabs;
        }

        public Prefab[] getPrefabs()
        {
            return prefabs;
        }
    }
}
