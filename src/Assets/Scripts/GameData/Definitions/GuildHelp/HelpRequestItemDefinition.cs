/*
 * Turns each top-level property of a guild help hash into an Item keyed by that property name, all
 * in the constructor. Optional fields get defaults, so a missing per-donor count, donor loss or
 * level range never fails. Required fields are read without a presence check. Whether a request
 * costs anything is taken from the paidby fields.
 */
using System.Collections.Generic;

namespace Assets.Scripts.GameData.Definitions.GuildHelp
{
    public class HelpRequestItemDefinition : BaseDefinition
    {
        private const string ResourceTypeKey = "resource_type";
        private const string CountKey = "count";
        private const string ResourceIdKey = "resource_id";
        private const string CountPerDonorKey = "count_per_donor";
        private const string DonorLoseKey = "donor_lose_per_donation";
        private const string MinimumLevelKey = "minimum_level_available";
        private const string MaximumLevelKey = "maximum_level_available";
        private const string CooldownKey = "cooldown";
        private const string CooldownSkipPriceKey = "cooldown_skip_price";
        private const string RequestPaidByResourceKey = "paidby";
        private const string RequestPaidByResourceQuantityKey = "paidby_quantity";

        /// <summary>
        /// Keyed by the hash property name, which is also copied into Item.Id.
        /// </summary>
        internal readonly Dictionary<string, Item> Items = new Dictionary<string, Item>();

        public HelpRequestItemDefinition(string typeId, AJSValue hash,
            IDefGenerator defGenerator) : base(typeId, null, defGenerator)
        {
            Parse(hash);
        }

        private void Parse(AJSValue hash)
        {
            var items = hash.GetPropertyNames();
            foreach (var itemId in items)
            {
                var item = new Item();

                item.ResourceType = hash.GetProperty(itemId)[ResourceTypeKey].AsString;
                item.Count = hash.GetProperty(itemId)[CountKey].AsInt;

                // Defaults to the full Count, so with count 10 and no count_per_donor one donor
                // can cover all 10.
                item.CountPerDonor = hash.GetProperty(itemId).HasProperty(CountPerDonorKey)
                    ? hash.GetProperty(itemId)[CountPerDonorKey].AsInt
                    : item.Count;

                item.DonorLosePerDonation = hash.GetProperty(itemId).HasProperty(DonorLoseKey)
                    ? hash.GetProperty(itemId)[DonorLoseKey].AsInt
                    : 0;


                // With neither level key present, an item is open from level 1 up to int.MaxValue,
                // which means no upper bound.
                item.MinimumLevelAvailable = hash.GetProperty(itemId).HasProperty(MinimumLevelKey)
                    ? hash.GetProperty(itemId)[MinimumLevelKey].AsInt
                    : 1;

                item.MaximumLevelAvailable = hash.GetProperty(itemId).HasProperty(MaximumLevelKey)
                    ? hash.GetProperty(itemId)[MaximumLevelKey].AsInt
                    : int.MaxValue;

                // cooldown, cooldown_skip_price, resource_id and paidby_quantity have no
                // HasProperty guard, unlike the optional fields above.
                item.CoolDown = hash.GetProperty(itemId)[CooldownKey].AsInt;
                item.CooldownSkipPrice = hash.GetProperty(itemId)[CooldownSkipPriceKey].AsInt;

                item.ResourceId = hash.GetProperty(itemId)[ResourceIdKey].AsString;

                item.RequestPaidByResourceQuantity =
                    hash.GetProperty(itemId)[RequestPaidByResourceQuantityKey].AsInt;

                // paidby is read only when the quantity is non-zero. With paidby_quantity 0 the
                // resource stays null and IsFreeRequest is true, even if a paidby key is present.
                item.RequestPaidByResource = item.RequestPaidByResourceQuantity == 0
                    ? null
                    : hash.GetProperty(itemId)[RequestPaidByResourceKey].AsString;

                item.Id = itemId;
                Items.Add(item.Id, item);
            }
        }

        internal class Item
        {
            internal string Id { get; set; }

            internal string ResourceId { get; set; }

            internal string ResourceType { get; set; }

            internal int Count { get; set; }

            internal int CountPerDonor { get; set; }

            internal int DonorLosePerDonation { get; set; }

            internal int MinimumLevelAvailable { get; set; }

            internal int MaximumLevelAvailable { get; set; }

            internal int MaximumDonationPerPerson { get; set; }

            /// <summary>
            /// True when either the paying resource or its quantity is missing. A quantity of 0
            /// makes the request free whatever RequestPaidByResource holds.
            /// </summary>
            internal bool IsFreeRequest
            {
                get { return RequestPaidByResource == null || RequestPaidByResourceQuantity == 0; }
            }

            internal string RequestPaidByResource { get; set; }

            internal int RequestPaidByResourceQuantity { get; set; }

            /// <summary>
            /// Held as a double but filled from an integer value in Parse.
            /// </summary>
            internal double CoolDown { get; set; }

            internal int CooldownSkipPrice { get; set; }
        }
    }
}
