namespace Strength_In_Arms
{
    /// <summary>
    /// Just the name and id of an option.
    /// </summary>
    public class OptionBoxItem
    {
        public string name;
        public int id;
        public OptionBoxItem(string name, int id)
        {
            this.name = name;
            this.id = id;
        }
    }
}
