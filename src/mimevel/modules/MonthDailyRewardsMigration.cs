/*
 * Deletes the old daily reward by setting "player.daily_reward" to null. The has_property guard
 * skips the write when the key is absent, so repeated calls do nothing.
 */
using haxe.lang;
using haxe.root;

namespace mimevel.modules {
  public class MonthDailyRewardsMigration : HxObject {
    public MonthDailyRewardsMigration(EmptyObject empty) {}
    public MonthDailyRewardsMigration() { MonthDailyRewardsMigration.__hx_ctor_mimevel_modules_MonthDailyRewardsMigration(this); }
    public static    void __hx_ctor_mimevel_modules_MonthDailyRewardsMigration(mimevel.modules.MonthDailyRewardsMigration  __hx_this) {
    }
    public static    void removeOldDailyReward() {
      if (! (globals.context.storage.has_property("player.daily_reward"))) {
                return;
            }
      globals.context.storage.set_property("player.daily_reward", null);
    }
  }
}


 // namespace mimevel.modules
