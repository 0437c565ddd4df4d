// Player module: the player's balances, the day's gifts and wishes (player.gifts) and the player-side modules.
namespace mimevel.modules
{
	public class Player : global::haxe.lang.HxObject
	{
		public Player(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public Player()
		{
			this.resources = new global::mimevel.modules.Resources();
			this.guild = new global::mimevel.modules.Guild();
			this.library = new global::mimevel.modules.Library();
			this.league = new global::mimevel.modules.League();
			this.monthDailyRewards = new global::mimevel.modules.MonthDailyRewards();
			this.unityAds = new global::mimevel.modules.UnityAds();
			this.itemsStorage = new global::mimevel.modules.ItemsStorage();
			this.giftForReview = new global::mimevel.modules.GiftForReview();
		}
		
		
		public global::mimevel.modules.Resources resources;
		
		public global::mimevel.modules.Guild guild;
		
		public global::mimevel.modules.Library library;
		
		public global::mimevel.modules.League league;
		
		public global::mimevel.modules.MonthDailyRewards monthDailyRewards;
		
		public global::mimevel.modules.UnityAds unityAds;
		
		public global::mimevel.modules.ItemsStorage itemsStorage;
		
		public global::mimevel.modules.GiftForReview giftForReview;
		
		/// <summary>
		/// A currency object such as {game_balance: 100, resources: {wood: 2}}: its plain amounts
		/// are kept at player.&lt;name&gt; and the amounts under "resources" at
		/// player.resources.&lt;name&gt;. Adds when add is true, otherwise takes away, and a
		/// take-away the player cannot afford throws not_enough_resources.
		/// </summary>
		public virtual void change_resource_balance(object resources, bool add, global::haxe.root.Array<object> reason, object item_id, global::haxe.lang.Null<bool> check)
		{
			this.change(resources, add, true);
		}
		
		
		/// <summary>
		/// As change_resource_balance for the plain amounts only; the "resources" part is left out.
		/// </summary>
		public virtual void change_simple_balance(object resources, bool add, global::haxe.root.Array<object> reason, object item_id)
		{
			this.change(resources, add, false);
		}
		
		
		public virtual bool have_resources(object cost)
		{
			if (( cost == null ))
			{
				return true;
			}
			
			global::haxe.root.Array<object> names = global::haxe.root.Reflect.fields(cost);
			int i = 0;
			while (( i < names.length ))
			{
				string name = global::haxe.lang.Runtime.toString(names[i]);
				i++;
				object amount = global::haxe.root.Reflect.field(cost, name);
				if (string.Equals(name, "resources"))
				{
					global::haxe.root.Array<object> inner = global::haxe.root.Reflect.fields(amount);
					int j = 0;
					while (( j < inner.length ))
					{
						string resource = global::haxe.lang.Runtime.toString(inner[j]);
						j++;
						if (( global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(amount, resource)) > global::mimevel.modules.Player.amountAt(global::haxe.lang.Runtime.concat("player.resources.", resource)) ))
						{
							return false;
						}
					}
				}
				else if (( global::haxe.lang.Runtime.toDouble(amount) > global::mimevel.modules.Player.amountAt(global::haxe.lang.Runtime.concat("player.", name)) ))
				{
					return false;
				}
			}
			
			return true;
		}
		
		
		public virtual void change(object resources, bool add, bool withResources)
		{
			if (( resources == null ))
			{
				return ;
			}
			
			if (( ! (add) && ! (this.have_resources(( withResources ? resources : global::mimevel.modules.Player.withoutResources(resources) ))) ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Resources is not enough: ", global::haxe.root.Std.@string(resources)), "not_enough_resources"));
			}
			
			double sign = ( add ? 1.0 : -1.0 );
			global::haxe.root.Array<object> names = global::haxe.root.Reflect.fields(resources);
			int i = 0;
			while (( i < names.length ))
			{
				string name = global::haxe.lang.Runtime.toString(names[i]);
				i++;
				object amount = global::haxe.root.Reflect.field(resources, name);
				if (string.Equals(name, "resources"))
				{
					if (withResources)
					{
						global::haxe.root.Array<object> inner = global::haxe.root.Reflect.fields(amount);
						int j = 0;
						while (( j < inner.length ))
						{
							string resource = global::haxe.lang.Runtime.toString(inner[j]);
							j++;
							global::mimevel.modules.Player.addAt(global::haxe.lang.Runtime.concat("player.resources.", resource), ( sign * global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(amount, resource)) ), true);
						}
					}
				}
				else
				{
					global::mimevel.modules.Player.addAt(global::haxe.lang.Runtime.concat("player.", name), ( sign * global::haxe.lang.Runtime.toDouble(amount) ), false);
				}
			}
		}
		
		
		public static object withoutResources(object resources)
		{
			object copy = global::CopyObject.copyObject<object>(resources);
			global::haxe.root.Reflect.deleteField(copy, "resources");
			return copy;
		}
		
		
		public static double amountAt(string path)
		{
			object stored = global::haxe.root.globals.context.storage.getProperty(path, false);
			return ( (stored == null) ? 0.0 : global::haxe.lang.Runtime.toDouble(stored) );
		}
		
		
		/// <summary>
		/// Adds delta to the number at path; with removeZero an amount that falls to 0 is removed.
		/// </summary>
		public static void addAt(string path, double delta, bool removeZero)
		{
			if (( delta == 0.0 ))
			{
				return ;
			}
			
			double total = ( global::mimevel.modules.Player.amountAt(path) + delta );
			if (( removeZero && ( total == 0.0 ) ))
			{
				global::haxe.root.globals.context.storage.set_property(path, null);
			}
			else
			{
				global::haxe.root.globals.context.storage.set_property(path, global::mimevel.modules.Player.number(total));
			}
		}
		
		
		/// <summary>
		/// The free gifts left today: defs gifts.freeGiftsPerDay less the free gifts sent today.
		/// </summary>
		public virtual int get_free_gifts_left()
		{
			return global::mimevel.modules.Player.leftOfDay("freeGiftsPerDay", "free", global::haxe.root.globals.context.env.getTime());
		}
		
		
		/// <summary>
		/// The wishes left today: defs gifts.wishesPerDay less the wishes sent today.
		/// </summary>
		public virtual int get_wishes_left()
		{
			return global::mimevel.modules.Player.leftOfDay("wishesPerDay", "wishes", global::haxe.root.globals.context.env.getTime());
		}
		
		
		/// <summary>
		/// The gifts sent today, free or paid, by friend id ({friend_id: count}); null when none was.
		/// </summary>
		public virtual object get_sent_gifts()
		{
			return ( (global::mimevel.modules.Player.giftsOfDay(global::haxe.root.globals.context.env.getTime()) == null) ? null : global::haxe.root.globals.context.storage.getProperty("player.gifts.sent", true) );
		}
		
		
		/// <summary>
		/// player.gifts {day, free, wishes, sent: {friend_id: count}}, the player's gifts and wishes
		/// of one day (days counted from time 0 in whole 86400000 ms steps), when that day is the
		/// day of time (ms); null when it is an earlier day's or there is none.
		/// </summary>
		public static object giftsOfDay(double time)
		{
			object gifts = global::haxe.root.globals.context.storage.getProperty("player.gifts", false);
			return ( ( ( gifts != null ) && ( global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(gifts, "day")) == global::System.Math.Floor(( time / 86400000 )) ) ) ? gifts : null );
		}
		
		
		/// <summary>
		/// defs gifts.&lt;perDay&gt; less the count at player.gifts.&lt;name&gt; of the day of time.
		/// </summary>
		public static int leftOfDay(string perDay, string name, double time)
		{
			double sent = ( (global::mimevel.modules.Player.giftsOfDay(time) == null) ? 0.0 : global::mimevel.modules.Player.amountAt(global::haxe.lang.Runtime.concat("player.gifts.", name)) );
			return ( global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"gifts", perDay}))) - ((int) (sent) ) );
		}
		
		
		/// <summary>
		/// Adds one to the count at player.gifts.&lt;name&gt; ("free", "wishes", "sent.&lt;friend_id&gt;")
		/// of the day of time; an earlier day's counts are dropped first.
		/// </summary>
		public static void countOfDay(string name, double time)
		{
			if (( global::mimevel.modules.Player.giftsOfDay(time) == null ))
			{
				global::haxe.root.globals.context.storage.set_property("player.gifts", global::mimevel.core.DataStorage.record(new object[]{"day", global::System.Math.Floor(( time / 86400000 ))}));
			}
			
			global::mimevel.modules.Player.addAt(global::haxe.lang.Runtime.concat("player.gifts.", name), 1.0, false);
		}
		
		
		/// <summary>
		/// A whole number is stored as an int, any other as a double.
		/// </summary>
		public static object number(double @value)
		{
			if (( ( global::System.Math.Floor(@value) == @value ) && ( global::System.Math.Abs(@value) < 2147483647.0 ) ))
			{
				return ((int) (@value) );
			}
			
			return @value;
		}
		
		
	}
}
