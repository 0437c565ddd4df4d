/*
 * Defines an Event that can be started only when its startConditions pass.
 * EventManager.canStartEventInner calls canBeStarted for these and treats every other Event kind
 * as not startable.
 */
using System;
namespace mimevel.modules.events {
	public class HiddenEvent : global::mimevel.modules.events.Event {
		
		public HiddenEvent(global::haxe.lang.EmptyObject empty)  : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public HiddenEvent() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::mimevel.modules.events.HiddenEvent.__hx_ctor_mimevel_modules_events_HiddenEvent(this);
		}
		
		
		public static void __hx_ctor_mimevel_modules_events_HiddenEvent(global::mimevel.modules.events.HiddenEvent __hx_this) {
			global::mimevel.modules.events.Event.__hx_ctor_mimevel_modules_events_Event(__hx_this);
		}
		
		
		/// <summary>
		/// Conditions checked when deciding whether the event can start; setting them by name
		/// through __hx_setField casts the incoming array.
		/// </summary>
		public global::haxe.root.Array<object> startConditions;
		
		/// <summary>
		/// Passes startConditions and the caller's args to the inherited checkConditions and
		/// returns its result unchanged.
		/// </summary>
		public virtual bool canBeStarted(object args) {
			return this.checkConditions(this.startConditions, args);
		}
		
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 1702036858:
				{
					this.startConditions = ((global::haxe.root.Array<object>) (global::haxe.root.Array<object>.__hx_cast<object>(((global::haxe.root.Array) (value) ))) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Exposes canBeStarted as a Closure and startConditions as a value by hash; other hashes
		/// fall through to Event.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1457386382:
				{
					return new global::haxe.lang.Closure(this, "canBeStarted", 1457386382);
				}
				
				
				case 1702036858:
				{
					return this.startConditions;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Only canBeStarted is dispatched here; every other method hash is left to Event.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
			switch (hash) {
				case 1457386382:
				{
					return this.canBeStarted(dynargs[0]);
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Lists startConditions ahead of the fields the base class reports.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			baseArr.push("startConditions");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
