/*
 * Tracks and drives game events. startEvent and endEvent dispatch on the EventType string of a
 * dynamic args object to the claw or starter-pack handlers, and checkEvents reports which
 * configured events are active and which can start. Event definitions come from context.defs under
 * events.events, while runtime state lives in context.storage under events.Claw,
 * events.StarterPack and events.StoredData. The _activeEvents and _canStartEvents maps cache
 * per-type answers within one query: the public eventIsActive, canStartEvent and checkEvents reset
 * them first, and the Inner variants only read and fill them. The overrides at the end expose the
 * fields and methods to the runtime's by-name access.
 */
using System;
namespace mimevel.modules.events {
	public class EventManager : global::haxe.lang.HxObject {
		
		/// <summary>
		/// Builds an instance without running the setup routine, which leaves both caches and
		/// market_sale null; only the parameterless constructor initializes them.
		/// </summary>
		public EventManager(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public EventManager() {
			global::mimevel.modules.events.EventManager.__hx_ctor_mimevel_modules_events_EventManager(this);
		}
		
		
		public static void __hx_ctor_mimevel_modules_events_EventManager(global::mimevel.modules.events.EventManager __hx_this) {
			// Starts both caches as empty dynamic objects so the Inner methods can call hasField
			// on them even before any public method resets them.
			__hx_this._canStartEvents = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			__hx_this._activeEvents = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			__hx_this.market_sale = new global::mimevel.modules.events.MarketSale();
		}
		
		
		public global::mimevel.modules.events.MarketSale market_sale;
		
		/// <summary>
		/// Starts the event named by args.EventType at args.Time, then raises the stored repeat
		/// counter for that type and the id of the returned Event. For example, EventType "claw"
		/// calls createClaw(Time) and then counts under events.StoredData.claw.&lt;event_id&gt;.
		/// </summary>
		public virtual void startEvent(object args) {
			string eventId = "";
			switch (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "EventType", 501799892, true))) {
			case "claw":
				eventId = this.createClaw(global::haxe.lang.Runtime.getField_f(args, "Time", 936769581, true)).event_id;
				break;
			
			case "starter_pack":
				eventId = this.startStarterPack(global::haxe.lang.Runtime.getField_f(args, "Time", 936769581, true)).event_id;
				break;
			
			// Any other type throws here, before any counter is touched.
			default:
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat(" | Unsupported startEvent event type ", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "EventType", 501799892, true))), null));
			
			}
			
			// Runs only after a successful start, keyed by the type string and the started event's
			// id.
			this.increaseRepeatCounter(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "EventType", 501799892, true)), eventId);
		}
		
		
		/// <summary>
		/// A claw is ended only if eventIsActive says it is active, and that check also clears both
		/// caches. A starter_pack is passed on unchecked to endStarterPack, which throws on its own
		/// if no started result matches.
		/// </summary>
		public virtual void endEvent(object args) {
			object dynArgs = args;
			switch (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(dynArgs, "EventType", 501799892, true))) {
			case "claw":
				if ( ! (this.eventIsActive(dynArgs))) {
					throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat(" | Can't end inactive claw! ", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(dynArgs, "EventType", 501799892, true))), null));
				}
				
				this.endClaw();
				break;
			
			case "starter_pack":
				this.endStarterPack(args);
				break;
			
			default:
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat(" | Unsupported endEvent event type ", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(dynArgs, "EventType", 501799892, true))), null));
			
			}
			
		}
		
		
		/// <summary>
		/// Returns an object with two arrays of event type names. One holds the types for which
		/// canStartEventInner gave true, the other those for which eventIsActiveInner gave true,
		/// over every key of the events.events definitions evaluated at args.Time.
		/// </summary>
		public virtual object checkEvents(object args) {
			// Resets both caches once, so this pass re-evaluates every type while the two Inner
			// calls for each type share their results.
			this._activeEvents = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			this._canStartEvents = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			int keyIndex = 0;
			global::haxe.root.Array<object> eventKeys = global::haxe.root._DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object, object>(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"events", "events"})));
			while (( keyIndex < eventKeys.length )) {
				string eventType = global::haxe.lang.Runtime.toString(eventKeys[keyIndex]);
				keyIndex++;
				double time = global::haxe.lang.Runtime.getField_f(((object) (args) ), "Time", 936769581, true);
				// Builds per-type args carrying only EventType and Time, the same fields the Inner
				// methods and the definitions read.
				global::haxe.lang.DynamicObject event_ = new global::haxe.lang.DynamicObject(new int[]{501799892}, new object[]{eventType}, new int[]{936769581}, new double[]{time});
				this.eventIsActiveInner(((object) (event_) ));
				this.canStartEventInner(((object) (event_) ));
			}
			
			global::haxe.root.Array<object> tmpIsActive = new global::haxe.root.Array<object>();
			int activeIndex = 0;
			// Keys exist only for the types the Inner method cached, and the loop keeps those
			// whose cached value is true.
			global::haxe.root.Array<object> activeKeys = global::haxe.root._DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object, bool>(this._activeEvents);
			while (( activeIndex < activeKeys.length )) {
				string eventAll = global::haxe.lang.Runtime.toString(activeKeys[activeIndex]);
				activeIndex++;
				if (global::haxe.lang.Null<object>.ofDynamic<bool>(global::haxe.root.Reflect.field(this._activeEvents, eventAll)).value) {
					tmpIsActive.push(eventAll);
				}
				
			}
			
			global::haxe.root.Array<object> tmpCanStart = new global::haxe.root.Array<object>();
			int canStartIndex = 0;
			// Keys exist only for HiddenEvent types, so other event types never appear in the
			// can-start list.
			global::haxe.root.Array<object> canStartKeys = global::haxe.root._DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object, bool>(this._canStartEvents);
			while (( canStartIndex < canStartKeys.length )) {
				string eventAll1 = global::haxe.lang.Runtime.toString(canStartKeys[canStartIndex]);
				canStartIndex++;
				if (global::haxe.lang.Null<object>.ofDynamic<bool>(global::haxe.root.Reflect.field(this._canStartEvents, eventAll1)).value) {
					tmpCanStart.push(eventAll1);
				}
				
			}
			
			// Packs the can-start list and the active list as the two fields of the result.
			global::haxe.lang.DynamicObject tmp = new global::haxe.lang.DynamicObject(new int[]{336641803, 1050143135}, new object[]{tmpCanStart, tmpIsActive}, new int[]{}, new double[]{});
			return tmp;
		}
		
		
		/// <summary>
		/// Maps an event type name to its cached isActive result; it is replaced by a fresh empty
		/// object on each public query.
		/// </summary>
		public object _activeEvents;
		
		/// <summary>
		/// Maps an event type name to its cached canBeStarted result, and is reset together with
		/// _activeEvents.
		/// </summary>
		public object _canStartEvents;
		
		/// <summary>
		/// Clears both caches, so a direct call always asks the definition again; checkEvents calls
		/// the Inner version instead so it can reuse its cache.
		/// </summary>
		public virtual bool eventIsActive(object args) {
			this._activeEvents = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			this._canStartEvents = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			return this.eventIsActiveInner(args);
		}
		
		
		/// <summary>
		/// Answers from the cache when the type is present. Otherwise it looks up
		/// events.events.&lt;EventType&gt;, returns false without caching if that is null, and
		/// otherwise caches and returns Event.isActive(args). The cache key is the type alone, so
		/// all calls after one reset must use the same Time, as checkEvents does.
		/// </summary>
		public virtual bool eventIsActiveInner(object args) {
			if (global::haxe.root.Reflect.hasField(this._activeEvents, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "EventType", 501799892, true)))) {
				return global::haxe.lang.Runtime.toBool(global::haxe.root.Reflect.field(this._activeEvents, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "EventType", 501799892, true))));
			}
			if (global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"events", "events", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "EventType", 501799892, true))})) == null) {
				return false;
			}
			bool isActive = ((global::mimevel.modules.events.Event) (global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"events", "events", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "EventType", 501799892, true))}))) ).isActive(args);
			global::haxe.root.Reflect.setField(this._activeEvents, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "EventType", 501799892, true)), isActive);
			return isActive;
		}
		
		
		/// <summary>
		/// Resets both caches before asking, like eventIsActive.
		/// </summary>
		public virtual bool canStartEvent(object args) {
			this._activeEvents = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			this._canStartEvents = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			return this.canStartEventInner(args);
		}
		
		
		/// <summary>
		/// Only a HiddenEvent definition can be started, and its canBeStarted result is cached and
		/// returned. A missing definition fails the is test just like a plain Event, so both give
		/// false and leave the cache unchanged.
		/// </summary>
		public virtual bool canStartEventInner(object args) {
			if (global::haxe.root.Reflect.hasField(this._canStartEvents, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "EventType", 501799892, true)))) {
				return global::haxe.lang.Runtime.toBool(global::haxe.root.Reflect.field(this._canStartEvents, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "EventType", 501799892, true))));
			}
			global::mimevel.modules.events.Event eventObj = ((global::mimevel.modules.events.Event) (global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"events", "events", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "EventType", 501799892, true))}))) );
			if (((object) (eventObj) ) is global::mimevel.modules.events.HiddenEvent) {
				bool canBeStarted = ((global::mimevel.modules.events.HiddenEvent) (((object) (eventObj) )) ).canBeStarted(args);
				global::haxe.root.Reflect.setField(this._canStartEvents, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "EventType", 501799892, true)), canBeStarted);
				return canBeStarted;
			}
			return false;
		}
		
		
		/// <summary>
		/// Adds one to RepeatCount under events.StoredData.&lt;type&gt;.&lt;eventId&gt;, starting
		/// the type map and the entry at 0 when they are absent. For example, with no stored claw
		/// data the entry becomes 1, and a stored entry of 3 becomes 4. The whole type map is
		/// written back, so other ids of the same type are kept.
		/// </summary>
		public virtual void increaseRepeatCounter(string type, string eventId) {
			object storeData = global::haxe.root.globals.context.storage.getProperty("events.StoredData", true);
			object typedData = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			object storedEvent = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{2143103828}, new double[]{((double) (0) )});
			if (global::haxe.root.Reflect.hasField(storeData, type)) {
				typedData = global::haxe.root.Reflect.field(storeData, type);
				if (global::haxe.root.Reflect.hasField(typedData, eventId)) {
					storedEvent = global::haxe.root.Reflect.field(typedData, eventId);
				}
				
			}
			
			object counterHolder = storedEvent;
			// The stored number is read as a double and cast to int, which drops any fraction
			// before one is added.
			int repeatCount = ((int) (global::haxe.lang.Runtime.getField_f(counterHolder, "RepeatCount", 2143103828, true)) );
			global::haxe.lang.Runtime.setField_f(counterHolder, "RepeatCount", 2143103828, ((double) (( repeatCount + 1 )) ));
			global::haxe.root.Reflect.setField(typedData, eventId, storedEvent);
			global::haxe.root.globals.context.storage.set_property(global::haxe.lang.Runtime.concat("events.StoredData.", type), ((object) (typedData) ));
		}
		
		
		/// <summary>
		/// Replaces any current claw in events.Claw with a new record built from the events.claw
		/// settings at the given time. It returns the claw Event definition passed through
		/// CopyObject.copyObject, whose event_id is used both by the new record and by startEvent.
		/// </summary>
		public virtual global::mimevel.modules.events.Event createClaw(double time) {
			object clawData = global::mimevel.modules.events.CopyObject.copyObject<object>(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"events", "claw"})));
			global::mimevel.modules.events.Event claw = ((global::mimevel.modules.events.Event) (global::mimevel.modules.events.CopyObject.copyObject<object>(((global::mimevel.modules.events.Event) (global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"events", "events", "claw"}))) ))) );
			string clawType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(clawData, "claw_kind", 81308916, true));
			object clawTypeData = default(object);
			object lifeTime = default(object);
			double clawDuration = global::haxe.lang.Runtime.getField_f(clawData, "claw_duration", 1228614388, true);
			// The lifetime record holds a true flag, the start time and claw_duration; cleanClaws
			// later passes it to EventCondition.lifetimeExpired.
			lifeTime = new global::haxe.lang.DynamicObject(new int[]{949106671}, new object[]{true}, new int[]{1269811180, 1849674612}, new double[]{time, clawDuration});
			double clawFactor = global::haxe.lang.Runtime.getField_f(clawData, "claw_factor", 1272876143, true);
			// The record holds claw_kind, ClawUsed set to false, the lifetime, the event id and
			// claw_factor.
			clawTypeData = new global::haxe.lang.DynamicObject(new int[]{41028851, 152419804, 821883721, 1407969909}, new object[]{clawType, false, lifeTime, claw.event_id}, new int[]{1787767342}, new double[]{clawFactor});
			// Writing the whole record at events.Claw discards any earlier claw, used or not.
			global::haxe.root.globals.context.storage.set_property("events.Claw", ((object) (clawTypeData) ));
			global::haxe.root.globals.context.tracker.logClawDrop(clawType);
			return claw;
		}
		
		
		/// <summary>
		/// Only marks the stored claw as used; the claw stays in storage until cleanClaws removes
		/// it.
		/// </summary>
		public virtual void endClaw() {
			global::haxe.root.globals.context.storage.set_property("events.Claw.ClawUsed", true);
		}
		
		
		/// <summary>
		/// Clears events.Claw once the claw has been used or its lifetime has expired at time; if
		/// no claw is stored, it does nothing.
		/// </summary>
		public virtual void cleanClaws(double time) {
			if ( ! (global::haxe.root.globals.context.storage.has_property("events.Claw"))) {
				return;
			}
			
			object clawData = global::haxe.root.globals.context.storage.getProperty("events.Claw", true);
			if ((global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(clawData, "ClawUsed", 152419804, true)) || global::mimevel.modules.events.EventCondition.lifetimeExpired(global::haxe.lang.Runtime.getField(clawData, "LifeTime", 821883721, true), time))) {
				global::haxe.root.globals.context.storage.set_property("events.Claw", null);
			}
			
		}
		
		
		/// <summary>
		/// Returns the stored claw record only while the claw event's isActive holds at time, and
		/// null otherwise; the check also resets both caches.
		/// </summary>
		public virtual object getCurrentClaw(double time) {
			if ( ! (this.eventIsActive(new global::haxe.lang.DynamicObject(new int[]{501799892}, new object[]{"claw"}, new int[]{936769581}, new double[]{time})))) {
				return null;
			}
			
			return global::haxe.root.globals.context.storage.getProperty("events.Claw", true);
		}
		
		
		/// <summary>
		/// Appends a new result to the stored results, with Condition Started, the definition id
		/// and a lifetime built from events.starter_pack duration. It returns the starter_pack
		/// Event definition itself, not a copy from this method. Each call adds another result, so
		/// repeated starts pile up.
		/// </summary>
		public virtual global::mimevel.modules.events.Event startStarterPack(double time) {
			object definition = global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"events", "starter_pack"}));
			global::mimevel.modules.events.Event eventObject = ((global::mimevel.modules.events.Event) (global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"events", "events", "starter_pack"}))) );
			// Creates events.StarterPack, holding one empty array, only when storage lacks it, so
			// earlier results survive.
			if ( ! (global::haxe.root.globals.context.storage.has_property("events.StarterPack"))) {
				global::haxe.root.globals.context.storage.set_property("events.StarterPack", new global::haxe.lang.DynamicObject(new int[]{950567126}, new object[]{new global::haxe.root.Array<object>(new object[]{})}, new int[]{}, new double[]{}));
			}
			
			global::haxe.root.Array<object> results = ((global::haxe.root.Array<object>) (global::haxe.root.Array<object>.__hx_cast<object>(((global::haxe.root.Array) (global::haxe.root.globals.context.storage.getProperty("events.StarterPack.Results", true)) ))) );
			object resultObject = default(object);
			object lifeTime1 = default(object);
			double duration = global::haxe.lang.Runtime.getField_f(definition, "duration", 344854356, true);
			lifeTime1 = new global::haxe.lang.DynamicObject(new int[]{949106671}, new object[]{true}, new int[]{1269811180, 1849674612}, new double[]{time, duration});
			string id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(definition, "id", 23515, true));
			resultObject = new global::haxe.lang.DynamicObject(new int[]{503761275, 862923886, 1176749865}, new object[]{"Started", id, lifeTime1}, new int[]{}, new double[]{});
			results.push(resultObject);
			global::haxe.root.globals.context.storage.set_property("events.StarterPack.Results", ((object) (results) ));
			return eventObject;
		}
		
		
		/// <summary>
		/// Sets the first result whose DefinitionId equals args.DefinitionId and whose Condition is
		/// still Started to args.Condition, writes the array back and returns. It throws if no
		/// result qualifies, an empty array included.
		/// </summary>
		public virtual void endStarterPack(object args) {
			global::haxe.root.Array<object> starterPackResults = ((global::haxe.root.Array<object>) (global::haxe.root.Array<object>.__hx_cast<object>(((global::haxe.root.Array) (global::haxe.root.globals.context.storage.getProperty("events.StarterPack.Results", true)) ))) );
			{
				int index = 0;
				int count = starterPackResults.length;
				while (( index < count )) {
					int sp = index++;
					// Results that have already ended are skipped, so with two started results for
					// the same id, two calls end them in array order.
					if ( ! (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(starterPackResults[sp], "DefinitionId", 862923886, true)), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "DefinitionId", 862923886, true))))) {
						continue;
					}
					
					if ( ! (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(starterPackResults[sp], "Condition", 503761275, true)), "Started"))) {
						continue;
					}
					
					global::haxe.lang.Runtime.setField(starterPackResults[sp], "Condition", 503761275, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "Condition", 503761275, true)));
					global::haxe.root.globals.context.storage.set_property("events.StarterPack.Results", ((object) (starterPackResults) ));
					return;
				}
				
			}
			
			throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(" | Can't finish starter pack event with id ", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "DefinitionId", 862923886, true))), " - does not exist!"), null));
		}
		
		
		/// <summary>
		/// Assigns a field by hash when the value is a number: either cache field takes the number
		/// itself as its value, and other hashes go to the base.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 857437066:
				{
					this._canStartEvents = value;
					return value;
				}
				
				
				case 1492398174:
				{
					this._activeEvents = value;
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Assigns a field by hash for the runtime's dynamic access; market_sale is cast to
		/// MarketSale, and unknown hashes go to the base.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 1530781482:
				{
					this.market_sale = ((global::mimevel.modules.events.MarketSale) (value) );
					return value;
				}
				
				
				case 857437066:
				{
					this._canStartEvents = value;
					return value;
				}
				
				
				case 1492398174:
				{
					this._activeEvents = value;
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Returns a Closure bound to this instance for each method hash and the current value for
		/// each field hash; other hashes go to the base.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1481096109:
				{
					return new global::haxe.lang.Closure(this, "endStarterPack", 1481096109);
				}
				
				
				case 2100435590:
				{
					return new global::haxe.lang.Closure(this, "startStarterPack", 2100435590);
				}
				
				
				case 32674754:
				{
					return new global::haxe.lang.Closure(this, "getCurrentClaw", 32674754);
				}
				
				
				case 66406763:
				{
					return new global::haxe.lang.Closure(this, "cleanClaws", 66406763);
				}
				
				
				case 602349914:
				{
					return new global::haxe.lang.Closure(this, "endClaw", 602349914);
				}
				
				
				case 1414539515:
				{
					return new global::haxe.lang.Closure(this, "createClaw", 1414539515);
				}
				
				
				case 735384511:
				{
					return new global::haxe.lang.Closure(this, "increaseRepeatCounter", 735384511);
				}
				
				
				case 553084910:
				{
					return new global::haxe.lang.Closure(this, "canStartEventInner", 553084910);
				}
				
				
				case 1259850888:
				{
					return new global::haxe.lang.Closure(this, "canStartEvent", 1259850888);
				}
				
				
				case 1508802988:
				{
					return new global::haxe.lang.Closure(this, "eventIsActiveInner", 1508802988);
				}
				
				
				case 682822538:
				{
					return new global::haxe.lang.Closure(this, "eventIsActive", 682822538);
				}
				
				
				case 2021401089:
				{
					return new global::haxe.lang.Closure(this, "checkEvents", 2021401089);
				}
				
				
				case 1942116927:
				{
					return new global::haxe.lang.Closure(this, "endEvent", 1942116927);
				}
				
				
				case 299606104:
				{
					return new global::haxe.lang.Closure(this, "startEvent", 299606104);
				}
				
				
				case 1530781482:
				{
					return this.market_sale;
				}
				
				
				case 857437066:
				{
					return this._canStartEvents;
				}
				
				
				case 1492398174:
				{
					return this._activeEvents;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 857437066:
				{
					return global::haxe.lang.Runtime.toDouble(this._canStartEvents);
				}
				
				
				case 1492398174:
				{
					return global::haxe.lang.Runtime.toDouble(this._activeEvents);
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Calls a method by hash with its arguments taken from dynargs in order; methods without a
		/// result break out of the switch and return null at the end.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
			switch (hash) {
				case 1481096109:
				{
					this.endStarterPack(dynargs[0]);
					break;
				}
				
				
				case 2100435590:
				{
					return this.startStarterPack(global::haxe.lang.Runtime.toDouble(dynargs[0]));
				}
				
				
				case 32674754:
				{
					return this.getCurrentClaw(global::haxe.lang.Runtime.toDouble(dynargs[0]));
				}
				
				
				case 66406763:
				{
					this.cleanClaws(global::haxe.lang.Runtime.toDouble(dynargs[0]));
					break;
				}
				
				
				case 602349914:
				{
					this.endClaw();
					break;
				}
				
				
				case 1414539515:
				{
					return this.createClaw(global::haxe.lang.Runtime.toDouble(dynargs[0]));
				}
				
				
				case 735384511:
				{
					this.increaseRepeatCounter(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]));
					break;
				}
				
				
				case 553084910:
				{
					return this.canStartEventInner(dynargs[0]);
				}
				
				
				case 1259850888:
				{
					return this.canStartEvent(dynargs[0]);
				}
				
				
				case 1508802988:
				{
					return this.eventIsActiveInner(dynargs[0]);
				}
				
				
				case 682822538:
				{
					return this.eventIsActive(dynargs[0]);
				}
				
				
				case 2021401089:
				{
					return this.checkEvents(dynargs[0]);
				}
				
				
				case 1942116927:
				{
					this.endEvent(dynargs[0]);
					break;
				}
				
				
				case 299606104:
				{
					this.startEvent(dynargs[0]);
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Adds this class's three field names before the ones the base reports.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			baseArr.push("market_sale");
			baseArr.push("_canStartEvents");
			baseArr.push("_activeEvents");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
