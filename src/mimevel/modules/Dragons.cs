// Dragons module: the dragons at map.dragons.<id> ({item_id,
// type_id, name, location_id, feed_counter, evolve_stage, perks, perks_queue, activity}): level from
// feeding, perks, activities, evolution and breeding.
namespace mimevel.modules
{
	public class Dragons : global::haxe.lang.HxObject
	{
		public Dragons(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public Dragons()
		{
			this.armors = new global::mimevel.modules.Armors();
		}
		
		
		public global::mimevel.modules.Armors armors;
		
		/// <summary>
		/// Dragons (and their eggs) are the map items of category "eggs".
		/// </summary>
		public static bool isDragonType(string typeId)
		{
			return global::haxe.lang.Runtime.valEq(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", typeId, "category"})), "eggs");
		}
		
		
		public static string path(int dragonId)
		{
			return global::haxe.lang.Runtime.concat("map.dragons.", global::haxe.lang.Runtime.toString(dragonId));
		}
		
		
		/// <summary>
		/// The stored dragon (not a copy); throws dragon_not_found.
		/// </summary>
		public virtual object getDragon(int dragonId)
		{
			object dragon = global::haxe.root.globals.context.storage.getProperty(global::mimevel.modules.Dragons.path(dragonId), false);
			if (( dragon == null ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Not found dragon with id ", global::haxe.lang.Runtime.toString(dragonId)), "dragon_not_found"));
			}
			
			return dragon;
		}
		
		
		public static double feedsPerLevel()
		{
			return global::haxe.lang.Runtime.toDouble(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"common_data", "dragons", "feeds_per_level"})));
		}
		
		
		/// <summary>
		/// feed_counter / feeds_per_level rounded to hundredths, truncated, plus one (the rule the
		/// library and obstacle commands use).
		/// </summary>
		public virtual int get_level(object dragon)
		{
			object feeds = global::haxe.lang.Runtime.getField(dragon, "feed_counter", 616977883, false);
			double progress = ( ( (feeds == null) ? 0.0 : global::haxe.lang.Runtime.toDouble(feeds) ) / global::mimevel.modules.Dragons.feedsPerLevel() );
			return ( ((int) (( global::haxe.root.Math.round(( progress * 100 )) / 100.0 )) ) + 1 );
		}
		
		
		/// <summary>
		/// max_level of common_data.dragons.evolution_levels at the dragon's evolve_stage (0 when
		/// unset); no limit when the definitions have no such level.
		/// </summary>
		public virtual int get_max_dragon_level(object dragon)
		{
			object level = this.evolutionLevel(this.evolveStage(dragon));
			return ( (level == null) ? int.MaxValue : global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(level, "max_level", 1765866089, true)) );
		}
		
		
		public virtual int evolveStage(object dragon)
		{
			object stage = global::haxe.lang.Runtime.getField(dragon, "evolve_stage", 2052660284, false);
			return ( (stage == null) ? 0 : global::haxe.lang.Runtime.toInt(stage) );
		}
		
		
		public virtual object evolutionLevel(int stage)
		{
			object levels = global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"common_data", "dragons", "evolution_levels"}));
			if (( ( levels == null ) || ( stage >= global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(levels, "length", 520590566, true)) ) ))
			{
				return null;
			}
			
			return ((global::haxe.root.Array) (levels) )[stage];
		}
		
		
		/// <summary>
		/// One more feed; a busy dragon (one with an activity) or one at its maximum level throws.
		/// </summary>
		public virtual void feed_dragon(int dragonId, double time)
		{
			object dragon = this.getDragon(dragonId);
			if (global::haxe.root.Reflect.hasField(dragon, "activity"))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Dragon is busy ", global::haxe.lang.Runtime.toString(dragonId)), "dragon_is_busy"));
			}
			
			this.checkBelowMaxLevel(dragon);
			global::mimevel.modules.Player.addAt(global::haxe.lang.Runtime.concat(global::mimevel.modules.Dragons.path(dragonId), ".feed_counter"), 1.0, false);
		}
		
		
		public virtual void checkBelowMaxLevel(object dragon)
		{
			if (( this.get_level(dragon) >= this.get_max_dragon_level(dragon) ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("Dragon has reached its max level", "dragon_max_level"));
			}
		}
		
		
		/// <summary>
		/// Raises the level by one: feed_counter becomes the first count of the next level.
		/// </summary>
		public virtual void levelUpDragon(object dragon, double time)
		{
			this.checkBelowMaxLevel(dragon);
			int dragonId = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(dragon, "item_id", 1602280135, true));
			double feeds = global::System.Math.Ceiling(( this.get_level(dragon) * global::mimevel.modules.Dragons.feedsPerLevel() ));
			global::haxe.root.globals.context.storage.set_property(global::haxe.lang.Runtime.concat(global::mimevel.modules.Dragons.path(dragonId), ".feed_counter"), global::mimevel.modules.Player.number(feeds));
		}
		
		
		/// <summary>
		/// Appends the perks to the dragon's perks_queue, the perks it may choose.
		/// </summary>
		public virtual void addPerksToQueue(object dragon, global::haxe.root.Array<object> perks)
		{
			int dragonId = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(dragon, "item_id", 1602280135, true));
			global::haxe.root.Array<object> queue = this.perksQueue(dragonId);
			int i = 0;
			while (( i < perks.length ))
			{
				queue.push(perks[i]);
				i++;
			}
			
			global::haxe.root.globals.context.storage.set_property(global::haxe.lang.Runtime.concat(global::mimevel.modules.Dragons.path(dragonId), ".perks_queue"), queue);
		}
		
		
		public virtual global::haxe.root.Array<object> perksQueue(int dragonId)
		{
			object queue = global::haxe.root.globals.context.storage.getProperty(global::haxe.lang.Runtime.concat(global::mimevel.modules.Dragons.path(dragonId), ".perks_queue"), true);
			return ( (queue == null) ? new global::haxe.root.Array<object>() : ((global::haxe.root.Array<object>) (global::haxe.root.Array<object>.__hx_cast<object>(((global::haxe.root.Array) (queue) ))) ) );
		}
		
		
		/// <summary>
		/// Takes the perk out of the queue and adds one to perks.&lt;perk&gt;; a perk not in the
		/// queue throws perk_not_available.
		/// </summary>
		public virtual void select_perk(int dragonId, string perk, double time)
		{
			this.getDragon(dragonId);
			global::haxe.root.Array<object> queue = this.perksQueue(dragonId);
			int index = queue.indexOf(perk, default(global::haxe.lang.Null<int>));
			if (( index == -1 ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Perk is not available ", perk), "perk_not_available"));
			}
			
			global::haxe.root.Array<object> rest = new global::haxe.root.Array<object>();
			int i = 0;
			while (( i < queue.length ))
			{
				if (( i != index ))
				{
					rest.push(queue[i]);
				}
				
				i++;
			}
			
			global::haxe.root.globals.context.storage.set_property(global::haxe.lang.Runtime.concat(global::mimevel.modules.Dragons.path(dragonId), ".perks_queue"), ( (rest.length == 0) ? null : rest ));
			global::mimevel.modules.Player.addAt(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::mimevel.modules.Dragons.path(dragonId), ".perks."), perk), 1.0, false);
		}
		
		
		public virtual double get_perk_count(object dragon, string perk)
		{
			object perks = global::haxe.lang.Runtime.getField(dragon, "perks", 1073374149, false);
			if (( ( perks == null ) || ! (global::haxe.root.Reflect.hasField(perks, perk)) ))
			{
				return 0.0;
			}
			
			return global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(perks, perk));
		}
		
		
		/// <summary>
		/// Stores a copy of activity ({type, location_id}) with its start time under the dragon;
		/// a dragon that already has one is busy and throws, unless force is set.
		/// </summary>
		public virtual void setActivity(int dragonId, object activity, double time, global::haxe.lang.Null<bool> force)
		{
			object dragon = this.getDragon(dragonId);
			if (( global::haxe.root.Reflect.hasField(dragon, "activity") && ! (( force.hasValue && force.@value )) ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Dragon is busy ", global::haxe.lang.Runtime.toString(dragonId)), "dragon_is_busy"));
			}
			
			object stored = global::CopyObject.copyObject<object>(activity);
			global::haxe.lang.Runtime.setField_f(stored, "start_time", 150425674, time);
			global::haxe.root.globals.context.storage.set_property(global::haxe.lang.Runtime.concat(global::mimevel.modules.Dragons.path(dragonId), ".activity"), stored);
		}
		
		
		public virtual void clearActivity(int dragonId)
		{
			global::haxe.root.globals.context.storage.set_property(global::haxe.lang.Runtime.concat(global::mimevel.modules.Dragons.path(dragonId), ".activity"), null);
		}
		
		
		/// <summary>
		/// Moves the dragon to its next evolve_stage; the last stage throws dragon_max_evolution.
		/// </summary>
		public virtual void evolveDragon(int dragonId, double time)
		{
			int stage = ( this.evolveStage(this.getDragon(dragonId)) + 1 );
			if (( this.evolutionLevel(stage) == null ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("Dragon cannot evolve further", "dragon_max_evolution"));
			}
			
			global::haxe.root.globals.context.storage.set_property(global::haxe.lang.Runtime.concat(global::mimevel.modules.Dragons.path(dragonId), ".evolve_stage"), stage);
		}
		
		
		/// <summary>
		/// Both parents go breeding in the cave, which starts breeding the child: the first dragon
		/// type of the definitions whose element_types are exactly the parents' elements together
		/// (the mother's type when there is none), for its breed_time.
		/// </summary>
		public virtual void breed_dragon(int caveId, int motherId, int fatherId, double time)
		{
			global::haxe.root.globals.context.map.checkItemExists(caveId);
			string motherType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(this.getDragon(motherId), "type_id", 2027188096, true));
			string fatherType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(this.getDragon(fatherId), "type_id", 2027188096, true));
			int elements = ( global::mimevel.modules.Dragons.elementsOf(motherType) | global::mimevel.modules.Dragons.elementsOf(fatherType) );
			string child = motherType;
			global::haxe.root.Array<object> types = global::haxe.root._DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object, object>(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items"})));
			int i = 0;
			while (( i < types.length ))
			{
				string type = global::haxe.lang.Runtime.toString(types[i]);
				i++;
				if (( global::mimevel.modules.Dragons.isDragonType(type) && ( global::mimevel.modules.Dragons.elementsOf(type) == elements ) ))
				{
					child = type;
					break;
				}
			}
			
			object activity = global::mimevel.core.DataStorage.record(new object[]{"type", "breeding", "location_id", ((double) (caveId) )});
			this.setActivity(motherId, activity, time, default(global::haxe.lang.Null<bool>));
			this.setActivity(fatherId, activity, time, default(global::haxe.lang.Null<bool>));
			object breedTime = global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", child, "breed_time"}));
			string cave = global::haxe.lang.Runtime.concat("map.items.", global::haxe.lang.Runtime.toString(caveId));
			global::haxe.root.globals.context.storage.set_property(global::haxe.lang.Runtime.concat(cave, ".breeding"), global::mimevel.core.DataStorage.record(new object[]{"type_id", child, "father_id", ((double) (fatherId) ), "mother_id", ((double) (motherId) )}));
			object state = global::haxe.root.globals.context.storage.getProperty(global::haxe.lang.Runtime.concat(cave, ".state.state_id"), false);
			global::haxe.root.globals.context.map.changeMapItemState(caveId, ( (state == null) ? 0 : global::haxe.lang.Runtime.toInt(state) ), time, default(global::haxe.lang.Null<double>), new global::haxe.lang.Null<double>(( (breedTime == null) ? 0.0 : global::haxe.lang.Runtime.toDouble(breedTime) ), true), default(global::haxe.lang.Null<bool>));
		}
		
		
		public static int elementsOf(string typeId)
		{
			object elements = global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", typeId, "element_types"}));
			return ( (elements == null) ? 0 : global::haxe.lang.Runtime.toInt(elements) );
		}
		
		
		/// <summary>
		/// The skill ids of the slots that hold a skill, in slot order.
		/// </summary>
		public virtual global::haxe.root.Array<int> getSelectedSkillIds(global::haxe.root.Array<object> skillSlots)
		{
			global::haxe.root.Array<int> ids = new global::haxe.root.Array<int>();
			int i = 0;
			while (( i < skillSlots.length ))
			{
				object skill = global::haxe.lang.Runtime.getField(skillSlots[i], "skill_id", 93121801, false);
				i++;
				if (( skill != null ))
				{
					ids.push(global::haxe.lang.Runtime.toInt(skill));
				}
			}
			
			return ids;
		}
		
		
	}
}
