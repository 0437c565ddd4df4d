/*
 * Event data model filled from context updates. HandleContextEvent ignores any property path whose
 * first segment is not "events" and passes the remaining segments and the value to IModelParser
 * with this object as target. If any segment is "StarterPack", StarterPack then handles its own
 * update. NotifyContextChanged publishes EventChangedEvent; Clear empties StoredData and drops
 * Claw but keeps StarterPack.
 */
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


using DorraLin.DragonLands;
using Parsing;


using GameData.Definitions.EventManager;
using DorraLin.DragonLands.StarterPack.Models;

namespace DorraLin.DragonLands.EventManager.Models
{
	public class Events : AContextEventHandler, IDataCenterModel, INotifyingEntity 
	{
		public Events(IServiceContainer container) : base(container) { }

		public Dictionary<EventTypes, Dictionary<string, EventStoredData>> StoredData { get; set; }

		public Claw Claw { get; set; }

		public DorraLin.DragonLands.StarterPack.Models.StarterPack StarterPack { get; set; }

		public override void HandleContextEvent(string[] splitPropertyName, AJSValue propertyValue)
		{
			List<string> fields = new List<string>(splitPropertyName);
			if (fields[0] != "events")
			{
				return;
			}
			Use<IModelParser>().ParseModel(this, fields.Skip(1).ToList(), propertyValue, "events", this);

			if (fields.Any(p => p == "StarterPack"))
			{
				StarterPack.HandleContextEvent();	
			}
			
		}
			

		public void Clear()
		{
			if (StoredData != null)
			{
				StoredData.Clear();
			}
			Claw = null;
		}

		public void NotifyContextChanged()
		{
			Use<IEventDispatcher>().Publish(new EventChangedEvent());
		}
	}




	public class EventStoredData
	{
		public int RepeatCount { get; set; }
	}
}
