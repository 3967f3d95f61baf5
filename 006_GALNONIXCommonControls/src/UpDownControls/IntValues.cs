using System;

namespace GALNONIX.CommonControls.UpDownControls
{
    /// <summary>
    /// Up to four whole numbers edited together, e.g. the spinners of UpDownTriple and UpDownQuad
    /// or the segment width, height and gap of a level meter. A value type, so an unset field holds
    /// zeros and a copy can be changed and written back.
    /// </summary>
    [Serializable]
    public struct IntValues : IEquatable<IntValues>
    {
        public int One;
        public int Two;
        public int Three;
        public int Four;

        /// <summary>
        /// All four set to the same number.
        /// </summary>
        public IntValues(int value) : this(value, value, value, value)
        {
        }

        public IntValues(int one, int two, int three, int four)
        {
            One = one;
            Two = two;
            Three = three;
            Four = four;
        }

        public bool Equals(IntValues other) => One == other.One && Two == other.Two && Three == other.Three && Four == other.Four;

        public override bool Equals(object obj) => obj is IntValues other && Equals(other);

        public override int GetHashCode() => ((One * 397 ^ Two) * 397 ^ Three) * 397 ^ Four;

        public static bool operator ==(IntValues left, IntValues right) => left.Equals(right);

        public static bool operator !=(IntValues left, IntValues right) => !left.Equals(right);
    }
}
