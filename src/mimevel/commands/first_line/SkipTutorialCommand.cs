/*
 * Fast-forwards a new player through the tutorial in one command. execute checks the argument
 * object, then in fixed order ensures an earth habitat exists, an earth dragon is hatched into it,
 * a farm with a mushroom crop exists, the earth dragon is at least level 3, and a lava dragon is
 * bred. Last, it marks tutorial quests as done and grants their effects and resource rewards.
 * Every step reads and changes the shared globals.context state and runs other commands, so later
 * steps find the items made by earlier ones through getItemsByType(...)[0].
 */
namespace mimevel.commands.first_line
{
	using System;
	using haxe.root;
	using haxe.lang;
	/// <summary>
	/// Holds no fields, so each instance behaves the same and a new one can be created per call.
	/// </summary>
	public class SkipTutorialCommand : global::haxe.lang.HxObject, mimevel.core.ICommand<object>, global::haxe.lang.IHxObject, mimevel.core.ICommand, global::haxe.lang.IGenericObject
	{		public SkipTutorialCommand(haxe.lang.EmptyObject empty)
		{
		}
		
		
		/// <summary>
		/// Delegates to the static constructor helper, which has an empty body, so construction
		/// changes no state.
		/// </summary>
		public SkipTutorialCommand()
		{
			global::mimevel.commands.first_line.SkipTutorialCommand.__hx_ctor_mimevel_commands_first_line_SkipTutorialCommand(this);
		}
		
		
		public static void __hx_ctor_mimevel_commands_first_line_SkipTutorialCommand(mimevel.commands.first_line.SkipTutorialCommand __hx_this)
		{
		}
		
		
		/// <summary>
		/// Returns this instance unchanged whatever T_c is; no conversion happens.
		/// </summary>
		public virtual  object mimevel_core_ICommand_cast<T_c>()
		{
			return ((object) (this) );
		}
		
		
		/// <summary>
		/// Checks the arguments in a fixed order and throws a wrapped Error naming the first field
		/// that fails. archipelago_id, earth_dragon_name and lava_dragon_name must be present
		/// strings. quests only has to be present, not of a given type. Nothing in the game state
		/// changes until all checks pass.
		/// </summary>
		public virtual  void execute(object args)
		{
			if (( ! (global::haxe.root.Reflect.hasField(args, "archipelago_id")) ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.archipelago_id: Отсутствует обязательное поле : archipelago_id", default(string)));
			}
			
			if (( ! ((global::haxe.lang.Runtime.getField(args, "archipelago_id", 1064340661, true) is string)) ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.archipelago_id: Значение должно быть строкой", default(string)));
			}
			
			if (( ! (global::haxe.root.Reflect.hasField(args, "earth_dragon_name")) ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.earth_dragon_name: Отсутствует обязательное поле : earth_dragon_name", default(string)));
			}
			
			if (( ! ((global::haxe.lang.Runtime.getField(args, "earth_dragon_name", 1446362050, true) is string)) ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.earth_dragon_name: Значение должно быть строкой", default(string)));
			}
			
			if (( ! (global::haxe.root.Reflect.hasField(args, "lava_dragon_name")) ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.lava_dragon_name: Отсутствует обязательное поле : lava_dragon_name", default(string)));
			}
			
			if (( ! ((global::haxe.lang.Runtime.getField(args, "lava_dragon_name", 1937195544, true) is string)) ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.lava_dragon_name: Значение должно быть строкой", default(string)));
			}
			
			if (( ! (global::haxe.root.Reflect.hasField(args, "quests")) ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.quests: Отсутствует обязательное поле : quests", default(string)));
			}
			
			// The type check on time runs only when the field is present. A double, int or uint
			// passes; a string such as "5" is rejected.
			bool __temp_stmt526 = ( (global::haxe.root.Reflect.hasField(args, "time")) );
			bool __temp_stmt527 = ( __temp_stmt526 && (  ! (( ((global::haxe.lang.Runtime.getField(args, "time", 1291635725, true) is double)) || ((global::haxe.lang.Runtime.getField(args, "time", 1291635725, true) is int)) || ((global::haxe.lang.Runtime.getField(args, "time", 1291635725, true) is uint)) ))) );
			if ((__temp_stmt526 && __temp_stmt527))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.time: Значение должно быть числом", default(string)));
			}
			
			// The time must be positive: 0 or -5 throws, while 1.5 passes on to the build steps.
			if (( global::haxe.lang.Runtime.compare(global::haxe.lang.Runtime.getField(args, "time", 1291635725, true), 0) <= 0 ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.time: Значение должно быть больше 0", default(string)));
			}
			
			// The order matters. The dragon step hatches into the first earth habitat, the level
			// step and the lava step use the first earth dragon, and completeQuests runs last,
			// after the map is in place. Every step gets the same time value.
			this.verifyEarthHabitatBuilt(global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(args, "time", 1291635725, true)), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "archipelago_id", 1064340661, true)));
			this.verifyEarthDragonBought(global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(args, "time", 1291635725, true)), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "earth_dragon_name", 1446362050, true)));
			this.verifyFarmBuilt(global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(args, "time", 1291635725, true)), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "archipelago_id", 1064340661, true)));
			this.verifyEarthDragonLevel(global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(args, "time", 1291635725, true)));
			this.verifyLavaDragonBred(global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(args, "time", 1291635725, true)), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "lava_dragon_name", 1937195544, true)), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "archipelago_id", 1064340661, true)));
			this.completeQuests(args);
		}
		
		
		/// <summary>
		/// Builds a skip list from the quest ids that the quest module reports as "completed" and
		/// as "done". It then walks the requested quest ids plus "build_farm_quest" and finishes
		/// each eligible quest that is not on the list.
		/// </summary>
		public virtual  void completeQuests(object args)
		{
			global::haxe.root.Array<object> completed_global_quests_ids = new global::haxe.root.Array<object>(new object[]{});
			{
				int _g = 0;
				// get_all_current_quests is called once per state, and each entry is turned into a
				// string before it is added.
				global::haxe.root.Array<object> _g1 = global::haxe.root.globals.context.quest.get_all_current_quests("completed");
				while (( _g < _g1.length ))
				{
					string complete_global_quest = global::haxe.lang.Runtime.toString(_g1[_g]);
					 ++ _g;
					completed_global_quests_ids.push(complete_global_quest);
				}
				
			}
			
			
			{
				int _g = 0;
				global::haxe.root.Array<object> _g1 = global::haxe.root.globals.context.quest.get_all_current_quests("done");
				while (( _g < _g1.length ))
				{
					string complete_global_quest = global::haxe.lang.Runtime.toString(_g1[_g]);
					 ++ _g;
					completed_global_quests_ids.push(complete_global_quest);
				}
				
			}
			
			
			// args.quests is cast to an array so the loop below can index it. Its entries are
			// turned into strings one by one.
			global::haxe.root.Array<object> quests = ((global::haxe.root.Array<object>) (global::haxe.root.Array<object>.__hx_cast<object>(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(args, "quests", 1330633297, true)) ))) );
			// Adding build_farm_quest puts the farm quest in the loop even when the caller left it
			// out. If the caller already listed it, the skip list lets it run only once.
			quests.push("build_farm_quest");
			{
				int _g = 0;
				while (( _g < quests.length ))
				{
					string quest_id = global::haxe.lang.Runtime.toString(quests[_g]);
					 ++ _g;
					// Quests already completed or done are skipped so their effects and rewards
					// are never granted twice. Ids handled in this loop are added to that
					// list, so an id listed twice is handled once.
					if (( completed_global_quests_ids.indexOf(quest_id, default(global::haxe.lang.Null<int>)) != -1 ))
					{
						continue;
					}
					
					completed_global_quests_ids.push(quest_id);
					
					// Loads the quest definition from the defs at the path quests/<quest_id>; the
					// fields tested below come from this object.
					object data = global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"quests", quest_id}));
					bool __temp_stmt493 = ( (global::haxe.root.Reflect.hasField(data, "tutorial")) );
					bool __temp_stmt494 = ( (string.Equals(quest_id, "build_farm_quest")) );
					// Only quests whose definition has a tutorial field go on, with
					// build_farm_quest as the one exception. Any other quest id is added to the
					// skip list but left unfinished.
					if ((  ! (__temp_stmt493) && ( ! (__temp_stmt494) )))
					{
						continue;
					}
					
					// A definition with an achievement field is skipped even when it is a tutorial
					// quest.
					if (global::haxe.root.Reflect.hasField(data, "achievement"))
					{
						continue;
					}
					
					// Clears the ready, accessible, accepted and completed entries so the quest
					// ends up in one state only. For quest q1 the keys are quests.ready.q1 through
					// quests.completed.q1, set to null, then quests.done.q1 set to true.
					global::haxe.root.globals.context.storage.set_property(global::haxe.lang.Runtime.concat("quests.ready.", quest_id), null);
					global::haxe.root.globals.context.storage.set_property(global::haxe.lang.Runtime.concat("quests.accessible.", quest_id), null);
					global::haxe.root.globals.context.storage.set_property(global::haxe.lang.Runtime.concat("quests.accepted.", quest_id), null);
					global::haxe.root.globals.context.storage.set_property(global::haxe.lang.Runtime.concat("quests.completed.", quest_id), null);
					global::haxe.root.globals.context.storage.set_property(global::haxe.lang.Runtime.concat("quests.done.", quest_id), ((object) (true) ));
					// Raises the quest_accepted event with the quest id after the storage entries
					// are written.
					global::haxe.root.globals.context.storage.set_event("quest_accepted", quest_id);
					// The same reason array is passed to both the effect handler and the balance
					// change, so both are tagged as a reward collected for this quest.
					global::haxe.root.Array<object> reason = global::mimevel.modules._Reason.Reason_Impl_.CreateCollectQuestReward(quest_id);
					// Runs the effects listed under the definition's complete section, using the
					// time from args as the effect time.
					global::haxe.root.globals.context.actionEffects.handle(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(data, "complete", 2143813817, true), "effects", 776725698, true), global::haxe.lang.Runtime.getField_f(args, "time", 1291635725, true), reason, default(global::haxe.lang.Null<int>));
					// Resources are granted only when the definition has rewards and that object
					// has resources. A quest with effects but no rewards still gets its effects.
					if (( (global::haxe.root.Reflect.hasField(data, "rewards")) && (global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(data, "rewards", 733865508, true), "resources")) ))
					{
						global::haxe.root.globals.context.player.change_resource_balance(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(data, "rewards", 733865508, true), "resources", 967890917, true), true, reason, null, new global::haxe.lang.Null<bool>(true, true));
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Buys an earth habitat at a fixed map position if the map has none. Then, if the first
		/// habitat's stored state id is 0, it advances that state and clicks the habitat. A habitat
		/// that already exists past state 0 is left as it is.
		/// </summary>
		public virtual  void verifyEarthHabitatBuilt(double time, string archipelago)
		{
			if (( global::haxe.root.globals.context.map.items.getItemsByType("earth_habitat").length == 0 ))
			{
				object args = default(object);
				// The map position is a dynamic object with two numeric fields, used unchanged for
				// every player.
				object map_position = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{120, 121}, new double[]{17, -20});
				args = new global::haxe.lang.DynamicObject(new int[]{729106058, 1064340661, 1216652318, 2027188096}, new object[]{false, archipelago, map_position, "earth_habitat"}, new int[]{143015230, 1291635725}, new double[]{0, time});
				((BuyMapItemCommand) (new BuyMapItemCommand()) ).execute(args);
			}
			
			// Reads the item list again after the possible purchase, so a habitat bought just
			// above is found here.
			int item_id = global::haxe.root.globals.context.map.items.getItemsByType("earth_habitat")[0];
			// Builds the storage key from the item id: id 42 gives map.items.42.state.state_id.
			// Its value is turned into an int before the compare.
			if (( global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.items.", global::haxe.lang.Runtime.toString(item_id)), ".state.state_id"), true)) == 0 ))
			{
				((BuyNextStateCommand) (new BuyNextStateCommand()) ).execute(new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{1291635725, 1602280135}, new double[]{time, item_id}));
				((ClickCommand) (new ClickCommand()) ).execute(new global::haxe.lang.DynamicObject(new int[]{1064340661}, new object[]{archipelago}, new int[]{1291635725, 1602280135}, new double[]{time, item_id}));
			}
			
		}
		
		
		/// <summary>
		/// Acts only when the map has no earth dragon. It buys an egg, advances its state, then
		/// hatches it under the given name into the first earth habitat, which the habitat step has
		/// ensured by this time.
		/// </summary>
		public virtual  void verifyEarthDragonBought(double time, string dragon_name)
		{
			if (( global::haxe.root.globals.context.map.items.getItemsByType("earth_dragon").length == 0 ))
			{
				((BuyEggCommand) (new BuyEggCommand()) ).execute(new global::haxe.lang.DynamicObject(new int[]{2027188096}, new object[]{"earth_dragon"}, new int[]{82608086, 1291635725}, new double[]{1, time}));
				// The item id is read after BuyEggCommand, which depends on that command having
				// put an earth_dragon item on the map.
				int dragon_id = global::haxe.root.globals.context.map.items.getItemsByType("earth_dragon")[0];
				((BuyNextStateCommand) (new BuyNextStateCommand()) ).execute(new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{1291635725, 1602280135}, new double[]{time, dragon_id}));
				// Takes the first earth habitat, which ties this step to verifyEarthHabitatBuilt
				// running first.
				int habitat_id = global::haxe.root.globals.context.map.items.getItemsByType("earth_habitat")[0];
				((HatchDragonCommand) (new HatchDragonCommand()) ).execute(new global::haxe.lang.DynamicObject(new int[]{1224700491}, new object[]{dragon_name}, new int[]{54727397, 1291635725, 1602280135}, new double[]{habitat_id, time, dragon_id}));
			}
			
		}
		
		
		/// <summary>
		/// Acts only when no basic_farm exists. It buys one at a fixed position, ticks it, plants
		/// mushrooms, advances the crop's state and clicks the farm, all at the same time value.
		/// </summary>
		public virtual  void verifyFarmBuilt(double time, string archipelago)
		{
			if (( global::haxe.root.globals.context.map.items.getItemsByType("basic_farm").length == 0 ))
			{
				object args = default(object);
				object map_position = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{120, 121}, new double[]{10, -3});
				args = new global::haxe.lang.DynamicObject(new int[]{729106058, 1064340661, 1216652318, 2027188096}, new object[]{false, archipelago, map_position, "basic_farm"}, new int[]{143015230, 1291635725}, new double[]{0, time});
				((BuyMapItemCommand) (new BuyMapItemCommand()) ).execute(args);
				// The new farm's id is read after the purchase; the tick and the planting both use
				// it.
				int farm_id = global::haxe.root.globals.context.map.items.getItemsByType("basic_farm")[0];
				((TickMapItemCommand) (new TickMapItemCommand()) ).execute(new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{1291635725, 1602280135}, new double[]{time, farm_id}));
				// Planting has to come before the mushrooms lookup on the next line, which takes
				// the first mushrooms item as the crop id.
				global::haxe.root.globals.context.map.crops.plantCrop(farm_id, "mushrooms", time);
				int crop_id = global::haxe.root.globals.context.map.items.getItemsByType("mushrooms")[0];
				((BuyNextStateCommand) (new BuyNextStateCommand()) ).execute(new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{1291635725, 1602280135}, new double[]{time, crop_id}));
				((ClickCommand) (new ClickCommand()) ).execute(new global::haxe.lang.DynamicObject(new int[]{1064340661}, new object[]{archipelago}, new int[]{1291635725, 1602280135}, new double[]{time, farm_id}));
			}
			
		}
		
		
		/// <summary>
		/// Brings the first earth dragon up to level 3. Unlike the other steps it has no guard that
		/// skips it when nothing exists, so it needs an earth_dragon item to be present.
		/// </summary>
		public virtual  void verifyEarthDragonLevel(double time)
		{
			int dragon_id = global::haxe.root.globals.context.map.items.getItemsByType("earth_dragon")[0];
			// The dragon's record is looked up in the map.dragons storage object under the id as a
			// string, such as "7" for id 7.
			object dragon = global::haxe.root.Reflect.field(global::haxe.root.globals.context.storage.getProperty("map.dragons", false), global::haxe.root.Std.@string(((object) (dragon_id) )));
			// At level 1 a level_up perk is queued before the explicit level-up, so a perk is
			// waiting when level 3 is reached.
			if (( global::haxe.root.globals.context.map.dragons.get_level(dragon) == 1 ))
			{
				global::haxe.root.globals.context.map.dragons.addPerksToQueue(dragon, new global::haxe.root.Array<object>(new object[]{"level_up"}));
				global::haxe.root.globals.context.map.dragons.levelUpDragon(dragon, time);
			}
			
			// Feeds the dragon until get_level reports 3 or more. The loop ends only once feeding
			// has raised the level that far.
			while (( global::haxe.root.globals.context.map.dragons.get_level(dragon) < 3 ))
			{
				global::haxe.root.globals.context.map.dragons.feed_dragon(dragon_id, time);
			}
			
			// The level_up perk is chosen only at exactly level 3. A dragon already at level 4
			// gets no level-up, no feeding and no perk choice here.
			if (( global::haxe.root.globals.context.map.dragons.get_level(dragon) == 3 ))
			{
				global::haxe.root.globals.context.map.dragons.select_perk(dragon_id, "level_up", time);
			}
			
		}
		
		
		/// <summary>
		/// Acts only when no lava dragon exists. It breeds the first earth dragon, as mother, with
		/// the first fire dragon, as father, in the first breeding cave, then completes the cave,
		/// advances the egg and hatches it into the first fire habitat. The cave, the fire dragon
		/// and the fire habitat are not created here, so they must already be on the map.
		/// </summary>
		public virtual  void verifyLavaDragonBred(double time, string dragon_name, string archipelago)
		{
			if (( global::haxe.root.globals.context.map.items.getItemsByType("lava_dragon").length == 0 ))
			{
				int cave_id = global::haxe.root.globals.context.map.items.getItemsByType("breeding_cave")[0];
				int mother_id = global::haxe.root.globals.context.map.items.getItemsByType("earth_dragon")[0];
				int father_id = global::haxe.root.globals.context.map.items.getItemsByType("fire_dragon")[0];
				global::haxe.root.globals.context.map.dragons.breed_dragon(cave_id, mother_id, father_id, time);
				((BuyNextStateCommand) (new BuyNextStateCommand()) ).execute(new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{1291635725, 1602280135}, new double[]{time, cave_id}));
				((ClickCommand) (new ClickCommand()) ).execute(new global::haxe.lang.DynamicObject(new int[]{378874014, 1064340661}, new object[]{true, archipelago}, new int[]{1291635725, 1602280135}, new double[]{time, cave_id}));
				int lava_dragon_id = global::haxe.root.globals.context.map.items.getItemsByType("lava_dragon")[0];
				((BuyNextStateCommand) (new BuyNextStateCommand()) ).execute(new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{1291635725, 1602280135}, new double[]{time, lava_dragon_id}));
				int fire_habitat_id = global::haxe.root.globals.context.map.items.getItemsByType("fire_habitat")[0];
				((HatchDragonCommand) (new HatchDragonCommand()) ).execute(new global::haxe.lang.DynamicObject(new int[]{1224700491}, new object[]{dragon_name}, new int[]{54727397, 1291635725, 1602280135}, new double[]{fire_habitat_id, time, lava_dragon_id}));
			}
			
		}
		
		
		/// <summary>
		/// Resolves a method name hash to a closure bound to this instance for each of the seven
		/// methods. Any other hash falls through to the base class, which handles the inherited
		/// members.
		/// </summary>
		public override  object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 155527227:
				{
					return new global::haxe.lang.Closure(this, "verifyLavaDragonBred", 155527227);
				}
				
				
				case 1947611296:
				{
					return new global::haxe.lang.Closure(this, "verifyEarthDragonLevel", 1947611296);
				}
				
				
				case 2132294383:
				{
					return new global::haxe.lang.Closure(this, "verifyFarmBuilt", 2132294383);
				}
				
				
				case 1629280143:
				{
					return new global::haxe.lang.Closure(this, "verifyEarthDragonBought", 1629280143);
				}
				
				
				case 1438212936:
				{
					return new global::haxe.lang.Closure(this, "verifyEarthHabitatBuilt", 1438212936);
				}
				
				
				case 380575722:
				{
					return new global::haxe.lang.Closure(this, "completeQuests", 380575722);
				}
				
				
				case 1275922997:
				{
					return new global::haxe.lang.Closure(this, "execute", 1275922997);
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Calls the method matching the hash, converting dynargs by position: index 0 is time for
		/// the verify methods and args for execute and completeQuests. After a match it returns
		/// null, since all seven methods are void.
		/// </summary>
		public override  object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
		{
			switch (hash)
			{
				case 155527227:
				{
					this.verifyLavaDragonBred(global::haxe.lang.Runtime.toDouble(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]), global::haxe.lang.Runtime.toString(dynargs[2]));
					break;
				}
				
				
				case 1947611296:
				{
					this.verifyEarthDragonLevel(global::haxe.lang.Runtime.toDouble(dynargs[0]));
					break;
				}
				
				
				case 2132294383:
				{
					this.verifyFarmBuilt(global::haxe.lang.Runtime.toDouble(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]));
					break;
				}
				
				
				case 1629280143:
				{
					this.verifyEarthDragonBought(global::haxe.lang.Runtime.toDouble(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]));
					break;
				}
				
				
				case 1438212936:
				{
					this.verifyEarthHabitatBuilt(global::haxe.lang.Runtime.toDouble(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]));
					break;
				}
				
				
				case 380575722:
				{
					this.completeQuests(dynargs[0]);
					break;
				}
				
				
				case 1275922997:
				{
					this.execute(dynargs[0]);
					break;
				}
				
				
				// Hashes not listed go to the base class, and its result is returned directly
				// instead of null.
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
	}
}
