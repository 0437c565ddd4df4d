/*
 * Validates a reflective argument object and assigns one to three dragons to clean a map obstacle.
 * It then writes the assigned dragons back into the obstacle's stored record and moves the
 * obstacle into state 1 with a duration that their perks can shorten. execute first checks the
 * argument fields, then reads the obstacle's stored record and its definition from defs. Next it
 * walks the dragon slots, skipping those that chech_bought_dragon_in_slot reports as bought.
 * Depending on the obstacle's type it may also make a market purchase before the final state
 * change. All shared state lives in globals.context (map, storage, defs, market); the command
 * keeps no fields of its own.
 */
namespace mimevel.commands.first_line {
    /// <summary>
    /// Command with no instance state; every call to execute works only from its args and the
    /// global context, so one instance can be reused.
    /// </summary>
    public class CleanObstacleDragonCommand : global::haxe.lang.HxObject, global::mimevel.core.ICommand<object>, global::haxe.lang.IHxObject, global::mimevel.core.ICommand, global::haxe.lang.IGenericObject {
        /// <summary>
        /// Constructor taking EmptyObject does nothing and skips the __hx_ctor helper.
        /// </summary>
        public CleanObstacleDragonCommand(global::haxe.lang.EmptyObject empty) {
        }
        /// <summary>
        /// Default constructor routes through the static helper below, which has no body.
        /// </summary>
        public CleanObstacleDragonCommand() {
            global::mimevel.commands.first_line.CleanObstacleDragonCommand.__hx_ctor_mimevel_commands_first_line_CleanObstacleDragonCommand(this);
        }
        public static void __hx_ctor_mimevel_commands_first_line_CleanObstacleDragonCommand( global::mimevel.commands.first_line.CleanObstacleDragonCommand __hx_this) {
        }
        /// <summary>
        /// Returns the same instance whatever T_c is, so the cast never converts or checks
        /// anything.
        /// </summary>
        public virtual object mimevel_core_ICommand_cast<T_c>() {
            return this;
        }
        /// <summary>
        /// Expects args to hold id_1, item_id and time, plus optional id_2, id_3 and
        /// clean_for_real; any failed check throws a wrapped Error before map state is touched.
        /// </summary>
        public virtual void execute(object args) {
            // clean_for_real may be absent, but if present it must be a bool; a string such as
            // "true" throws.
            if (global::haxe.root.Reflect.hasField(args, "clean_for_real") && !(global::haxe.lang.Runtime.getField(args, "clean_for_real", 1206783050, true) is bool)) {
                throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.clean_for_real: \u0417\u043D\u0430\u0447\u0435\u043D\u0438\u0435 \u0434\u043E\u043B\u0436\u043D\u043E \u0431\u044B\u0442\u044C \u0431\u0443\u043B\u0435\u0432\u044B\u043C", (string)null));
            }
            // id_1 is required, so there is always at least one dragon slot.
            if (!global::haxe.root.Reflect.hasField(args, "id_1")) {
                throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.id_1: \u041E\u0442\u0441\u0443\u0442\u0441\u0442\u0432\u0443\u0435\u0442 \u043E\u0431\u044F\u0437\u0430\u0442\u0435\u043B\u044C\u043D\u043E\u0435 \u043F\u043E\u043B\u0435 : id_1", (string)null));
            }
            object id1Value = global::haxe.lang.Runtime.getField(args, "id_1", 1169398669, true);
            // Integer test: int, uint or whatever Runtime.isInt accepts passes straight away;
            // otherwise the value falls through to the whole-number test below.
            bool id1IsInt = id1Value is int || id1Value is uint || global::haxe.lang.Runtime.isInt(id1Value);
            if (!id1IsInt) {
                object id1Number = global::haxe.lang.Runtime.getField(args, "id_1", 1169398669, true);
                bool id1IsNumber = id1Number is double || (id1Number is int || id1Number is uint);
                bool id1IsWhole = false;
                if (id1IsNumber) {
                    // A double passes only with no fractional part, e.g. 5.0 % 1 == 0 is accepted
                    // while 5.5 % 1 == 0.5 throws; non-numbers such as strings never reach this
                    // and throw below.
                    id1IsWhole = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(args, "id_1", 1169398669, true)) % 1 == 0;
                }
                if (!(id1IsNumber && id1IsWhole)) {
                    throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.id_1: \u0417\u043D\u0430\u0447\u0435\u043D\u0438\u0435 \u0434\u043E\u043B\u0436\u043D\u043E \u0431\u044B\u0442\u044C \u0446\u0435\u043B\u044B\u043C", (string)null));
                }
            }
            // id_2 is optional but, when present, gets the same integer check as id_1.
            if (global::haxe.root.Reflect.hasField(args, "id_2")) {
                object id2Value = global::haxe.lang.Runtime.getField(args, "id_2", 1169398670, true);
                bool id2IsInt = id2Value is int || id2Value is uint || global::haxe.lang.Runtime.isInt(id2Value);
                if (!id2IsInt) {
                    object id2Number = global::haxe.lang.Runtime.getField(args, "id_2", 1169398670, true);
                    bool id2IsNumber = id2Number is double || (id2Number is int || id2Number is uint);
                    bool id2IsWhole = false;
                    if (id2IsNumber) {
                        id2IsWhole = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(args, "id_2", 1169398670, true)) % 1 == 0;
                    }
                    if (!(id2IsNumber && id2IsWhole)) {
                        throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.id_2: \u0417\u043D\u0430\u0447\u0435\u043D\u0438\u0435 \u0434\u043E\u043B\u0436\u043D\u043E \u0431\u044B\u0442\u044C \u0446\u0435\u043B\u044B\u043C", (string)null));
                    }
                }
            }
            // id_3 is optional and checked the same way, independent of whether id_2 is present.
            if (global::haxe.root.Reflect.hasField(args, "id_3")) {
                object id3Value = global::haxe.lang.Runtime.getField(args, "id_3", 1169398671, true);
                bool id3IsInt = id3Value is int || id3Value is uint || global::haxe.lang.Runtime.isInt(id3Value);
                if (!id3IsInt) {
                    object id3Number = global::haxe.lang.Runtime.getField(args, "id_3", 1169398671, true);
                    bool id3IsNumber = id3Number is double || (id3Number is int || id3Number is uint);
                    bool id3IsWhole = false;
                    if (id3IsNumber) {
                        id3IsWhole = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(args, "id_3", 1169398671, true)) % 1 == 0;
                    }
                    if (!(id3IsNumber && id3IsWhole)) {
                        throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.id_3: \u0417\u043D\u0430\u0447\u0435\u043D\u0438\u0435 \u0434\u043E\u043B\u0436\u043D\u043E \u0431\u044B\u0442\u044C \u0446\u0435\u043B\u044B\u043C", (string)null));
                    }
                }
            }
            // item_id names the obstacle being cleaned and is required.
            if (!global::haxe.root.Reflect.hasField(args, "item_id")) {
                throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.item_id: \u041E\u0442\u0441\u0443\u0442\u0441\u0442\u0432\u0443\u0435\u0442 \u043E\u0431\u044F\u0437\u0430\u0442\u0435\u043B\u044C\u043D\u043E\u0435 \u043F\u043E\u043B\u0435 : item_id", (string)null));
            }
            object itemIdValue = global::haxe.lang.Runtime.getField(args, "item_id", 1602280135, true);
            bool itemIdIsInt = itemIdValue is int || itemIdValue is uint || global::haxe.lang.Runtime.isInt(itemIdValue);
            if (!itemIdIsInt) {
                object itemIdNumber = global::haxe.lang.Runtime.getField(args, "item_id", 1602280135, true);
                bool itemIdIsNumber = itemIdNumber is double || (itemIdNumber is int || itemIdNumber is uint);
                bool itemIdIsWhole = false;
                if (itemIdIsNumber) {
                    itemIdIsWhole = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(args, "item_id", 1602280135, true)) % 1 == 0;
                }
                if (!(itemIdIsNumber && itemIdIsWhole)) {
                    throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.item_id: \u0417\u043D\u0430\u0447\u0435\u043D\u0438\u0435 \u0434\u043E\u043B\u0436\u043D\u043E \u0431\u044B\u0442\u044C \u0446\u0435\u043B\u044B\u043C", (string)null));
                }
            }
            // After the integer check the obstacle id must also be positive; item_id 0 or -3
            // throws here.
            if (global::haxe.lang.Runtime.compare((object)(int)global::haxe.lang.Runtime.getField_f(args, "item_id", 1602280135, true), (object)0) <= 0) {
                throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.item_id: \u0417\u043D\u0430\u0447\u0435\u043D\u0438\u0435 \u0434\u043E\u043B\u0436\u043D\u043E \u0431\u044B\u0442\u044C \u0431\u043E\u043B\u044C\u0448\u0435 0", (string)null));
            }
            // time only has to be numeric, not whole, so fractional values like 1.5 pass.
            if (global::haxe.root.Reflect.hasField(args, "time")) {
                object timeValue = global::haxe.lang.Runtime.getField(args, "time", 1291635725, true);
                bool timeIsNumber = timeValue is double || (timeValue is int || timeValue is uint);
                if (!timeIsNumber) {
                    throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.time: \u0417\u043D\u0430\u0447\u0435\u043D\u0438\u0435 \u0434\u043E\u043B\u0436\u043D\u043E \u0431\u044B\u0442\u044C \u0447\u0438\u0441\u043B\u043E\u043C", (string)null));
                }
            }
            // time must be strictly positive, so 0 throws.
            if (global::haxe.lang.Runtime.compare(global::haxe.lang.Runtime.getField(args, "time", 1291635725, true), (object)0) <= 0) {
                throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.time: \u0417\u043D\u0430\u0447\u0435\u043D\u0438\u0435 \u0434\u043E\u043B\u0436\u043D\u043E \u0431\u044B\u0442\u044C \u0431\u043E\u043B\u044C\u0448\u0435 0", (string)null));
            }
            // Runs the map's existence check on the obstacle before any of its stored data is
            // read.
            global::haxe.root.globals.context.map.checkItemExists((int)global::haxe.lang.Runtime.getField_f(args, "item_id", 1602280135, true));
            // Slot order follows id_1, id_2, id_3 for the fields present; with id_1 and id_3 but
            // no id_2, id_3 becomes slot 1.
            global::haxe.root.Array<int> dragons = new global::haxe.root.Array<int>(new int[]{(int)global::haxe.lang.Runtime.getField_f(args, "id_1", 1169398669, true)});
            if (global::haxe.root.Reflect.hasField(args, "id_2")) {
                dragons.push(global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(args, "id_2", 1169398670, true)));
            }
            if (global::haxe.root.Reflect.hasField(args, "id_3")) {
                dragons.push(global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(args, "id_3", 1169398671, true)));
            }
            // Reads the obstacle's stored record at a key built from its id, e.g. item_id 42 gives
            // "map.items.42".
            object itemInfoFromProperties = global::haxe.root.globals.context.storage.getProperty(global::haxe.lang.Runtime.concat("map.items.", global::haxe.lang.Runtime.toString((object)(int)global::haxe.lang.Runtime.getField_f(args, "item_id", 1602280135, true))), true);
            // Looks up the obstacle's definition in defs under map_items and its stored type_id;
            // this supplies the per-slot requirements and the state durations used later.
            object cleanObstackleDragonData = CopyObject.copyObject<object>(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(itemInfoFromProperties, "type_id", 2027188096, true))})));
            // The number of dragon ids supplied must equal the length of clean_dragons.dragons in
            // the definition, e.g. a definition with two slots rejects a call that passes only
            // id_1.
            if (((global::haxe.root.Array<object>)global::haxe.root.Array<object>.__hx_cast<object>((global::haxe.root.Array)global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(cleanObstackleDragonData, "clean_dragons", 955734794, true), "dragons", 1901682432, true))).length != dragons.length) {
                throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("\u041A\u043E\u043B\u0438\u0447\u0435\u0441\u0442\u0432\u043E \u043F\u0435\u0440\u0435\u0434\u0430\u043D\u044B\u0445 \u0432 \u043A\u043E\u043C\u0430\u043D\u0434\u0443 \u0434\u0440\u0430\u043A\u043E\u043D\u043E\u0432 \u043D\u0435 \u0441\u043E\u043E\u0442\u0432\u0435\u0442\u0441\u0442\u0432\u0443\u0435\u0442 \u043D\u0435\u043E\u0431\u0445\u043E\u0434\u0438\u043C\u043E\u043C\u0443 \u043A\u043E\u043B\u0438\u0447\u0435\u0441\u0442\u0432\u0443 \u0434\u0440\u0430\u043A\u043E\u043D\u043E\u0432 \u0434\u043B\u044F \u043E\u0442\u0447\u0438\u0441\u0442\u043A\u0438 \u043E\u0431\u044A\u0435\u043A\u0442\u0430 [", global::haxe.lang.Runtime.toString((object)(int)global::haxe.lang.Runtime.getField_f(itemInfoFromProperties, "item_id", 1602280135, true))), ":"), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(itemInfoFromProperties, "type_id", 2027188096, true))), "]"), (string)null));
            }
            // Collects the ids of dragons actually put to work; slots skipped as bought never
            // enter it.
            global::haxe.root.Array<int> fail_dragons = new global::haxe.root.Array<int>(new int[0]);
            // Running total of each assigned dragon's obstacle_speed perk count, used to shorten
            // the duration.
            double obstacle_speed_summ = 0d;
            // Entries describing already-bought slots, taken from bought_dragon or empty when the
            // record lacks that field.
            global::haxe.root.Array<object> bought_dragons = global::haxe.root.Reflect.hasField(itemInfoFromProperties, "bought_dragon") ? (global::haxe.root.Array<object>)global::haxe.root.Array<object>.__hx_cast<object>((global::haxe.root.Array)global::haxe.lang.Runtime.getField(itemInfoFromProperties, "bought_dragon", 1685959911, true)) : new global::haxe.root.Array<object>(new object[0]);
            {
                int next = 0;
                int count = dragons.length;
                while (next < count) {
                    int i = next++;
                    // A slot listed in bought_dragon is skipped entirely: no checks, no activity
                    // and no perk contribution.
                    if (this.chech_bought_dragon_in_slot(bought_dragons, i)) {
                        continue;
                    }
                    // The dragon for a non-bought slot must exist in storage under
                    // "map.dragons.<id>".
                    if (!global::haxe.root.globals.context.storage.has_property(global::haxe.lang.Runtime.concat("map.dragons.", global::haxe.lang.Runtime.toString((object)dragons[i])))) {
                        throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("\u041D\u0435 \u043A\u0443\u043F\u043B\u0435\u043D \u0434\u0440\u0430\u043A\u043E\u043D \u0432 \u0441\u043B\u043E\u0442 ", global::haxe.lang.Runtime.toString((object)i)), (string)null));
                    }
                    object dragon_item_info = global::haxe.root.globals.context.storage.getProperty(global::haxe.lang.Runtime.concat("map.dragons.", global::haxe.lang.Runtime.toString((object)dragons[i])), true);
                    // Slot i of the definition holds the requirements (level, elems,
                    // dragon_type_id) that the dragon in slot i must meet.
                    object drgaon_curr_clean_data = ((global::haxe.root.Array<object>)global::haxe.root.Array<object>.__hx_cast<object>((global::haxe.root.Array)global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(cleanObstackleDragonData, "clean_dragons", 955734794, true), "dragons", 1901682432, true)))[i];
                    object dragon_info = CopyObject.copyObject<object>(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(dragon_item_info, "type_id", 2027188096, true))})));
                    // A dragon whose record already has an activity field is rejected, so one
                    // dragon cannot be assigned twice.
                    if (global::haxe.root.Reflect.hasField(dragon_item_info, "activity")) {
                        throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("\u0414\u0440\u0430\u043A\u043E\u043D \u0443\u0436\u0435 \u0437\u0430\u043D\u044F\u0442 [", global::haxe.lang.Runtime.toString((object)(int)global::haxe.lang.Runtime.getField_f(dragon_item_info, "item_id", 1602280135, true))), "]"), (string)null));
                    }
                    if (global::haxe.root.Reflect.hasField(drgaon_curr_clean_data, "level")) {
                        // Level is feed_counter divided by feeds_per_level from common_data; e.g.
                        // 7 feeds at 3 per level gives 2.333.
                        double dragonLevel = (double)(int)global::haxe.lang.Runtime.getField_f(dragon_item_info, "feed_counter", 616977883, true) / (double)global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"common_data", "dragons", "feeds_per_level"})));
                        double precision = global::System.Math.Pow(10d, 2d);
                        // The level is rounded to two decimals, truncated and increased by one:
                        // 2.333 → 233 / 100 = 2.33 → 2 → 3; a slot requiring level 4 then throws,
                        // while one requiring 3 passes.
                        if (global::haxe.lang.Runtime.compare((object)((int)(global::haxe.root.Math.round(dragonLevel * precision) / precision) + 1), (object)(int)global::haxe.lang.Runtime.getField_f(drgaon_curr_clean_data, "level", 1919096196, true)) < 0) {
                            throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("\u0414\u0440\u0430\u043A\u043E\u043D \u043D\u0438\u0436\u0435 \u043D\u0435\u043E\u0431\u0445\u043E\u0434\u0438\u043C\u043E\u0433\u043E \u0443\u0440\u043E\u0432\u043D\u044F [", global::haxe.lang.Runtime.toString((object)(int)global::haxe.lang.Runtime.getField_f(dragon_item_info, "item_id", 1602280135, true))), "]"), (string)null));
                        }
                    }
                    // Every bit set in the slot's elems must also be set in the dragon's
                    // element_types: elems 5 with element_types 7 gives 7 & 5 = 5 and passes,
                    // element_types 6 gives 4 and throws.
                    if (global::haxe.root.Reflect.hasField(drgaon_curr_clean_data, "elems") && !global::haxe.lang.Runtime.eq((object)((int)global::haxe.lang.Runtime.getField_f(dragon_info, "element_types", 880876406, true) & global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(drgaon_curr_clean_data, "elems", 1864934660, true))), global::haxe.lang.Runtime.getField(drgaon_curr_clean_data, "elems", 1864934660, true))) {
                        throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("\u0414\u0440\u0430\u043A\u043E\u043D \u043D\u0435 \u0442\u043E\u0439 \u0441\u0442\u0438\u0445\u0438\u0438 [", global::haxe.lang.Runtime.toString((object)(int)global::haxe.lang.Runtime.getField_f(dragon_item_info, "item_id", 1602280135, true))), "]"), (string)null));
                    }
                    // When the slot lists allowed dragon types, the dragon's type_id as a string
                    // must appear in that list.
                    if (global::haxe.root.Reflect.hasField(drgaon_curr_clean_data, "dragon_type_id")) {
                        global::haxe.root.Array<object> buf = (global::haxe.root.Array<object>)global::haxe.root.Array<object>.__hx_cast<object>((global::haxe.root.Array)global::haxe.lang.Runtime.getField(drgaon_curr_clean_data, "dragon_type_id", 352585236, true));
                        string buy = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(dragon_item_info, "type_id", 2027188096, true));
                        global::haxe.lang.Null<int> isChange = default(global::haxe.lang.Null<int>);
                        // indexOf is called with a null start index, so the whole list is
                        // searched.
                        if (((int)(((global::haxe.root.Array<object>)(buf)).indexOf(((string)(buy)), ((global::haxe.lang.Null<int>)(isChange))))) == -1) {
                            throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("\u041D\u0435\u0432\u0435\u0440\u043D\u044B\u0439 \u0442\u0438\u043F \u0434\u0440\u0430\u043A\u043E\u043D\u0430 [", global::haxe.lang.Runtime.toString((object)(int)global::haxe.lang.Runtime.getField_f(dragon_item_info, "item_id", 1602280135, true))), "]"), (string)null));
                        }
                    }
                    int item_id = ((int)(global::haxe.lang.Runtime.getField_f(dragon_item_info, "item_id", 1602280135, true)));
                    int obstacle_id = (int)global::haxe.lang.Runtime.getField_f(args, "item_id", 1602280135, true);
                    // Activity payload pairs the string "obstacle" with the numeric obstacle id,
                    // linking the dragon to this obstacle.
                    object data = new global::haxe.lang.DynamicObject(new int[]{1292432058}, new object[]{"obstacle"}, new int[]{54727397}, new double[]{obstacle_id});
                    // Marks the dragon busy with the request's time; later calls then fail the
                    // activity check above for this dragon.
                    global::haxe.root.globals.context.map.dragons.setActivity(item_id, data, global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(args, "time", 1291635725, true)), default(global::haxe.lang.Null<bool>));
                    fail_dragons.push(dragons[i]);
                    // Perk counts add up across dragons, e.g. two dragons with one obstacle_speed
                    // perk each give 2.
                    obstacle_speed_summ += global::haxe.root.globals.context.map.dragons.get_perk_count(dragon_item_info, "obstacle_speed");
                }
            }
            // Stores only the assigned dragon ids under "map.items.<item_id>.dragons_id",
            // overwriting any previous list there.
            global::haxe.root.globals.context.storage.set_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.items.", global::haxe.lang.Runtime.toString((object)(int)global::haxe.lang.Runtime.getField_f(args, "item_id", 1602280135, true))), ".dragons_id"), fail_dragons);
            // Base duration comes from the second entry of the definition's states, matching the
            // state 1 set at the end.
            double subJobSpeedUp = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(((global::haxe.root.Array<object>)global::haxe.root.Array<object>.__hx_cast<object>((global::haxe.root.Array)global::haxe.lang.Runtime.getField(cleanObstackleDragonData, "states", 100391234, true)))[1], "duration", 344854356, true));
            // With no perks the base duration is used unchanged.
            if (obstacle_speed_summ > 0d) {
                double cos = subJobSpeedUp;
                double cpt = subJobSpeedUp * obstacle_speed_summ;
                global::haxe.lang.Null<int> obstacle_speed_perk = global::haxe.lang.Null<object>.ofDynamic<int>(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"perks_table", "obstacle_speed", "value"})));
                // Each perk removes value percent of the duration: 600 with summ 2 and value 10
                // gives 600 - 600 * 2 * 10 * 0.01 = 480; summ 3 with value 50 would go below zero
                // and is clamped to 0.
                subJobSpeedUp = global::System.Math.Max(0d, cos - cpt * obstacle_speed_perk.@value * 0.01);
            }
            // Rereads the obstacle's type_id from storage as a string for the ruin-building check
            // and the purchase.
            string type_id = global::haxe.lang.Runtime.toString(global::haxe.root.globals.context.storage.getProperty(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.items.", global::haxe.lang.Runtime.toString((object)(int)global::haxe.lang.Runtime.getField_f(args, "item_id", 1602280135, true))), ".type_id"), true));
            int keyIndex = 0;
            // Keys of ruin_buildings.buildings in defs, taken in the order orderedKeys returns
            // them.
            global::haxe.root.Array<object> ruinKeys = global::haxe.root._DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object, object>(CopyObject.copyObject<object>(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"ruin_buildings", "buildings"}))));
            while (keyIndex < ruinKeys.length) {
                string index = global::haxe.lang.Runtime.toString(ruinKeys[keyIndex]);
                keyIndex++;
                // A matching type forces clean_for_real to true on the caller's args object, so
                // the change is visible to the caller after execute returns; the loop keeps
                // scanning after a match.
                if (string.Equals(type_id, index)) {
                    global::haxe.lang.Runtime.setField(args, "clean_for_real", 1206783050, (object)true);
                }
            }
            // Purchase happens only when clean_for_real is true, whether the caller set it or the
            // ruin check above did.
            if (global::haxe.root.Reflect.hasField(args, "clean_for_real") && global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(args, "clean_for_real", 1206783050, true))) {
                object buy_cost = CopyObject.copyObject<object>(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", type_id, "buy_cost"})));
                // The estimate flag passed to buy is the same clean_for_real value, so it is
                // always true when this branch runs.
                global::haxe.lang.Null<bool> estimate = new global::haxe.lang.Null<bool>(global::haxe.root.Reflect.hasField(args, "clean_for_real") && global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(args, "clean_for_real", 1206783050, true)), true);
                // Buys the obstacle's own type at its buy_cost from defs, tagged with a
                // CreateCleanObstacle reason for that type.
                global::haxe.root.globals.context.market.buy(type_id, buy_cost, global::mimevel.modules._Reason.Reason_Impl_.CreateCleanObstacle(type_id), estimate);
            }
            // Final step moves the obstacle to state 1 at the request time with the perk-adjusted
            // duration; -1 and a null flag are passed for the remaining options.
            global::haxe.root.globals.context.map.changeMapItemState((int)global::haxe.lang.Runtime.getField_f(args, "item_id", 1602280135, true), 1, global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(args, "time", 1291635725, true)), new global::haxe.lang.Null<double>(-1d, true), new global::haxe.lang.Null<double>(subJobSpeedUp, true), default(global::haxe.lang.Null<bool>));
        }
        
        /// <summary>
        /// Returns true when any bought_dragon entry's index, compared as a string, equals the slot
        /// number, e.g. slot 1 matches an index of 1 or "1"; an empty list returns false.
        /// </summary>
        public virtual bool chech_bought_dragon_in_slot(global::haxe.root.Array<object> bought_dragons, int slot) {
            int next = 0;
            int count = bought_dragons.length;
            while (next < count) {
                if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(bought_dragons[next++], "index", 1041537810, true)), global::haxe.root.Std.@string((object)slot))) {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Dispatches reflective field reads by hash: the two methods come back as closures bound
        /// to this instance and every other field is left to the base class.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            switch (hash) {
                case 1734400774:
                {
                    return new global::haxe.lang.Closure(this, "chech_bought_dragon_in_slot", 1734400774);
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
        /// Dispatches reflective calls by hash; chech_bought_dragon_in_slot returns its bool while
        /// execute falls through to return null, and unknown fields go to the base class.
        /// </summary>
        public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
            switch (hash) {
                case 1734400774:
                {
                    return this.chech_bought_dragon_in_slot((global::haxe.root.Array<object>)global::haxe.root.Array<object>.__hx_cast<object>((global::haxe.root.Array)dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
                }
                
                case 1275922997:
                {
                    this.execute(dynargs[0]);
                    break;
                }
                
                default:
                {
                    return base.__hx_invokeField(field, hash, dynargs);
                }
                
            }
            return null;
        }
    }
}
