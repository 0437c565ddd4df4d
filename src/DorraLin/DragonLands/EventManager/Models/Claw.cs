/*
 * Holds one event claw: its kind string, lifetime, factor, used flag and event id. LocaleKey,
 * TradeDialogTexture and ShopTextureId each build a key by appending ClawKind to a fixed prefix,
 * and they are recomputed on every read, so they follow any change to ClawKind.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Guilds.Models;
using Parsing;

namespace DorraLin.DragonLands.EventManager.Models
{
    public class Claw : INotifyingEntity
    {
        public string ClawKind { get; set; }

        public Lifetime LifeTime { get; set; }

        public double ClawFactor { get; set; }

        public bool ClawUsed { get; set; }


        public string EventId { get; set; }

        //get string key for locale croding
        public string LocaleKey
        {
            get { return "golden_claw_type_" + ClawKind; }
        }

        public string TradeDialogTexture
        {
            get { return "icon_claw_trade_" + ClawKind; }
        }

        public string ShopTextureId
        {
            get
            {
                return "icon_dragon_claw_shop_" + ClawKind;
            }
        }
    }
}
