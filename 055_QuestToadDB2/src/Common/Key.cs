/*
 * Holds two values as one immutable composite value whose equality and hash code both depend on
 * both parts, so pairs with equal parts compare and hash alike.
 */
namespace Quest.Toad.DB2.Common
{
    public struct Key<T1, T2>
    {
        private readonly T1 _key1;
        private readonly T2 _key2;

        public T1 Key1
        {
            get { return _key1; }
        }

        public T2 Key2
        {
            get { return _key2; }
        }

        public Key(T1 key1, T2 key2)
        {
            _key1 = key1;
            _key2 = key2;
        }

        public bool Equals(Key<T1, T2> other)
        {
            // Static object.Equals copes with null parts, so comparing pairs never throws on them.
            return Equals(other._key1, _key1) && Equals(other._key2, _key2);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (obj.GetType() != typeof(Key<T1, T2>)) return false;
            return Equals((Key<T1, T2>) obj);
        }

        public override int GetHashCode()
        {
            // A default part adds 0 and skips GetHashCode on a null; otherwise key1's hash is
            // scaled by 397, so hashes 1 and 2 give 397 ^ 2 = 399 while swapped they give 794 ^ 1
            // = 795.
            return (Equals(_key1, default(T1)) ? 0 : _key1.GetHashCode() * 397) ^
                   (Equals(_key2, default(T2)) ? 0 : _key2.GetHashCode());
        }

        public static bool operator ==(Key<T1, T2> left, Key<T1, T2> right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(Key<T1, T2> left, Key<T1, T2> right)
        {
            return !left.Equals(right);
        }
    }
}
