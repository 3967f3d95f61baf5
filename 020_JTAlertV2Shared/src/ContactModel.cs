/*
 * Pairs a callsign with a name, which the one-argument constructor leaves null.
 */
namespace JTAlertV2.Shared
{
    public class ContactModel
    {
        public ContactModel(string callsign)
        {
            Callsign = callsign;
            Name = null;
        }
        public ContactModel(string callsign, string name)
        {
            Callsign = callsign;
            Name = name;
        }

        public string Callsign { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// A null Name is treated as empty, so the text ends in " : ".
        /// </summary>
        public override string ToString()
        {
            return Callsign + " : " + Name;
        }
    }
}
