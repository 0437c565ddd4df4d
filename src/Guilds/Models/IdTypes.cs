/*
 * Value-type identifiers that wrap a string or an int so ids of different kinds cannot be swapped
 * by type. UserId and SocialLinkId wrap strings and treat null and empty as empty; Id<T> wraps an
 * int and SId<T> a string, with T serving only as a tag. In every struct, equality, hashing,
 * ordering and the == operators work on the identifying string or int alone. UserId also converts
 * implicitly to and from string and SId<UserInfo>.
 */
namespace Guilds.Models
{
    #region Id Structures

    public struct UserId : SId, System.IEquatable<UserId>, System.IComparable<UserId>
    {
		public readonly string HybridId;
		
		public UserId(string hybridId)
        {
            HybridId = hybridId;
        }

		/// <summary>
		/// Empty holds null; since equality compares the raw string, new UserId("") is IsEmpty yet
		/// not equal to Empty.
		/// </summary>
		public static UserId Empty { get { return new UserId(null); } }
		public bool IsEmpty { get { return string.IsNullOrEmpty(HybridId); } }
		/// <summary>
		/// Returns "Empty" for empty ids, while the string conversion below returns the raw value,
		/// so use that conversion, not ToString, to recover the id.
		/// </summary>
		public override string ToString()
		{
			if(IsEmpty)
				return "Empty";
			return HybridId;
		}

        /// <summary>
        /// Explicit interface member, reachable only through an SId reference.
        /// </summary>
        string SId.GetValue()
        {
            return HybridId;
        }

        public bool Equals(UserId other)
        {
            return other.HybridId == HybridId;
        }

        /// <summary>
        /// Ordinal and case-sensitive; a null id sorts before any non-null one.
        /// </summary>
        public int CompareTo(UserId other)
        {
            return string.Compare(HybridId, other.HybridId, System.StringComparison.Ordinal);
        }

        public override int GetHashCode()
        {
            // Null and empty both hash to 0, which stays consistent with Equals because equal
            // strings hash alike.
            if (IsEmpty) return 0;
            return HybridId.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // A boxed string or SId<UserInfo> is never equal here even though implicit conversions
            // exist, because only a boxed UserId passes the check.
            if (!(obj is UserId))
                return false;

            return Equals((UserId) obj);
        }

        public static implicit operator UserId(SId<UserInfo> info)
        {
            return new UserId(info.Value);
        }

        /// <summary>The hybrid id as a string, and back (callers pass and test it as one).</summary>
        public static implicit operator string(UserId id)
        {
            return id.HybridId;
        }

        /// <summary>
        /// Lets plain strings pass where a UserId is expected; a null string gives an empty id.
        /// </summary>
        public static implicit operator UserId(string hybridId)
        {
            return new UserId(hybridId);
        }

        public static implicit operator SId<UserInfo>(UserId id)
        {
            return new SId<UserInfo>(id.HybridId);
        }

        
        public static bool operator ==(UserId a, UserId b)
        {
            return a.HybridId == b.HybridId;
        }

        public static bool operator !=(UserId a, UserId b)
        {
            return !(a == b);
        }
    }
	
	/// <summary>
	/// Only Id identifies a link: two values with the same Id and different SocialNetwork are
	/// equal, hash alike and compare as 0.
	/// </summary>
	public struct SocialLinkId : SId, System.IEquatable<SocialLinkId>, System.IComparable<SocialLinkId>
    {
		public readonly string Id;
		public readonly SocialNetwork SocialNetwork;

		public SocialLinkId(string id, SocialNetwork socialNetwork)
        {
			Id = id;
			SocialNetwork = socialNetwork;
        }

		public static SocialLinkId Empty { get { return new SocialLinkId(null, null); }}
		public bool IsEmpty { get { return string.IsNullOrEmpty(Id); } }
		public override string ToString()
		{
			if(IsEmpty)
				return "Empty";
			return Id;
		}

        string SId.GetValue()
        {
            return Id;
        }

		public bool Equals(SocialLinkId other)
        {
            return other.Id == Id;
        }

		public int CompareTo(SocialLinkId other)
        {
            return string.Compare(Id, other.Id, System.StringComparison.Ordinal);
        }

        public override int GetHashCode()
        {
            if (IsEmpty) return 0;
			return Id.GetHashCode();
        }

        public override bool Equals(object obj)
        {
			if (!(obj is SocialLinkId))
                return false;

			return Equals((SocialLinkId) obj);
        }

        public static bool operator ==(SocialLinkId a, SocialLinkId b)
        {
            return a.Id == b.Id;
        }

        public static bool operator !=(SocialLinkId a, SocialLinkId b)
        {
            return !(a == b);
        }
    }


    /// <summary>
    /// The default value is 0; Message reads the sign of its Id, so 0 is neither private nor guild.
    /// </summary>
    public struct Id<T> : Id, System.IEquatable<Id<T>>, System.IComparable<Id<T>>
    {
        public readonly int Value;

        public Id(int value)
        {
            Value = value;
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        public bool Equals(Id<T> other)
        {
            return other.Value == Value;
        }

        public int CompareTo(Id<T> other)
        {
            return Value.CompareTo(other.Value);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        int Id.GetValue()
		{
		    return Value;
		}

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is Id<T>))
                return false;

            return Equals((Id<T>) obj);
        }

        public static bool operator ==(Id<T> a, Id<T> b)
        {
            return a.Value == b.Value;
        }

        public static bool operator !=(Id<T> a, Id<T> b)
        {
            return !(a == b);
        }
    }

    public struct SId<T> : System.IEquatable<SId<T>>, System.IComparable<SId<T>>, SId
    {
        public readonly string Value;

        public SId(string value)
        {
            Value = value;
        }

        public override string ToString()
        {
            return Value;
        }

        public bool Equals(SId<T> other)
        {
            return other.Value == Value;
        }

        public int CompareTo(SId<T> other)
        {
            return string.Compare(Value, other.Value, System.StringComparison.Ordinal);
        }

        /// <summary>
        /// Unlike UserId, only null hashes to 0, and ToString returns Value unchanged, null
        /// included, rather than "Empty".
        /// </summary>
        public override int GetHashCode()
        {
            if (Value == null) return 0;
            return Value.GetHashCode();
        }

        string SId.GetValue()
		{
		    return Value;
		}

        public override bool Equals(object obj)
        {
            if (!(obj is SId<T>))
                return false;

            return Equals((SId<T>) obj);
        }

        public static bool operator ==(SId<T> a, SId<T> b)
        {
            return a.Value == b.Value;
        }

        public static bool operator !=(SId<T> a, SId<T> b)
        {
            return !(a == b);
        }
    }

	#endregion
}
