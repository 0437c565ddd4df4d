// MarketSale: the market sale event ("$metaType": "MarketSale"), an Event with nothing added.
namespace mimevel.modules.events
{
	public class MarketSale : global::mimevel.modules.events.Event
	{
		public MarketSale(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		public MarketSale() : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::mimevel.modules.events.Event.__hx_ctor_mimevel_modules_events_Event(this);
		}
		
		
	}
}
