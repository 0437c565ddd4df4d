// Services registry: the function that applies each service's result, by service id.
namespace mimevel.commands
{
	public class Services : global::haxe.lang.HxObject
	{
		public Services(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public Services()
		{
			// Starts as an empty dynamic object; each service id becomes one of its fields.
			this.records = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
		}
		
		
		public object records;
		
		public virtual global::mimevel.commands.Services.Record add_function(string service_id, object function)
		{
			// A new record has notifyOnFail false. Adding an id that is already present replaces
			// its record, because setField overwrites the field. The record is returned so the
			// caller can chain NotifyOnFail().
			global::mimevel.commands.Services.Record record = new global::mimevel.commands.Services.Record(function);
			global::haxe.root.Reflect.setField(this.records, service_id, record);
			return record;
		}
		
		
		public virtual bool is_registered(string service_id)
		{
			return global::haxe.root.Reflect.hasField(this.records, service_id);
		}
		
		
		/// <summary>
		/// Calls the function registered for args.service_id with (result, client_params, time). A
		/// result that carries an executor_error_code is a failed service: it is not applied, and a
		/// record marked NotifyOnFail reports it as a "service_failed" event.
		/// </summary>
		public virtual void use_result(object args)
		{
			// service_id is read from args and converted to a string.
			string serviceId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "service_id", 2101159141, true));
			if ( ! (this.is_registered(serviceId)))
			{
				// Throws a HaxeException wrapping an Error whose ToString reads
				// "service_not_registered: Service is not registered: <id>".
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Service is not registered: ", serviceId), "service_not_registered"));
			}
			
			global::mimevel.commands.Services.Record record = ((global::mimevel.commands.Services.Record) (global::haxe.root.Reflect.field(this.records, serviceId)) );
			// The presence of executor_error_code marks the failure, whatever its value.
			if (global::haxe.root.Reflect.hasField(args, "executor_error_code"))
			{
				if (record.notifyOnFail)
				{
					// The event carries the error code and the service id.
					global::haxe.root.globals.context.storage.set_event("service_failed", global::mimevel.core.DataStorage.record(new object[]{"executor_error_code", global::haxe.lang.Runtime.getField(args, "executor_error_code", 1262999280, true), "service_id", serviceId}));
				}
				
				return ;
			}
			
			// Calls the function with no target and three arguments in this order: result,
			// client_params and time.
			global::haxe.root.Reflect.callMethod(null, record.function, new global::haxe.root.Array<object>(new object[]{global::haxe.lang.Runtime.getField(args, "result", 142895325, true), global::haxe.lang.Runtime.getField(args, "client_params", 1498870266, true), global::haxe.lang.Runtime.getField(args, "time", 1291635725, true)}));
		}
		
		
		public class Record
		{
			public Record(object function)
			{
				this.function = function;
			}
			
			
			public object function;
			
			/// <summary>
			/// False until NotifyOnFail is called.
			/// </summary>
			public bool notifyOnFail;
			
			public global::mimevel.commands.Services.Record NotifyOnFail()
			{
				this.notifyOnFail = true;
				// Returning the record lets NotifyOnFail be chained onto add_function.
				return this;
			}
			
			
		}
		
		
	}
}
