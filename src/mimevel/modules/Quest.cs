/*
 * Tracks each quest's lifecycle as flags and entries under the "quests." tree of the shared
 * storage in haxe.root.globals.context, checking quest ids against the definitions in
 * context.defs. A quest normally moves from ready (quest_make_ready) to accessible
 * (quest_ready_complete), then accepted (acceptQuest), completed (complete_quest) and done
 * (markCompletedQuestDone); fail_quest and the expiry methods drop it out of that chain. Ready and
 * accepted entries carry per-condition records, and the condition methods read and update them by
 * status, quest id and condition id. A separate in-memory map, questTemp, holds numeric game
 * values. The __hx_ overrides expose the same field and methods to dynamic lookup by name hash.
 */
namespace mimevel.modules {
    public class Quest : haxe.lang.HxObject {
        /// <summary>
        /// Dynamic object mapping value names to numbers; read and written through get_game_value
        /// and set_game_value, and replaced by reset_game_values. It is held here, not in
        /// context.storage.
        /// </summary>
        public object questTemp;
        /// <summary>
        /// Builds the object without running the initializer, so questTemp stays null until it is
        /// assigned.
        /// </summary>
        public Quest(haxe.lang.EmptyObject empty) {
        }
        /// <summary>
        /// The normal constructor; it delegates to the static initializer, which starts questTemp
        /// as an empty dynamic object.
        /// </summary>
        public Quest() {
            __hx_ctor_mimevel_modules_Quest(this);
        }
        public static void __hx_ctor_mimevel_modules_Quest(Quest __hx_this) {
            __hx_this.questTemp = new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
        }
        /// <summary>
        /// Replaces questTemp with a new empty object, so every earlier game value reads back as 0
        /// afterwards.
        /// </summary>
        public void reset_game_values() {
            questTemp = new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
        }
        /// <summary>
        /// Returns the stored number for resName, or 0 when the name was never set; a value stored
        /// as 0 and a missing name therefore look the same.
        /// </summary>
        public double get_game_value(string resName) {
            if (haxe.root.Reflect.hasField(questTemp, resName)) {
                return haxe.lang.Runtime.toDouble(haxe.root.Reflect.@field(questTemp, resName));
            }
            return 0d;
        }
        /// <summary>
        /// Stores the value under resName, overwriting any earlier value; the value lives only in
        /// questTemp.
        /// </summary>
        public void set_game_value(string resName, double value) {
            haxe.root.Reflect.setField(questTemp, resName, (object)value);
        }
        /// <summary>
        /// Marks a quest as failed and clears its accepted, accessible and ready state; it throws
        /// first when context.defs has no definition under quests.&lt;quest_id&gt;.
        /// </summary>
        public virtual void fail_quest(string quest_id) {
            if (haxe.root.globals.context.defs.searchProperty(new haxe.root.Array<object>(new object[]{"quests", quest_id})) == null) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Нет описания для квеста '", quest_id), "'."), (string)null));
            }
            // The failed entry is an object with one boolean field set to false, not a plain true
            // flag.
            haxe.root.globals.context.storage.set_property(haxe.lang.Runtime.concat("quests.failed.", quest_id), new haxe.lang.DynamicObject(new int[]{900731736}, new object[]{false}, new int[0], new double[0]));
            // Writing null under the accepted path is how the quest leaves the accepted group.
            haxe.root.globals.context.storage.set_property(haxe.lang.Runtime.concat("quests.accepted.", quest_id), null);
            mimevel.core.DataStorage storage = haxe.root.globals.context.storage;
            string accessiblePath = haxe.lang.Runtime.concat("quests.accessible.", quest_id);
            haxe.lang.Null<bool> cleared;
            cleared = new haxe.lang.Null<bool>();
            // An empty nullable bool is written here, which clears the accessible flag in the same
            // way as the null writes around it.
            storage.set_property(accessiblePath, cleared.toDynamic());
            haxe.root.globals.context.storage.set_property(haxe.lang.Runtime.concat("quests.ready.", quest_id), null);
        }
        /// <summary>
        /// Creates the ready entry for a defined quest: one condition record for each key under
        /// quests.&lt;questId&gt;.start.conditions in the definitions. It throws when the quest has
        /// no definition.
        /// </summary>
        public virtual void quest_make_ready(string questId) {
            if (haxe.root.globals.context.defs.searchProperty(new haxe.root.Array<object>(new object[]{"quests", questId})) == null) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Нет описания для квеста '", questId), "'."), (string)null));
            }
            object readyEntry = null;
            // The entry's conditions field starts as this empty object and is filled in the loop
            // below.
            object conditions = new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
            readyEntry = new haxe.lang.DynamicObject(new int[]{825785976}, new object[]{conditions}, new int[0], new double[0]);
            // orderedKeys gives the condition ids in a stable order; only the keys are used, the
            // definition values are not copied into the entry.
            haxe.root.Array<object> conditionIds = haxe.root._DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object, object>(haxe.root.globals.context.defs.searchProperty(new haxe.root.Array<object>(new object[]{"quests", questId, "start", "conditions"})));
            int index = 0;
            while (index < conditionIds.length) {
                string conditionId = haxe.lang.Runtime.toString(conditionIds[index]);
                index++;
                // Each condition record starts with "complete" false and a second numeric field at
                // 0; a quest whose start has three conditions gets three such records.
                haxe.root.Reflect.setField(haxe.lang.Runtime.getField(readyEntry, "conditions", 825785976, true), conditionId, new haxe.lang.DynamicObject(new int[]{2143813817}, new object[]{false}, new int[]{1248019663}, new double[1]));
            }
            // Writing the whole entry replaces any ready entry already stored for this quest.
            haxe.root.globals.context.storage.set_property(haxe.lang.Runtime.concat("quests.ready.", questId), readyEntry);
        }
        /// <summary>
        /// True when the accepted path exists in storage, whatever the entry holds.
        /// </summary>
        public bool is_quest_accepted(string quest_id) {
            return haxe.root.globals.context.storage.has_property(haxe.lang.Runtime.concat("quests.accepted.", quest_id));
        }
        /// <summary>
        /// Checks only the completed path; a quest moved on to done by markCompletedQuestDone no
        /// longer counts as complete here.
        /// </summary>
        public bool is_quest_complete(string quest_id) {
            return haxe.root.globals.context.storage.has_property(haxe.lang.Runtime.concat("quests.completed.", quest_id));
        }
        /// <summary>
        /// Decides expiry from the quest definition alone, not from its stored state. It throws for
        /// an unknown quest, returns false when the definition has no expires_time, and otherwise
        /// compares expires_time with time.
        /// </summary>
        public virtual bool is_quest_expired(string quest_id, double time) {
            if (haxe.root.globals.context.defs.searchProperty(new haxe.root.Array<object>(new object[]{"quests", quest_id})) == null) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Нет описания для квеста ", quest_id), "."), (string)null));
            }
            // The definition is fetched again and passed through CopyObject.copyObject before its
            // field is read.
            object questDef = CopyObject.copyObject<object>(haxe.root.globals.context.defs.searchProperty(new haxe.root.Array<object>(new object[]{"quests", quest_id})));
            // A missing expires_time means the quest never expires.
            if (!haxe.lang.Null<object>.ofDynamic<double>(haxe.lang.Runtime.getField(questDef, "expires_time", 1508383672, true)).hasValue) {
                return false;
            }
            // Strictly less than: with expires_time 100, time 150 gives true, while time 100 gives
            // false.
            return haxe.lang.Runtime.compare(haxe.lang.Runtime.getField(questDef, "expires_time", 1508383672, true), (object)time) < 0;
        }
        /// <summary>
        /// Clears the completed, accessible, accepted and failed state of one quest, and only after
        /// is_quest_expired confirms expiry at the given time; otherwise it throws. Ready and done
        /// entries are not touched.
        /// </summary>
        public virtual void delete_expired(string quest_id, double time) {
            if (!is_quest_expired(quest_id, time)) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("попытка удаления не устаревшего квеста ", quest_id), "."), (string)null));
            }
            mimevel.core.DataStorage completedStorage = haxe.root.globals.context.storage;
            string completedPath = haxe.lang.Runtime.concat("quests.completed.", quest_id);
            haxe.lang.Null<bool> clearedCompleted;
            clearedCompleted = new haxe.lang.Null<bool>();
            // The completed and accessible flags are cleared with empty nullable bools, the
            // accepted and failed entries below with null.
            completedStorage.set_property(completedPath, clearedCompleted.toDynamic());
            mimevel.core.DataStorage accessibleStorage = haxe.root.globals.context.storage;
            string accessiblePath = haxe.lang.Runtime.concat("quests.accessible.", quest_id);
            haxe.lang.Null<bool> clearedAccessible;
            clearedAccessible = new haxe.lang.Null<bool>();
            accessibleStorage.set_property(accessiblePath, clearedAccessible.toDynamic());
            haxe.root.globals.context.storage.set_property(haxe.lang.Runtime.concat("quests.accepted.", quest_id), null);
            haxe.root.globals.context.storage.set_property(haxe.lang.Runtime.concat("quests.failed.", quest_id), null);
        }
        /// <summary>
        /// Collects every expired quest first and then deletes each one in turn; delete_expired
        /// checks expiry again with the same time.
        /// </summary>
        public virtual void delete_all_expired(double time) {
            haxe.root.Array<object> expired = get_all_expired(time);
            int index = 0;
            while (index < expired.length) {
                string questId = haxe.lang.Runtime.toString(expired[index]);
                index++;
                delete_expired(questId, time);
            }
        }
        /// <summary>
        /// Lists the ids of all defined quests whose expires_time is earlier than time, in
        /// orderedKeys order; an empty definitions tree gives an empty array.
        /// </summary>
        public virtual haxe.root.Array<object> get_all_expired(double time) {
            // The quest ids come from the definitions, not from storage, so quests with no stored
            // state are also tested.
            haxe.root.Array<object> questIds = haxe.root._DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object, object>(CopyObject.copyObject<object>(haxe.root.globals.context.defs.searchProperty(new haxe.root.Array<object>(new object[]{"quests"}))));
            haxe.root.Array<object> expired = new haxe.root.Array<object>(new object[0]);
            int index = 0;
            while (index < questIds.length) {
                string questId = haxe.lang.Runtime.toString(questIds[index]);
                index++;
                // Each id is read from the definitions, so is_quest_expired finds a definition for
                // it before comparing times.
                if (is_quest_expired(questId, time)) {
                    expired.push(questId);
                }
            }
            return expired;
        }
        /// <summary>
        /// True when the done path exists, which markCompletedQuestDone sets.
        /// </summary>
        public bool is_quest_done(string quest_id) {
            return haxe.root.globals.context.storage.has_property(haxe.lang.Runtime.concat("quests.done.", quest_id));
        }
        /// <summary>
        /// The tutor chain counts as finished once the quest with id last_tutor_quest is either
        /// completed or already marked done; the done flag is checked only when the completed flag
        /// is missing.
        /// </summary>
        public bool is_tutor_quest_finished() {
            if (!haxe.root.globals.context.storage.has_property(haxe.lang.Runtime.concat("quests.completed.", "last_tutor_quest"))) {
                return haxe.root.globals.context.storage.has_property(haxe.lang.Runtime.concat("quests.done.", "last_tutor_quest"));
            }
            return true;
        }
        /// <summary>
        /// Moves an accessible quest into the accepted group, recording time and one condition
        /// record for each key under quests.&lt;questId&gt;.complete.conditions, then clears its
        /// accessible flag and raises the quest_accepted event. Each check below throws, so a
        /// rejected call leaves storage unchanged.
        /// </summary>
        public virtual void acceptQuest(string questId, double time) {
            if (haxe.root.globals.context.defs.searchProperty(new haxe.root.Array<object>(new object[]{"quests", questId})) == null) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Нет описания для квеста ", questId), "."), (string)null));
            }
            // The whole quests tree is read once and its groups are tested with hasField.
            object quests = haxe.root.globals.context.storage.getProperty("quests", true);
            // Acceptance needs an accessible entry, which quest_ready_complete creates.
            if (!haxe.root.Reflect.hasField(haxe.lang.Runtime.getField(quests, "accessible", 1843288630, true), questId)) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error("Данный квест еще не стал доступным для принятия!", (string)null));
            }
            // The accepted, completed and failed checks each stop a second acceptance; they run in
            // this order, so the first matching group picks the error.
            if (haxe.root.Reflect.hasField(haxe.lang.Runtime.getField(quests, "accepted", 1209515367, true), questId)) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error("Данный квест уже принят!", (string)null));
            }
            if (haxe.root.Reflect.hasField(haxe.lang.Runtime.getField(quests, "completed", 1329111435, true), questId)) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error("Данный квест уже завершен!", (string)null));
            }
            if (haxe.root.Reflect.hasField(haxe.lang.Runtime.getField(quests, "failed", 1744750013, true), questId)) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error("Данный квест уже завершен, был провален!", (string)null));
            }
            object acceptedEntry = null;
            object conditions = new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
            // Besides the conditions object, the entry stores the time argument in its numeric
            // field.
            acceptedEntry = new haxe.lang.DynamicObject(new int[]{825785976}, new object[]{conditions}, new int[]{2120079979}, new double[]{time});
            int index = 0;
            // Uses the complete conditions, unlike quest_make_ready, which uses the start
            // conditions.
            haxe.root.Array<object> conditionIds = haxe.root._DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object, object>(CopyObject.copyObject<object>(haxe.root.globals.context.defs.searchProperty(new haxe.root.Array<object>(new object[]{"quests", questId, "complete", "conditions"}))));
            while (index < conditionIds.length) {
                string conditionId = haxe.lang.Runtime.toString(conditionIds[index]);
                index++;
                // Same initial record as in quest_make_ready: complete false and a numeric field
                // at 0.
                haxe.root.Reflect.setField(haxe.lang.Runtime.getField(acceptedEntry, "conditions", 825785976, true), conditionId, new haxe.lang.DynamicObject(new int[]{2143813817}, new object[]{false}, new int[]{1248019663}, new double[1]));
            }
            // The entry is stored before the accessible flag is cleared, so the quest shows as
            // accepted before it leaves the accessible group.
            haxe.root.globals.context.storage.set_property(haxe.lang.Runtime.concat("quests.accepted.", questId), acceptedEntry);
            mimevel.core.DataStorage storage = haxe.root.globals.context.storage;
            string accessiblePath = haxe.lang.Runtime.concat("quests.accessible.", questId);
            haxe.lang.Null<bool> cleared;
            cleared = new haxe.lang.Null<bool>();
            storage.set_property(accessiblePath, cleared.toDynamic());
            // The event is set only after both storage writes have gone through.
            haxe.root.globals.context.storage.set_event("quest_accepted", questId);
        }
        /// <summary>
        /// Moves an accepted quest to completed: a true flag under the completed path, and null
        /// under the accepted path. Conditions are not checked here; callers can use
        /// allConditionsAreComplete first.
        /// </summary>
        public virtual void complete_quest(string quest_id) {
            // A null or empty id is rejected before any storage path is built from it.
            if (string.Equals(quest_id, (string)null) || quest_id.Length == 0) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error("Нет quest_id.", (string)null));
            }
            if (!haxe.root.globals.context.storage.has_property(haxe.lang.Runtime.concat("quests.accepted.", quest_id))) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Квест ", quest_id), " не найден в списке принятых квестов."), (string)null));
            }
            // Completed is written before accepted is cleared; a failure between the two writes
            // would leave the quest in both groups.
            haxe.root.globals.context.storage.set_property(haxe.lang.Runtime.concat("quests.completed.", quest_id), (object)true);
            haxe.root.globals.context.storage.set_property(haxe.lang.Runtime.concat("quests.accepted.", quest_id), null);
        }
        /// <summary>
        /// Writes true under quests.known.&lt;questId&gt; when known is true; otherwise writes an
        /// empty nullable bool, which clears the flag in the same way as elsewhere in this class.
        /// </summary>
        public void setQuestKnown(string questId, bool known) {
            mimevel.core.DataStorage storage = haxe.root.globals.context.storage;
            string knownPath = haxe.lang.Runtime.concat("quests.known.", questId);
            haxe.lang.Null<bool> value, chosen;
            if (known) {
                chosen = new haxe.lang.Null<bool>(true, true);
            } else {
                value = new haxe.lang.Null<bool>();
                chosen = value;
            }
            value = chosen;
            storage.set_property(knownPath, value.toDynamic());
        }
        /// <summary>
        /// Moves a completed quest to done: it requires the completed flag, clears it, and then
        /// sets the done flag to true.
        /// </summary>
        public virtual void markCompletedQuestDone(string questId) {
            if (string.Equals(questId, (string)null) || questId.Length == 0) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error("questId is required.", (string)null));
            }
            // Only quests that complete_quest has put in the completed group can be marked done.
            if (!haxe.root.globals.context.storage.has_property(haxe.lang.Runtime.concat("quests.completed.", questId))) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Квест ", questId), " не найден в quests.completed"), (string)null));
            }
            mimevel.core.DataStorage storage = haxe.root.globals.context.storage;
            string completedPath = haxe.lang.Runtime.concat("quests.completed.", questId);
            haxe.lang.Null<bool> cleared;
            cleared = new haxe.lang.Null<bool>();
            storage.set_property(completedPath, cleared.toDynamic());
            haxe.root.globals.context.storage.set_property(haxe.lang.Runtime.concat("quests.done.", questId), (object)true);
        }
        /// <summary>
        /// Turns a defined quest's ready state into accessibility: the ready entry is cleared and
        /// the accessible flag is set to true, which acceptQuest requires.
        /// </summary>
        public virtual void quest_ready_complete(string quest_id) {
            if (haxe.root.globals.context.defs.searchProperty(new haxe.root.Array<object>(new object[]{"quests", quest_id})) == null) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Нет описания для квеста '", quest_id), "'."), (string)null));
            }
            haxe.root.globals.context.storage.set_property(haxe.lang.Runtime.concat("quests.ready.", quest_id), null);
            haxe.root.globals.context.storage.set_property(haxe.lang.Runtime.concat("quests.accessible.", quest_id), (object)true);
        }
        /// <summary>
        /// Returns the keys under quests.&lt;quest_status&gt;, for example the ids of all accepted
        /// quests when quest_status is "accepted".
        /// </summary>
        public virtual haxe.root.Array<object> get_all_current_quests(string quest_status) {
            return haxe.root._DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object, object>(haxe.root.globals.context.storage.getProperty(haxe.lang.Runtime.concat("quests.", quest_status), false));
        }
        /// <summary>
        /// Returns the stored condition record at
        /// quests.&lt;status&gt;.&lt;id&gt;.conditions.&lt;condition_id&gt;. Only null arguments
        /// are rejected; an empty string still builds a path.
        /// </summary>
        public virtual object get_condition_status(string quest_status, string quest_id, string condition_id) {
            if (string.Equals(quest_status, (string)null) || string.Equals(quest_id, (string)null) || string.Equals(condition_id, (string)null)) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error("Некорректные параметры вызова функции.", (string)null));
            }
            return haxe.root.globals.context.storage.getProperty(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("quests.", quest_status), "."), quest_id), ".conditions."), condition_id), true);
        }
        /// <summary>
        /// Sets the stored count of an existing condition to an absolute value.
        /// </summary>
        public virtual void set_condition_count(string quest_status, string quest_id, string condition_id, int count) {
            // Negative counts are rejected along with null arguments.
            if (string.Equals(quest_status, (string)null) || string.Equals(quest_id, (string)null) || string.Equals(condition_id, (string)null) || count < 0) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error("Некорректные параметры вызова функции.", (string)null));
            }
            // The condition record must already exist, created by quest_make_ready or acceptQuest;
            // the count is never created on a condition that is not there.
            if (!haxe.root.globals.context.storage.has_property(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("quests.", quest_status), "."), quest_id), ".conditions."), condition_id))) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("quests.", quest_status), "."), quest_id), ".conditions."), condition_id), " не существует."), (string)null));
            }
            haxe.root.globals.context.storage.set_property(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("quests.", quest_status), "."), quest_id), ".conditions."), condition_id), ".count"), (object)count);
        }
        /// <summary>
        /// Adds counter to a condition's stored count and returns the new total. A missing counter
        /// counts as 1, and a missing stored count as 0.
        /// </summary>
        public virtual int increment_condition_status(string quest_status, string quest_id, string condition_id, haxe.lang.Null<int> counter) {
            // A null counter becomes a step of 1.
            int step = !counter.hasValue ? 1 : counter.value;
            if (string.Equals(quest_status, (string)null) || string.Equals(quest_id, (string)null) || string.Equals(condition_id, (string)null)) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error("Некорректные параметры вызова функции.", (string)null));
            }
            if (!haxe.root.globals.context.storage.has_property(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("quests.", quest_status), "."), quest_id), ".conditions."), condition_id))) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("quests.", quest_status), "."), quest_id), ".conditions."), condition_id), " не существует."), (string)null));
            }
            // A step of 0 is also turned into 1, so every call changes the count; negative steps
            // are added as they are.
            int total = 1;
            if (step != 0) {
                total = step;
            }
            // The count is read with a path array instead of a dotted string; the two address the
            // same record.
            haxe.lang.Null<int> stored = haxe.lang.Null<object>.ofDynamic<int>(haxe.root.globals.context.storage.@get(new haxe.root.Array<object>(new object[]{"quests", quest_status, quest_id, "conditions", condition_id, "count"})));
            int increment = total;
            haxe.lang.Null<int> storedCheck = stored;
            // Example: step 2 and stored count 3 give 5; with no stored count, the same step gives
            // 2.
            total = increment + (storedCheck.hasValue ? stored : new haxe.lang.Null<int>(0, true)).value;
            haxe.root.globals.context.storage.set_property(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("quests.", quest_status), "."), quest_id), ".conditions."), condition_id), ".count"), (object)total);
            // The returned total matches the value just written.
            return total;
        }
        /// <summary>
        /// Sets the "complete" flag of an existing condition record to value; it throws on null
        /// arguments or when the condition does not exist.
        /// </summary>
        public virtual void set_condition_complete(string quest_status, string quest_id, string condition_id, bool value) {
            if (string.Equals(quest_status, (string)null) || string.Equals(quest_id, (string)null) || string.Equals(condition_id, (string)null)) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error("Некорректные параметры вызова функции.", (string)null));
            }
            if (!haxe.root.globals.context.storage.has_property(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("quests.", quest_status), "."), quest_id), ".conditions."), condition_id))) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("quests.", quest_status), "."), quest_id), ".conditions."), condition_id), " не существует."), (string)null));
            }
            haxe.root.globals.context.storage.set_property(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("quests.", quest_status), "."), quest_id), ".conditions."), condition_id), ".complete"), (object)value);
        }
        /// <summary>
        /// True when every condition under quests.&lt;quest_status&gt;.&lt;quest_id&gt;.conditions
        /// has a truthy complete field. A quest with no conditions gives true. Note that quest_id
        /// comes first here, unlike in the other condition methods.
        /// </summary>
        public virtual bool allConditionsAreComplete(string quest_id, string quest_status) {
            if (string.Equals(quest_status, (string)null) || string.Equals(quest_id, (string)null)) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error("Некорректные параметры вызова функции.", (string)null));
            }
            object conditions = haxe.root.globals.context.storage.getProperty(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("quests.", quest_status), "."), quest_id), ".conditions"), false);
            int index = 0;
            haxe.root.Array<object> conditionIds = haxe.root._DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object, object>(conditions);
            while (index < conditionIds.length) {
                string conditionId = haxe.lang.Runtime.toString(conditionIds[index]);
                index++;
                // Returns at the first incomplete condition, so later conditions are not read.
                if (!haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(haxe.root.Reflect.@field(conditions, conditionId), "complete", 2143813817, true))) {
                    return false;
                }
            }
            // Reached only when no condition was found incomplete, including when the condition
            // list is empty.
            return true;
        }
        /// <summary>
        /// Marks a condition of an accepted quest as bought and complete; it throws when the quest
        /// is not accepted.
        /// </summary>
        public virtual void buy_condition(string questId, string conditionId) {
            if (!haxe.root.globals.context.storage.has_property(haxe.lang.Runtime.concat("quests.accepted.", questId))) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Quest ", questId), " is not accepted"), (string)null));
            }
            // The bought flag is written first; set_condition_complete then checks that the
            // condition path exists and sets its complete flag.
            haxe.root.globals.context.storage.set_property(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("quests.accepted.", questId), ".conditions."), conditionId), ".bought"), (object)true);
            set_condition_complete("accepted", questId, conditionId, true);
        }
        /// <summary>
        /// Handles dynamic assignment of a number: the questTemp hash stores the number as
        /// questTemp itself, replacing the map of game values; any other field goes to the base
        /// class.
        /// </summary>
        public override double __hx_setField_f(string @field, int hash, double value, bool handleProperties) {
            if (hash != 636359702) {
            } else {
                questTemp = value;
                return value;
            }
            return base.__hx_setField_f(@field, hash, value, handleProperties);
        }
        /// <summary>
        /// Handles dynamic assignment of an object; only the questTemp hash is handled here, and
        /// other names go to the base class.
        /// </summary>
        public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
            if (hash != 636359702) {
            } else {
                questTemp = value;
                return value;
            }
            return base.__hx_setField(@field, hash, value, handleProperties);
        }
        /// <summary>
        /// Dynamic read by name hash: each method's hash returns a closure bound to this instance,
        /// the questTemp hash returns the field, and any other hash is left to the base class.
        /// </summary>
        public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            switch (hash) {
            case 19151906:
                return new haxe.lang.Closure(this, "buy_condition", 19151906);
            case 1407883444:
                return new haxe.lang.Closure(this, "allConditionsAreComplete", 1407883444);
            case 1849391322:
                return new haxe.lang.Closure(this, "set_condition_complete", 1849391322);
            case 798444518:
                return new haxe.lang.Closure(this, "increment_condition_status", 798444518);
            case 1761205774:
                return new haxe.lang.Closure(this, "set_condition_count", 1761205774);
            case 1584639391:
                return new haxe.lang.Closure(this, "get_condition_status", 1584639391);
            case 1611296446:
                return new haxe.lang.Closure(this, "get_all_current_quests", 1611296446);
            case 1118445138:
                return new haxe.lang.Closure(this, "quest_ready_complete", 1118445138);
            case 1424089574:
                return new haxe.lang.Closure(this, "markCompletedQuestDone", 1424089574);
            case 53803907:
                return new haxe.lang.Closure(this, "setQuestKnown", 53803907);
            case 1822205084:
                return new haxe.lang.Closure(this, "complete_quest", 1822205084);
            case 1496804282:
                return new haxe.lang.Closure(this, "acceptQuest", 1496804282);
            case 592509453:
                return new haxe.lang.Closure(this, "is_tutor_quest_finished", 592509453);
            case 1453306548:
                return new haxe.lang.Closure(this, "is_quest_done", 1453306548);
            case 294515422:
                return new haxe.lang.Closure(this, "get_all_expired", 294515422);
            case 453230067:
                return new haxe.lang.Closure(this, "delete_all_expired", 453230067);
            case 1598561361:
                return new haxe.lang.Closure(this, "delete_expired", 1598561361);
            case 1649051827:
                return new haxe.lang.Closure(this, "is_quest_expired", 1649051827);
            case 118211563:
                return new haxe.lang.Closure(this, "is_quest_complete", 118211563);
            case 1331396761:
                return new haxe.lang.Closure(this, "is_quest_accepted", 1331396761);
            case 1145122959:
                return new haxe.lang.Closure(this, "quest_make_ready", 1145122959);
            case 1706379137:
                return new haxe.lang.Closure(this, "fail_quest", 1706379137);
            case 1368829153:
                return new haxe.lang.Closure(this, "set_game_value", 1368829153);
            case 829867117:
                return new haxe.lang.Closure(this, "get_game_value", 829867117);
            case 2027181599:
                return new haxe.lang.Closure(this, "reset_game_values", 2027181599);
            case 636359702:
                return questTemp;
            default:
                return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
            }
        }
        public override double __hx_getField_f(string @field, int hash, bool throwErrors, bool handleProperties) {
            if (hash != 636359702) {
            } else {
                return haxe.lang.Runtime.toDouble(questTemp);
            }
            return base.__hx_getField_f(@field, hash, throwErrors, handleProperties);
        }
        /// <summary>
        /// Dynamic call by name hash: arguments are taken from dynargs by position and converted to
        /// the method's parameter types. A method with no result breaks out and returns null, and
        /// unknown hashes go to the base class.
        /// </summary>
        public override object __hx_invokeField(string @field, int hash, haxe.root.Array dynargs) {
            switch (hash) {
            case 19151906:
                buy_condition(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]));
                break;
            case 1407883444:
                return allConditionsAreComplete(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]));
            case 1849391322:
                set_condition_complete(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]), haxe.lang.Runtime.toString(dynargs[2]), haxe.lang.Runtime.toBool(dynargs[3]));
                break;
            case 798444518:
                // The fourth argument may be null, which increment_condition_status turns into a
                // step of 1.
                return increment_condition_status(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]), haxe.lang.Runtime.toString(dynargs[2]), haxe.lang.Null<object>.ofDynamic<int>(dynargs[3]));
            case 1761205774:
                set_condition_count(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]), haxe.lang.Runtime.toString(dynargs[2]), haxe.lang.Runtime.toInt(dynargs[3]));
                break;
            case 1584639391:
                return get_condition_status(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]), haxe.lang.Runtime.toString(dynargs[2]));
            case 1611296446:
                return get_all_current_quests(haxe.lang.Runtime.toString(dynargs[0]));
            case 1118445138:
                quest_ready_complete(haxe.lang.Runtime.toString(dynargs[0]));
                break;
            case 1424089574:
                markCompletedQuestDone(haxe.lang.Runtime.toString(dynargs[0]));
                break;
            case 53803907:
                setQuestKnown(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toBool(dynargs[1]));
                break;
            case 1822205084:
                complete_quest(haxe.lang.Runtime.toString(dynargs[0]));
                break;
            case 1496804282:
                acceptQuest(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toDouble(dynargs[1]));
                break;
            case 592509453:
                return is_tutor_quest_finished();
            case 1453306548:
                return is_quest_done(haxe.lang.Runtime.toString(dynargs[0]));
            case 294515422:
                return get_all_expired(haxe.lang.Runtime.toDouble(dynargs[0]));
            case 453230067:
                delete_all_expired(haxe.lang.Runtime.toDouble(dynargs[0]));
                break;
            case 1598561361:
                delete_expired(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toDouble(dynargs[1]));
                break;
            case 1649051827:
                return is_quest_expired(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toDouble(dynargs[1]));
            case 118211563:
                return is_quest_complete(haxe.lang.Runtime.toString(dynargs[0]));
            case 1331396761:
                return is_quest_accepted(haxe.lang.Runtime.toString(dynargs[0]));
            case 1145122959:
                quest_make_ready(haxe.lang.Runtime.toString(dynargs[0]));
                break;
            case 1706379137:
                fail_quest(haxe.lang.Runtime.toString(dynargs[0]));
                break;
            case 1368829153:
                set_game_value(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toDouble(dynargs[1]));
                break;
            case 829867117:
                return get_game_value(haxe.lang.Runtime.toString(dynargs[0]));
            case 2027181599:
                reset_game_values();
                break;
            default:
                return base.__hx_invokeField(@field, hash, dynargs);
            }
            return null;
        }
        /// <summary>
        /// Adds questTemp to the reflected field names before the base class adds its own; methods
        /// are not listed.
        /// </summary>
        public override void __hx_getFields(haxe.root.Array<object> baseArr) {
            baseArr.push("questTemp");
            base.__hx_getFields(baseArr);
        }
    }
}
