/*
 * Runs a dragon "library" feature: dragons collect wisdom points by buying or receiving books and
 * spend them on random upgrade rolls for named parameters. Each action has a validating can*
 * method that throws a wrapped Error with a code string. The matching action method calls its
 * check first, then changes state in the global context's storage, charges through the market and
 * logs to the tracker. Book counters, per-dragon upgrade records and the tutorial flag all live in
 * storage. Balance values come from the defs tree, and the tutorial flag changes how the first
 * roll is checked and charged.
 */
namespace mimevel.modules {
    public class Library : haxe.lang.HxObject {
        #region constructor
        /// <summary>
        /// Creates an instance without running the initializing constructor body; the parameterless
        /// constructor below is the one that runs it.
        /// </summary>
        public Library(haxe.lang.EmptyObject empty) {
        }

        public Library() {
            __hx_ctor_mimevel_modules_Library(this);
        }

        /// <summary>
        /// Holds the constructor body; there are no fields to set up, so it does nothing.
        /// </summary>
        public static void __hx_ctor_mimevel_modules_Library(mimevel.modules.Library __hx_this) {}
        #endregion


        #region methods
        public virtual void testCall() { }
        
        
        /// <summary>
        /// Marks the tutorial as done; from then on isTutorInProgress returns false, because it
        /// only matches the exact value "Started".
        /// </summary>
        public virtual void finishTutorial() {
            haxe.root.globals.context.storage.set_property("library.TutorialProgress", "Finished");
        }
        
        
        /// <summary>
        /// While this flag is "Started", canRollUpgrade skips the resource check and rollUpgrade
        /// charges a zero cost, then calls finishTutorial.
        /// </summary>
        public virtual void startTutorial() {
            haxe.root.globals.context.storage.set_property("library.TutorialProgress", "Started");
        }
        
        
        /// <summary>
        /// True only when the stored tutorial value, turned into a string, equals "Started";
        /// "Finished" or any other value gives false.
        /// </summary>
        public virtual bool isTutorInProgress() {
            return global::System.String.Equals(global::haxe.lang.Runtime.toString(haxe.root.globals.context.storage.getProperty("library.TutorialProgress", true)), "Started");
        }
        
        
        /// <summary>
        /// Returns nothing and signals failure only by throwing, with codes "dragon_not_found",
        /// "dragon_wrong_level" or "dragon_is_busy", in that order. The existence check must come
        /// first, because the level step below reads the dragon record.
        /// </summary>
        public virtual void canUpgradeDragon(object arguments) {
            object options_def = this.getOptionsDef();
            // The dragon id is read as a number from the loosely typed arguments object and cast
            // to int; the other checks and actions read it the same way.
            int dragonId = ((int) (global::haxe.lang.Runtime.getField_f(arguments, "DragonId", 378231022, true)) );
            if (!haxe.root.globals.context.storage.has_property(global::haxe.lang.Runtime.concat("map.dragons.", global::haxe.lang.Runtime.toString(dragonId)))) {
                haxe.root.Error error = new haxe.root.Error(global::haxe.lang.Runtime.concat("Not found dragon with id ", global::haxe.lang.Runtime.toString(dragonId)), "dragon_not_found");
                throw global::haxe.lang.HaxeException.wrap(error);
            }
            
            // The level is derived from the dragon's feed_counter divided by the shared
            // feeds_per_level, both read as numbers and divided as doubles.
            double feed_progress = ( ((double) (((int) (global::haxe.lang.Runtime.getField_f(haxe.root.globals.context.storage.getProperty(global::haxe.lang.Runtime.concat("map.dragons.", global::haxe.lang.Runtime.toString(dragonId)), true), "feed_counter", 616977883, true)) )) ) / ((double) (global::haxe.lang.Runtime.toInt(haxe.root.globals.context.defs.searchProperty(new haxe.root.Array<object>(new object[]{"common_data", "dragons", "feeds_per_level"})))) ) );
            // This is 10 to the power 2, which is 100, so the next line rounds the progress to two
            // decimal places.
            double feed_step = global::System.Math.Pow(((double) (10) ), ((double) (2) ));
            // Progress is rounded to two decimals, then truncated by the int cast, then increased
            // by one. For example, 25 feeds at 10 per level gives 2.5, then round(250)/100 = 2.5,
            // truncated to 2, so the level is 3. A value of 0.999 rounds up to 1.0 and yields
            // level 2.
            int dragon_level = ( ((int) (haxe.root.Math.round(feed_progress * feed_step) / feed_step) ) + 1 );
            // Dragons below the options' min_level are rejected. The message includes the dragon
            // id, its computed level and the required minimum.
            if (global::haxe.lang.Runtime.compare(dragon_level, ((int) (global::haxe.lang.Runtime.getField_f(options_def, "min_level", 318629847, true)) )) < 0) {
                haxe.root.Error error = new haxe.root.Error(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Dragon level is too low ", global::haxe.lang.Runtime.toString(dragonId)), " "), global::haxe.lang.Runtime.toString(dragon_level)), ", min_level:"), global::haxe.lang.Runtime.toString(((int) (global::haxe.lang.Runtime.getField_f(options_def, "min_level", 318629847, true)) ))), "dragon_wrong_level");
                throw global::haxe.lang.HaxeException.wrap(error);
            }
            
            // A dragon that has an ".activity" entry under its record counts as busy and cannot be
            // upgraded.
            if (haxe.root.globals.context.storage.has_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.dragons.", global::haxe.lang.Runtime.toString(dragonId)), ".activity"))) {
                haxe.root.Error error = new haxe.root.Error(global::haxe.lang.Runtime.concat("Dragon is busy ", global::haxe.lang.Runtime.toString(dragonId)), "dragon_is_busy");
                throw global::haxe.lang.HaxeException.wrap(error);
            }
            
        }
        
        
        /// <summary>
        /// Runs the dragon checks and the wisdom point room check first, because buyBook uses the
        /// book at once. It then applies the daily purchase limit and the resource check. It does
        /// not check Stored, since buyBook adds the copy before using it.
        /// </summary>
        public virtual void canBuyBook(object arguments) {
            this.canUpgradeDragon(arguments);
            this.canReceiveWisdomPoints(arguments);
            string bookType = global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(arguments, "BookType", 2083465123, true));
            object bookInfo = this.getBookInfo(bookType);
            object bookDef = this.getBookDef(bookType);
            object cost = global::haxe.lang.Runtime.getField(bookDef, "cost", 1103412813, true);
            // The daily limit applies only while the book type's buying cooldown is on. With
            // max_for_day 3 and BoughtToday 3 during an active cooldown, this throws
            // "limit_reached". Once the cooldown is off, the purchase goes through and buyBook
            // resets the counter.
            if (global::mimevel.modules.CommonTypes.cooldownIsOn(global::haxe.lang.Runtime.getField(this.getBookInfo(bookType), "BuyingCooldown", 1389523271, true)) && (global::haxe.lang.Runtime.compare(((int) (global::haxe.lang.Runtime.getField_f(bookInfo, "BoughtToday", 1924415862, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(bookDef, "max_for_day", 733782795, true)) )) >= 0) ) {
                haxe.root.Error error = new haxe.root.Error(global::haxe.lang.Runtime.concat("Cant buy more books of type ", global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(arguments, "BookType", 2083465123, true))), "limit_reached");
                throw global::haxe.lang.HaxeException.wrap(error);
            }
            
            // The book definition's cost object is checked against the player's resources; the
            // message appends the book type and the cost as a string.
            if (!haxe.root.globals.context.player.have_resources(cost)) {
                haxe.root.Error error = new haxe.root.Error(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Resources is not enough: ", bookType), " "), global::haxe.root.Std.@string(cost)), "not_enough_resources");
                throw global::haxe.lang.HaxeException.wrap(error);
            }
            
        }
        
        
        /// <summary>
        /// Purchases one book and applies it straight away. It validates with canBuyBook, charges
        /// through the market, then updates the counters and starts a new cooldown window if
        /// needed. Finally it saves the book record, logs the purchase, and calls useBook with the
        /// same arguments.
        /// </summary>
        public virtual void buyBook(object arguments) {
            this.canBuyBook(arguments);
            string bookType = global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(arguments, "BookType", 2083465123, true));
            object bookInfo = this.getBookInfo(bookType);
            object bookDef = this.getBookDef(bookType);
            object cost = global::haxe.lang.Runtime.getField(bookDef, "cost", 1103412813, true);
            // The reason array built from the book type goes to the market along with the cost, so
            // the charge is tied to this purchase.
            haxe.root.Array<object> reason = global::mimevel.modules._Reason.Reason_Impl_.CreateBuy(bookType);
            haxe.root.globals.context.market.buy(bookType, cost, reason, new haxe.lang.Null<bool>(true, true));
            // Stored goes up by one before useBook runs; useBook's check throws
            // "not_enough_resources" when Stored is zero or less.
            global::haxe.lang.Runtime.setField_f(bookInfo, "Stored", 1137689987, ((double) (((int) (global::haxe.lang.Runtime.getField_f(bookInfo, "Stored", 1137689987, true)) ) + 1) ));
            
            // When no cooldown is active, a new window starts. BoughtToday is reset to 0 and a
            // fresh cooldown is built from cooldown_duration. The increment below then makes this
            // purchase the first of the new window.
            if (!global::mimevel.modules.CommonTypes.cooldownIsOn(global::haxe.lang.Runtime.getField(this.getBookInfo(bookType), "BuyingCooldown", 1389523271, true))) {
                global::haxe.lang.Runtime.setField_f(bookInfo, "BoughtToday", 1924415862, ((double) (0) ));
                global::haxe.lang.Runtime.setField(bookInfo, "BuyingCooldown", 1389523271, global::mimevel.modules.CommonTypes.createCooldown(global::haxe.lang.Runtime.getField_f(bookDef, "cooldown_duration", 1629384104, true)));
            }
            
            // Counts this purchase toward max_for_day; for example, 0 after a reset becomes 1.
            global::haxe.lang.Runtime.setField_f(bookInfo, "BoughtToday", 1924415862, ((double) (((int) (global::haxe.lang.Runtime.getField_f(bookInfo, "BoughtToday", 1924415862, true)) ) + 1) ));
            // Must be saved before useBook. useBook reads the book record again through
            // getBookInfo, so without this write it would not see the added copy and would throw.
            this.setBookInfo(bookType, bookInfo);
            // The tracker gets the book type, the cost and a summary of the dragon built by
            // getDragonInfo.
            haxe.root.globals.context.tracker.logLibrary_BoughtBook(bookType, cost, this.getDragonInfo(((int) (global::haxe.lang.Runtime.getField_f(arguments, "DragonId", 378231022, true)) )));
            // useBook re-runs the wisdom point check and then removes the copy added above, so
            // after a successful purchase Stored ends where it began.
            this.useBook(arguments);
        }
        
        
        /// <summary>
        /// Adds one stored copy for each entry in bookTypes. It does no eligibility or resource
        /// checks and charges nothing. An empty array changes nothing.
        /// </summary>
        public virtual void applyBooksReward(haxe.root.Array<object> bookTypes) {
            {
                int index = 0;
                int count = bookTypes.length;
                while (((index < count))) {
                    string bookType = global::haxe.lang.Runtime.toString(bookTypes[index]);
                    index = (index + 1);
                    // The record is read again on every pass and saved at the end of the pass. A
                    // type listed twice, as in ["a","a"], therefore gains two copies.
                    object bookInfo = this.getBookInfo(bookType);
                    global::haxe.lang.Runtime.setField_f(bookInfo, "Stored", 1137689987, ((double) (((int) (global::haxe.lang.Runtime.getField_f(bookInfo, "Stored", 1137689987, true)) ) + 1) ));
                    
                    this.setBookInfo(bookType, bookInfo);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Builds a small summary object for the tracker: the dragon's type_id string plus its
        /// current levels for "library_upgrade_attack" and "library_upgrade_health". Throws
        /// "dragon_not_found" through getUpgrade if the dragon is missing.
        /// </summary>
        public virtual object getDragonInfo(int dragonId) {
            object result = null;
            string type_id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(haxe.root.globals.context.storage.getProperty(global::haxe.lang.Runtime.concat("map.dragons.", global::haxe.lang.Runtime.toString(dragonId)), true), "type_id", 2027188096, true));
            // A parameter with no stored record reads as level 0, because getUpgrade returns a
            // zero default.
            int upgrade = ((int) (global::haxe.lang.Runtime.getField_f(this.getUpgrade(dragonId, "library_upgrade_attack"), "Level", 93357412, true)) );
            int upgrade1 = ((int) (global::haxe.lang.Runtime.getField_f(this.getUpgrade(dragonId, "library_upgrade_health"), "Level", 93357412, true)) );
            result = new haxe.lang.DynamicObject(new int[]{1607102995}, new object[]{type_id}, new int[]{1611660232, 2097555612}, new double[]{upgrade, upgrade1});
            return result;
        }
        
        
        /// <summary>
        /// Throws "limit_reached" when the parameter has no next level defined, or when the dragon
        /// already holds at least the next level's wisdom_points_cost. Points can therefore be
        /// collected only while below that cost.
        /// </summary>
        public virtual void canReceiveWisdomPoints(object arguments) {
            string parameter = global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(arguments, "Parameter", 1786975625, true));
            object upgrade = this.getUpgrade(((int) (global::haxe.lang.Runtime.getField_f(arguments, "DragonId", 378231022, true)) ), parameter);
            object parameter_def = this.getParameterDef(parameter);
            int next_level = ((int) (((int) (global::haxe.lang.Runtime.getField_f(upgrade, "Level", 93357412, true)) )) ) + 1;
            object levels_def = global::haxe.lang.Runtime.getField(parameter_def, "levels", 609205871, true);
            // Levels are keyed by their number as a string. With Level 4 stored, this looks for
            // key "5"; if it is absent, the parameter is at its top level.
            if (!global::haxe.root.Reflect.hasField(levels_def, global::haxe.root.Std.@string(next_level))) {
                haxe.root.Error error = new haxe.root.Error(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Max level ", global::haxe.lang.Runtime.toString(((int) (global::haxe.lang.Runtime.getField_f(upgrade, "Level", 93357412, true)) ))), " reached for "), parameter), "limit_reached");
                throw global::haxe.lang.HaxeException.wrap(error);
            }
            
            object level_def = global::haxe.root.Reflect.field(levels_def, global::haxe.root.Std.@string(next_level));
            // For example, with a next-level cost of 100, a dragon holding 100 points cannot
            // receive more until it rolls, which resets the points to 0.
            if (global::haxe.lang.Runtime.compare(((int) (global::haxe.lang.Runtime.getField_f(upgrade, "WisdomPoints", 676245028, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(level_def, "wisdom_points_cost", 325876139, true)) )) >= 0) {
                haxe.root.Error error = new haxe.root.Error(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Max wisdom points ", global::haxe.lang.Runtime.toString(((int) (global::haxe.lang.Runtime.getField_f(upgrade, "WisdomPoints", 676245028, true)) ))), " reached for "), parameter), "limit_reached");
                throw global::haxe.lang.HaxeException.wrap(error);
            }
            
        }
        
        
        /// <summary>
        /// Requires room for wisdom points and at least one stored copy of the book type; otherwise
        /// it throws "not_enough_resources".
        /// </summary>
        public virtual void canUseBook(object arguments) {
            this.canReceiveWisdomPoints(arguments);
            object bookInfo = this.getBookInfo(global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(arguments, "BookType", 2083465123, true)));
            if (global::haxe.lang.Runtime.compare(((int) (global::haxe.lang.Runtime.getField_f(bookInfo, "Stored", 1137689987, true)) ), 0) <= 0) {
                haxe.root.Error error = new haxe.root.Error(global::haxe.lang.Runtime.concat("Not enough books of type ", global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(arguments, "BookType", 2083465123, true))), "not_enough_resources");
                throw global::haxe.lang.HaxeException.wrap(error);
            }
            
        }
        
        
        /// <summary>
        /// Spends one stored book to add its wisdom_points to the dragon's upgrade record for the
        /// given parameter. Points are capped at the next level's wisdom_points_cost. The method
        /// then saves both records and logs the points the book grants.
        /// </summary>
        public virtual void useBook(object arguments) {
            this.canUseBook(arguments);
            string book_type = global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(arguments, "BookType", 2083465123, true));
            object book_info = this.getBookInfo(book_type);
            int dragonId = ((int) (global::haxe.lang.Runtime.getField_f(arguments, "DragonId", 378231022, true)) );
            string parameter = global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(arguments, "Parameter", 1786975625, true));
            object upgrade = this.getUpgrade(dragonId, parameter);
            object parameter_def = this.getParameterDef(parameter);
            // next_level exists in the definition, because canUseBook, through
            // canReceiveWisdomPoints, has already checked it.
            int next_level = ((int) (((int) (global::haxe.lang.Runtime.getField_f(upgrade, "Level", 93357412, true)) )) ) + 1;
            object book_def = this.getBookDef(book_type);
            // Removes one copy; canUseBook ensured Stored was at least 1, so this never goes below
            // zero here.
            global::haxe.lang.Runtime.setField_f(book_info, "Stored", 1137689987, ((double) (((int) (global::haxe.lang.Runtime.getField_f(book_info, "Stored", 1137689987, true)) ) - 1) ));
            
            // New total is current points plus the book's value, before any cap.
            int wisdom_points = ((int) (global::haxe.lang.Runtime.getField_f(upgrade, "WisdomPoints", 676245028, true)) ) + ((int) (global::haxe.lang.Runtime.getField_f(book_def, "wisdom_points", 466325729, true)) );
            global::haxe.lang.Runtime.setField_f(upgrade, "WisdomPoints", 676245028, ((double) (wisdom_points) ));
            
            object level_def = global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(parameter_def, "levels", 609205871, true), global::haxe.root.Std.@string(next_level));
            int wisdom_points_cost = ((int) (global::haxe.lang.Runtime.getField_f(level_def, "wisdom_points_cost", 325876139, true)) );
            // Caps the total at the next level's cost. For example, 80 held plus 30 from a book
            // gives 110, which is capped to 100 when the cost is 100; any excess is lost.
            if (global::haxe.lang.Runtime.compare(wisdom_points, wisdom_points_cost) > 0) {
                global::haxe.lang.Runtime.setField_f(upgrade, "WisdomPoints", 676245028, ((double) (wisdom_points_cost) ));
            }
            
            // The book record and the upgrade record are saved under separate keys; both writes
            // are needed for the change to persist.
            this.setBookInfo(book_type, book_info);
            this.setUpgrade(dragonId, parameter, upgrade);
            // The logged amount is the book's full wisdom_points, even when the cap kept less.
            haxe.root.globals.context.tracker.logLibrary_ReceiveWisdomPoints(book_type, ((int) (global::haxe.lang.Runtime.getField_f(book_def, "wisdom_points", 466325729, true)) ));
        }
        
        
        /// <summary>
        /// Validates a roll for the dragon's parameter at the chosen Quality. The next level must
        /// exist, and the dragon must hold at least that level's wisdom_points_cost, or this throws
        /// "not_enough_wisdom_points". Outside the tutorial, the player must also afford the
        /// quality's cost.
        /// </summary>
        public virtual void canRollUpgrade(object arguments) {
            string parameter = global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(arguments, "Parameter", 1786975625, true));
            object upgrade = this.getUpgrade(((int) (global::haxe.lang.Runtime.getField_f(arguments, "DragonId", 378231022, true)) ), parameter);
            object parameter_def = this.getParameterDef(parameter);
            int upgrade_level = ((int) (global::haxe.lang.Runtime.getField_f(upgrade, "Level", 93357412, true)) );
            int next_level = upgrade_level + 1;
            this.getSafeLevel(parameter_def, upgrade_level);
            object levels_def = global::haxe.lang.Runtime.getField(parameter_def, "levels", 609205871, true);
            // Reaching the top defined level stops rolls with "limit_reached", just as it stops
            // collecting points.
            if (!global::haxe.root.Reflect.hasField(levels_def, global::haxe.root.Std.@string(next_level))) {
                haxe.root.Error error = new haxe.root.Error(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Max level ", global::haxe.lang.Runtime.toString(upgrade_level)), " reached for "), parameter), "limit_reached");
                throw global::haxe.lang.HaxeException.wrap(error);
            }
            
            object level_def = global::haxe.root.Reflect.field(levels_def, global::haxe.root.Std.@string(next_level));
            int required_wisdom_points = ((int) (global::haxe.lang.Runtime.getField_f(level_def, "wisdom_points_cost", 325876139, true)) );
            if (global::haxe.lang.Runtime.compare(((int) (global::haxe.lang.Runtime.getField_f(upgrade, "WisdomPoints", 676245028, true)) ), required_wisdom_points) < 0) {
                haxe.root.Error error = new haxe.root.Error(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Not enough wisdom points:", global::haxe.lang.Runtime.toString(((int) (global::haxe.lang.Runtime.getField_f(upgrade, "WisdomPoints", 676245028, true)) ))), "/"), global::haxe.lang.Runtime.toString(required_wisdom_points)), " for "), parameter), "not_enough_wisdom_points");
                throw global::haxe.lang.HaxeException.wrap(error);
            }
            
            // During the tutorial, the method returns before the quality lookup and the resource
            // check; rollUpgrade then charges a zero cost.
            object isTutorInProgress1 = this.isTutorInProgress();
            if (global::haxe.lang.Runtime.toBool(isTutorInProgress1)) {
                return;
            }
            
            object qualities_def = global::haxe.lang.Runtime.getField(level_def, "qualities", 1926899421, true);
            // The quality is looked up by the Quality argument among the next level's qualities;
            // its cost is what the player must have.
            object quality_def = global::haxe.root.Reflect.field(qualities_def, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(arguments, "Quality", 295513247, true)));
            object cost = global::haxe.lang.Runtime.getField(quality_def, "cost", 1103412813, true);
            if (!haxe.root.globals.context.player.have_resources(cost)) {
                haxe.root.Error error = new haxe.root.Error(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Resources is not enough: ", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(arguments, "Quality", 295513247, true))), " "), global::haxe.root.Std.@string(cost)), "not_enough_resources");
                throw global::haxe.lang.HaxeException.wrap(error);
            }
            
        }
        
        
        /// <summary>
        /// Performs one roll after canRollUpgrade passes. It charges the chosen quality's cost
        /// through the market, then draws a random value. Success raises the level by one; failure
        /// drops it to the safe level. Wisdom points reset to 0 either way, and the record is saved
        /// and logged.
        /// </summary>
        public virtual void rollUpgrade(object arguments) {
            this.canRollUpgrade(arguments);
            int dragonId = ((int) (global::haxe.lang.Runtime.getField_f(arguments, "DragonId", 378231022, true)) );
            string parameter = global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(arguments, "Parameter", 1786975625, true));
            object upgrade = this.getUpgrade(dragonId, parameter);
            object parameter_def = this.getParameterDef(parameter);
            int upgrade_level = ((int) (global::haxe.lang.Runtime.getField_f(upgrade, "Level", 93357412, true)) );
            int next_level = upgrade_level + 1;
            // The fallback level is computed from the current level before any change, so failure
            // can return to the current level itself when that level is marked safe.
            int safe_level = this.getSafeLevel(parameter_def, upgrade_level);
            object level_def = global::haxe.lang.Runtime.getField(parameter_def, "levels", 609205871, true);
            object qualities_def = global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(level_def, global::haxe.root.Std.@string(next_level)), "qualities", 1926899421, true);
            object quality_def = global::haxe.root.Reflect.field(qualities_def, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(arguments, "Quality", 295513247, true)));
            // The chance comes from the quality definition; while the "library_boost" event is
            // active, success_chance_during_event replaces it.
            double upgrade_chance = ((double) (((double) (global::haxe.lang.Runtime.getField_f(quality_def, "success_chance", 256313392, true)) )) );
            object isEventOn = this.eventIsOn();
            if (global::haxe.lang.Runtime.toBool(isEventOn)) {
                upgrade_chance = ((double) (((double) (global::haxe.lang.Runtime.getField_f(quality_def, "success_chance_during_event", 2029606539, true)) )) );
            }
            
            object cost = global::haxe.lang.Runtime.getField(quality_def, "cost", 1103412813, true);
            // The tutorial roll finishes the tutorial and replaces the cost with an object whose
            // two numeric fields are 0, so the market is still called but charges nothing.
            object isTutorInProgress1 = this.isTutorInProgress();
            if (global::haxe.lang.Runtime.toBool(isTutorInProgress1)) {
                this.finishTutorial();
                cost = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{1048915087, 1448398843}, new double[]{0, 0});
            }
            
            haxe.root.Array<object> reason = global::mimevel.modules._Reason.Reason_Impl_.CreateBuy(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(arguments, "Quality", 295513247, true)));
            // The Quality name is used both as the purchase item and in the reason passed to the
            // market.
            haxe.root.globals.context.market.buy(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(arguments, "Quality", 295513247, true)), cost, reason, new haxe.lang.Null<bool>(true, true));
            // The roll succeeds when the drawn random value is below the chance. For example, a
            // chance of 0.3 succeeds on a draw of 0.25 and fails on 0.3.
            bool success = ((double) (haxe.root.globals.context.random.get_random()) ) < upgrade_chance;
            if (global::haxe.lang.Runtime.toBool(success)) {
                global::haxe.lang.Runtime.setField_f(upgrade, "Level", 93357412, ((double) (next_level) ));
            } else {
                // On failure the level falls to the highest safe level at or below the current
                // one. For example, at level 4 with level 2 marked safe, a failure sets the level
                // to 2; with no safe level, it sets 0.
                global::haxe.lang.Runtime.setField_f(upgrade, "Level", 93357412, ((double) (safe_level) ));
            }
            
            // Points are used up by every roll, successful or not, so the next attempt needs a
            // full cost again.
            global::haxe.lang.Runtime.setField_f(upgrade, "WisdomPoints", 676245028, ((double) (0) ));
            this.setUpgrade(dragonId, parameter, upgrade);
            // Logs the cost actually charged (zero during the tutorial), the outcome, the
            // resulting level and the dragon summary.
            haxe.root.globals.context.tracker.logLibrary_RollUpgrade(cost, success, ((int) (global::haxe.lang.Runtime.getField_f(upgrade, "Level", 93357412, true)) ), this.getDragonInfo(dragonId));
        }
        
        
        /// <summary>
        /// Returns a multiplier of 1 plus the upgrade_value defined for a level of the parameter.
        /// It reads from a supplied upgrades object rather than from storage. When upgrade_level
        /// has no value, the level stored in that object's record for the parameter is used.
        /// </summary>
        public virtual double calculateParameterModifier(object library_upgrades, string parameter, haxe.lang.Null<int> upgrade_level) {
            // A null upgrades object or one without this parameter gives a neutral multiplier of
            // exactly 1.
            if (( ((library_upgrades == null)) || !(global::haxe.root.Reflect.hasField(library_upgrades, parameter)) )) {
                return ((double) (1) );
            }
            
            object upgrade = global::haxe.root.Reflect.field(library_upgrades, parameter);
            object parameter_def = this.getParameterDef(parameter);
            if (!(upgrade_level.hasValue)) {
                upgrade_level = new haxe.lang.Null<int>(((int) (global::haxe.lang.Runtime.getField_f(upgrade, "Level", 93357412, true)) ), true);
            }
            
            // For example, upgrade_value 0.15 at the selected level gives 1.15. The level is
            // looked up as its string key in the parameter's levels.
            double result = ((double) (1) ) + ((double) (((double) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(parameter_def, "levels", 609205871, true), global::haxe.root.Std.@string(upgrade_level.@value)), "upgrade_value", 2049235022, true)) )) );
            return result;
        }
        
        
        /// <summary>
        /// Takes the upgrades object, Parameter and GradeLevel from the arguments. It always passes
        /// GradeLevel as a value, so the level stored in the upgrades object is not used on this
        /// path.
        /// </summary>
        public virtual double calculateParameterModifierQuery(object arguments) {
            object library_upgrades = global::haxe.lang.Runtime.getField(arguments, "LibraryUpgrades", 2051158610, true);
            string parameter = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(arguments, "Parameter", 1786975625, true));
            int upgrade_level = ((int) (global::haxe.lang.Runtime.getField_f(arguments, "GradeLevel", 373528909, true)) );
            return this.calculateParameterModifier(library_upgrades, parameter, new haxe.lang.Null<int>(upgrade_level, true));
        }
        
        
        /// <summary>
        /// Walks the level keys of a parameter definition from highest to lowest. It returns the
        /// first key that is at or below currentLevel and whose definition has is_safe set. If none
        /// match, it returns 0.
        /// </summary>
        public virtual int getSafeLevel(object upgradeDef, int currentLevel) {
            haxe.root.Array<object> keys = global::haxe.root._DynamicMapBase.DynamicMapBase_Impl_.orderedDescendingIntKeys<object, object>(global::haxe.lang.Runtime.getField(upgradeDef, "levels", 609205871, true));
            {
                int index = 0;
                while (((index < ((int) (keys.length) )))) {
                    string key = global::haxe.lang.Runtime.toString(keys[index]);
                    index = (index + 1);
                    // Keys above the current level are skipped, so a failed roll can never raise
                    // the level.
                    if (global::haxe.root.Std.parseInt(key).@value > currentLevel) {
                        continue;
                    }
                    
                    // For example, with keys 5 to 1, currentLevel 4 and only level 2 safe: 5 is
                    // skipped, 4 and 3 are not safe, and 2 is returned.
                    if (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(upgradeDef, "levels", 609205871, true), key), "is_safe", 146197762, true))) {
                        return ((int) (global::haxe.root.Std.parseInt(key).@value) );
                    }
                    
                }
                
            }
            
            return 0;
        }
        
        
        /// <summary>
        /// Returns the dragon's stored upgrade record for the parameter. If the dragon exists but
        /// has no record, it returns a new object with Level and WisdomPoints at 0. That default is
        /// not stored until setUpgrade is called. Throws "dragon_not_found" when the dragon record
        /// is absent.
        /// </summary>
        public virtual object getUpgrade(int dragonId, string parameter) {
            if (!haxe.root.globals.context.storage.has_property(global::haxe.lang.Runtime.concat("map.dragons.", global::haxe.lang.Runtime.toString(dragonId)))) {
                haxe.root.Error error = new haxe.root.Error(global::haxe.lang.Runtime.concat("Not found dragon with id ", global::haxe.lang.Runtime.toString(dragonId)), "dragon_not_found");
                throw global::haxe.lang.HaxeException.wrap(error);
            }
            
            haxe.root.globals.context.storage.getProperty(global::haxe.lang.Runtime.concat("map.dragons.", global::haxe.lang.Runtime.toString(dragonId)), true);
            // The record path is the dragon key followed by ".LibraryUpgrades." and the parameter
            // name.
            if (haxe.root.globals.context.storage.has_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.dragons.", global::haxe.lang.Runtime.toString(dragonId)), ".LibraryUpgrades."), parameter))) {
                return haxe.root.globals.context.storage.getProperty(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.dragons.", global::haxe.lang.Runtime.toString(dragonId)), ".LibraryUpgrades."), parameter), true);
            }
            
            return new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{93357412, 676245028}, new double[]{0, 0});
        }
        
        
        /// <summary>
        /// Writes the whole upgrade record back to storage, replacing whatever was stored under
        /// that dragon and parameter.
        /// </summary>
        public virtual void setUpgrade(int dragonId, string parameter, object upgrade) {
            haxe.root.globals.context.storage.set_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.dragons.", global::haxe.lang.Runtime.toString(dragonId)), ".LibraryUpgrades."), parameter), upgrade);
        }
        
        
        /// <summary>
        /// Returns the stored counters for a book type. If none exist, it returns a default with
        /// Stored and BoughtToday at 0 and a BuyingCooldown built from the current execution time.
        /// The default is saved only when setBookInfo is later called.
        /// </summary>
        public virtual object getBookInfo(string bookType) {
            if (haxe.root.globals.context.storage.has_property(global::haxe.lang.Runtime.concat("library.Books.", bookType))) {
                return haxe.root.globals.context.storage.getProperty(global::haxe.lang.Runtime.concat("library.Books.", bookType), true);
            }
            
            object buyingCooldown = null;
            double time = this.getTime();
            // The cooldown object holds the current time and a zero; its meaning is read by
            // CommonTypes.cooldownIsOn.
            buyingCooldown = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{1523525877, 1849674612}, new double[]{time, 0});
            return new haxe.lang.DynamicObject(new int[]{1389523271}, new object[]{buyingCooldown}, new int[]{1137689987, 1924415862}, new double[]{0, 0});
        }
        
        
        /// <summary>
        /// Writes the whole book record under "library.Books.&lt;type&gt;", replacing the previous
        /// one.
        /// </summary>
        public virtual void setBookInfo(string bookType, object bookInfo) {
            haxe.root.globals.context.storage.set_property(global::haxe.lang.Runtime.concat("library.Books.", bookType), bookInfo);
        }
        
        
        public virtual object getBookDef(string bookType) {
            // Looks up the book's definition under library_upgrades.books by type. Fields read
            // from it include cost, max_for_day, cooldown_duration and wisdom_points.
            return global::mimevel.modules.CopyObject.copyObject<object>(haxe.root.globals.context.defs.searchProperty(new haxe.root.Array<object>(new object[]{"library_upgrades", "books", bookType})));
        }
        
        
        public virtual object getParameterDef(string parameter) {
            // The parameter definition holds a levels map keyed by level number as a string. Each
            // level has wisdom_points_cost, qualities, upgrade_value and is_safe.
            return global::mimevel.modules.CopyObject.copyObject<object>(haxe.root.globals.context.defs.searchProperty(new haxe.root.Array<object>(new object[]{"library_upgrades", "parameters", parameter})));
        }
        
        
        public virtual object getOptionsDef() {
            // The library options come from one fixed path; canUpgradeDragon reads min_level from
            // them.
            return global::mimevel.modules.CopyObject.copyObject<object>(haxe.root.globals.context.defs.searchProperty(new haxe.root.Array<object>(new object[]{"library_upgrades", "library_options"})));
        }
        
        
        /// <summary>
        /// Asks the event manager whether the "library_boost" event is active at the current
        /// execution time; rollUpgrade uses this to pick the event success chance.
        /// </summary>
        public virtual bool eventIsOn() {
            object event_arguments = null;
            double time = this.getTime();
            event_arguments = new haxe.lang.DynamicObject(new int[]{501799892}, new object[]{"library_boost"}, new int[]{936769581}, new double[]{time});
            return haxe.root.globals.context.event_manager.eventIsActive(event_arguments);
        }
        
        
        /// <summary>
        /// Exposes eventIsOn under a query name with the same result.
        /// </summary>
        public virtual bool haveActiveEventQuery() {
            return this.eventIsOn();
        }
        
        
        /// <summary>
        /// Uses the context's execution_time rather than a clock, so every time-based value within
        /// one run shares the same time.
        /// </summary>
        public virtual double getTime() {
            return haxe.root.globals.context.execution_time;
        }
        #endregion


        #region haxe_methods
        /// <summary>
        /// Lets callers fetch a method by name at runtime. It matches on the hash argument and
        /// returns a closure bound to this instance for each library method; any other hash falls
        /// through to the base class lookup.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            switch (hash) {
                case 528448451:
                {
                    return new haxe.lang.Closure(this, "getTime", 528448451);
                }
                
                
                case 554921084:
                {
                    return new haxe.lang.Closure(this, "haveActiveEventQuery", 554921084);
                }
                
                
                case 1959524579:
                {
                    return new haxe.lang.Closure(this, "eventIsOn", 1959524579);
                }
                
                
                case 57411901:
                {
                    return new haxe.lang.Closure(this, "getOptionsDef", 57411901);
                }
                
                
                case 1618100562:
                {
                    return new haxe.lang.Closure(this, "getParameterDef", 1618100562);
                }
                
                
                case 1285436198:
                {
                    return new haxe.lang.Closure(this, "getBookDef", 1285436198);
                }
                
                
                case 1267759865:
                {
                    return new haxe.lang.Closure(this, "setBookInfo", 1267759865);
                }
                
                
                case 1092842477:
                {
                    return new haxe.lang.Closure(this, "getBookInfo", 1092842477);
                }
                
                
                case 907073818:
                {
                    return new haxe.lang.Closure(this, "setUpgrade", 907073818);
                }
                
                
                case 848509606:
                {
                    return new haxe.lang.Closure(this, "getUpgrade", 848509606);
                }
                
                
                case 1997491585:
                {
                    return new haxe.lang.Closure(this, "getSafeLevel", 1997491585);
                }
                
                
                case 270970574:
                {
                    return new haxe.lang.Closure(this, "calculateParameterModifierQuery", 270970574);
                }
                
                
                case 133813722:
                {
                    return new haxe.lang.Closure(this, "calculateParameterModifier", 133813722);
                }
                
                
                case 318311071:
                {
                    return new haxe.lang.Closure(this, "rollUpgrade", 318311071);
                }
                
                
                case 1852016751:
                {
                    return new haxe.lang.Closure(this, "canRollUpgrade", 1852016751);
                }
                
                
                case 1338444816:
                {
                    return new haxe.lang.Closure(this, "useBook", 1338444816);
                }
                
                
                case 2064277984:
                {
                    return new haxe.lang.Closure(this, "canUseBook", 2064277984);
                }
                
                
                case 1505273431:
                {
                    return new haxe.lang.Closure(this, "canReceiveWisdomPoints", 1505273431);
                }
                
                
                case 948910167:
                {
                    return new haxe.lang.Closure(this, "getDragonInfo", 948910167);
                }
                
                
                case 974157931:
                {
                    return new haxe.lang.Closure(this, "applyBooksReward", 974157931);
                }
                
                
                case 174689935:
                {
                    return new haxe.lang.Closure(this, "buyBook", 174689935);
                }
                
                
                case 900523103:
                {
                    return new haxe.lang.Closure(this, "canBuyBook", 900523103);
                }
                
                
                case 1246071199:
                {
                    return new haxe.lang.Closure(this, "canUpgradeDragon", 1246071199);
                }
                
                
                case 1703168830:
                {
                    return new haxe.lang.Closure(this, "isTutorInProgress", 1703168830);
                }
                
                
                case 124842528:
                {
                    return new haxe.lang.Closure(this, "startTutorial", 124842528);
                }
                
                
                case 946575121:
                {
                    return new haxe.lang.Closure(this, "finishTutorial", 946575121);
                }
                
                
                case 1156357648:
                {
                    return new haxe.lang.Closure(this, "testCall", 1156357648);
                }
                
                
                default:
                {
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Calls a method by hash with loosely typed arguments. Each argument is converted from
        /// dynargs to the parameter's type: toString for strings and toInt for ids and levels.
        /// Methods that return void break out of the switch and the call returns null; unknown
        /// hashes go to the base class.
        /// </summary>
        public override object __hx_invokeField(string field, int hash, haxe.root.Array dynargs) {
            switch (hash) {
                case 528448451:
                {
                    return this.getTime();
                }
                
                
                case 554921084:
                {
                    return this.haveActiveEventQuery();
                }
                
                
                case 1959524579:
                {
                    return this.eventIsOn();
                }
                
                
                case 57411901:
                {
                    return this.getOptionsDef();
                }
                
                
                case 1618100562:
                {
                    return this.getParameterDef(global::haxe.lang.Runtime.toString(dynargs[0]));
                }
                
                
                case 1285436198:
                {
                    return this.getBookDef(global::haxe.lang.Runtime.toString(dynargs[0]));
                }
                
                
                case 1267759865:
                {
                    this.setBookInfo(global::haxe.lang.Runtime.toString(dynargs[0]), dynargs[1]);
                    break;
                }
                
                
                case 1092842477:
                {
                    return this.getBookInfo(global::haxe.lang.Runtime.toString(dynargs[0]));
                }
                
                
                case 907073818:
                {
                    this.setUpgrade(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), global::haxe.lang.Runtime.toString(dynargs[1]), dynargs[2]);
                    break;
                }
                
                
                case 848509606:
                {
                    return this.getUpgrade(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), global::haxe.lang.Runtime.toString(dynargs[1]));
                }
                
                
                case 1997491585:
                {
                    return this.getSafeLevel(dynargs[0], ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ));
                }
                
                
                case 270970574:
                {
                    return this.calculateParameterModifierQuery(dynargs[0]);
                }
                
                
                case 133813722:
                {
                    // The third argument becomes a nullable int, so a missing level lets
                    // calculateParameterModifier fall back to the level stored in the upgrades
                    // object.
                    return this.calculateParameterModifier(dynargs[0], global::haxe.lang.Runtime.toString(dynargs[1]), global::haxe.lang.Null<object>.ofDynamic<int>(dynargs[2]));
                }
                
                
                case 318311071:
                {
                    this.rollUpgrade(dynargs[0]);
                    break;
                }
                
                
                case 1852016751:
                {
                    this.canRollUpgrade(dynargs[0]);
                    break;
                }
                
                
                case 1338444816:
                {
                    this.useBook(dynargs[0]);
                    break;
                }
                
                
                case 2064277984:
                {
                    this.canUseBook(dynargs[0]);
                    break;
                }
                
                
                case 1505273431:
                {
                    this.canReceiveWisdomPoints(dynargs[0]);
                    break;
                }
                
                
                case 948910167:
                {
                    return this.getDragonInfo(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ));
                }
                
                
                case 974157931:
                {
                    // The first argument must be an array; it is cast to an array of objects
                    // before each entry is turned into a book type string.
                    this.applyBooksReward(((haxe.root.Array<object>) (global::haxe.root.Array<object>.__hx_cast<object>(((haxe.root.Array) (dynargs[0]) ))) ));
                    break;
                }
                
                
                case 174689935:
                {
                    this.buyBook(dynargs[0]);
                    break;
                }
                
                
                case 900523103:
                {
                    this.canBuyBook(dynargs[0]);
                    break;
                }
                
                
                case 1246071199:
                {
                    this.canUpgradeDragon(dynargs[0]);
                    break;
                }
                
                
                case 1703168830:
                {
                    return this.isTutorInProgress();
                }
                
                
                case 124842528:
                {
                    this.startTutorial();
                    break;
                }
                
                
                case 946575121:
                {
                    this.finishTutorial();
                    break;
                }
                
                
                case 1156357648:
                {
                    this.testCall();
                    break;
                }
                
                
                default:
                {
                    return base.__hx_invokeField(field, hash, dynargs);
                }
                
            }
            
            // Reached only by the void cases, which give no value to the dynamic caller.
            return null;
        }
        #endregion

    }
}
