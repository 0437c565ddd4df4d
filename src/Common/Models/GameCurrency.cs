// Price/reward model: amounts of the player's balances (game_balance, real_balance, ...)
// and of the resources under "resources", as the definitions and the shared logic write them.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Common.Models
{
    /// <summary>
    /// Balances (names other than "resources") sit in mValues and resource amounts in Resources;
    /// each name is looked up in the balances first, then in the resources.
    /// </summary>
    public class GameCurrency
    {
        public const string REAL_BALANCE_ID = "real_balance";
        public const string GAME_BALANCE_ID = "game_balance";
        public const string RESOURCES_ID = "resources";

        private readonly Dictionary<string, long> mValues = new Dictionary<string, long>();

        public GameCurrency()
        {
            Resources = new ResourceSet();
        }

        /// <summary>Reads {name: amount, ..., resources: {name: amount}}; skipZeroes leaves out the zero amounts.</summary>
        public GameCurrency(AJSValue hash, bool skipZeroes = false) : this()
        {
            // A null or JSON-null hash gives an empty currency.
            if (hash == null || hash.IsNull)
                return;
            // Only numeric top-level values become balances; other kinds are skipped. Amounts are
            // cast to long, so 2.7 is stored as 2.
            foreach (string name in hash.GetPropertyNames())
            {
                AJSValue value = hash[name];
                if (name == RESOURCES_ID)
                {
                    foreach (string resource in value.GetPropertyNames())
                        Add(Resources, resource, (long)value[resource].AsNumber, skipZeroes);
                }
                else if (value.IsNumber)
                    Add(mValues, name, (long)value.AsNumber, skipZeroes);
            }
        }

        /// <summary>
        /// Copies both dictionaries into new ones, so later changes to either currency leave the
        /// other alone.
        /// </summary>
        public GameCurrency(GameCurrency other, bool skipZeroes) : this()
        {
            foreach (var pair in other.mValues)
                Add(mValues, pair.Key, pair.Value, skipZeroes);
            foreach (var pair in other.Resources)
                Add(Resources, pair.Key, pair.Value, skipZeroes);
        }

        /// <summary>
        /// Every entry becomes a balance, none a resource.
        /// </summary>
        public GameCurrency(Dictionary<string, long> values, bool skipZeroes = false) : this()
        {
            foreach (var pair in values)
                Add(mValues, pair.Key, pair.Value, skipZeroes);
        }

        public static GameCurrency ZeroCost
        {
            // A new empty instance on each read, so a caller may change it freely.
            get { return new GameCurrency(); }
        }

        public static GameCurrency FromRealBalance(long amount)
        {
            return new GameCurrency(new Dictionary<string, long> { { REAL_BALANCE_ID, amount } }, false);
        }

        public long GameBalance
        {
            get { return Get(GAME_BALANCE_ID); }
            set { mValues[GAME_BALANCE_ID] = value; }
        }

        public long RealBalance
        {
            get { return Get(REAL_BALANCE_ID); }
            set { mValues[REAL_BALANCE_ID] = value; }
        }

        /// <summary>The sum of the resources' amounts.</summary>
        public long TotalCount
        {
            // Balances are left out: {game_balance:10, resources:{a:2, b:3}} gives 5.
            get { return Resources.Values.Sum(); }
        }

        /// <summary>The amounts under "resources" (essences and other items).</summary>
        public ResourceSet Resources { get; set; }

        /// <summary>Every name with an amount: the balances, then the resources.</summary>
        public List<string> Names
        {
            // A name held in both dictionaries appears twice.
            get { return mValues.Keys.Concat(Resources.Keys).ToList(); }
        }

        /// <summary>The amount of a balance or of a resource; 0 when there is none.</summary>
        public long Get(string name)
        {
            long value;
            // A balance hides a resource of the same name.
            if (mValues.TryGetValue(name, out value) || Resources.TryGetValue(name, out value))
                return value;
            return 0;
        }

        /// <summary>Sets a resource's amount when the name is one of the resources, else a balance's.</summary>
        public void Set(string name, long value)
        {
            // An unknown name becomes a balance: Set("x", 5) on an empty currency adds balance x,
            // not resource x.
            if (Resources.ContainsKey(name))
                Resources[name] = value;
            else
                mValues[name] = value;
        }

        /// <summary>The amounts of both, name by name.</summary>
        public static GameCurrency operator +(GameCurrency a, GameCurrency b)
        {
            // Starts from a copy of a, so neither operand changes. Zeros are kept. Example:
            // {game_balance:10} + {game_balance:5, resources:{x:2}} gives {game_balance:15,
            // resources:{x:2}}.
            var sum = new GameCurrency(a, false);
            long value;
            foreach (var pair in b.mValues)
                sum.mValues[pair.Key] = (sum.mValues.TryGetValue(pair.Key, out value) ? value : 0) + pair.Value;
            foreach (var pair in b.Resources)
                sum.Resources[pair.Key] = (sum.Resources.TryGetValue(pair.Key, out value) ? value : 0) + pair.Value;
            return sum;
        }

        public Dictionary<string, long> GetCombinedResources()
        {
            // A copy: changing it leaves Resources as it is.
            return new Dictionary<string, long>(Resources);
        }

        public override string ToString()
        {
            // Writes e.g. "{game_balance:10 resources.x:2 }", with a space after each entry.
            var sb = new StringBuilder("{");
            foreach (var pair in mValues)
                sb.Append(pair.Key).Append(':').Append(pair.Value).Append(' ');
            foreach (var pair in Resources)
                sb.Append(RESOURCES_ID).Append('.').Append(pair.Key).Append(':').Append(pair.Value).Append(' ');
            return sb.Append('}').ToString();
        }

        private static void Add(Dictionary<string, long> target, string name, long value, bool skipZeroes)
        {
            // Overwrites any amount already stored under the name; with skipZeroes, a zero leaves
            // the target untouched.
            if (!skipZeroes || value != 0)
                target[name] = value;
        }

        public class ResourceSet : Dictionary<string, long>
        {
            public bool IsEmpty()
            {
                // True for an empty set and for one whose amounts are all zero; any nonzero
                // amount, negative too, makes it false.
                return Values.All(v => v == 0);
            }
        }
    }
}
