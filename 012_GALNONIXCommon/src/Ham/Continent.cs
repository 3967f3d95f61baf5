namespace GALNONIX.Common.Ham
{
    /// <summary>
    /// A continent by its two-letter code ("EU") and name; equal when the codes are.
    /// </summary>
    public class Continent
    {
        public Continent(string code, string name)
        {
            Code = code;
            Name = name;
        }

        public string Code { get; set; }
        public string Name { get; set; }

        public override bool Equals(object obj) => obj is Continent other && other.Code == Code;

        public override int GetHashCode() => Code?.GetHashCode() ?? 0;

        public override string ToString() => Name;
    }
}
