namespace GALNONIX.Common.Ham
{
    /// <summary>
    /// A DXCC entity: its number, main prefix and name. Two instances are equal when their numbers
    /// are, so a country read back from a saved setting matches the one in a list.
    /// </summary>
    public class DxccCountry
    {
        public DxccCountry(int id, string code, string name)
        {
            Id = id;
            Code = code;
            Name = name;
        }

        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }

        public override bool Equals(object obj) => obj is DxccCountry other && other.Id == Id;

        public override int GetHashCode() => Id;

        public override string ToString() => Name;
    }
}
