// The context class: the storage, definitions, environment and the
// game modules that the commands reach through globals.context.
namespace haxe.root
{
	public class Context : global::haxe.lang.HxObject
	{
		public Context(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		/// <summary>
		/// Becomes globals.context before the modules are made, since some of them bind to the
		/// context's parts as they are built.
		/// </summary>
		public Context(object data, object definitions, object groups, global::SharedLogic.IEnvironment env)
		{
			global::haxe.root.globals.context = this;
			this.env = env;
			this.storage = new global::mimevel.core.DataStorage(data);
			this.defs = new global::mimevel.DefGenerator(definitions, groups);
			this.random = new global::mimevel.modules.Random();
			this.tracker = new global::mimevel.modules.Tracker();
			this.event_manager = new global::mimevel.modules.events.EventManager();
			this.actionEffects = new global::mimevel.modules.ActionEffects();
			this.visualEffect = new global::mimevel.modules.VisualEffect();
			this.quest = new global::mimevel.modules.Quest();
			this.market = new global::mimevel.modules.Market();
			this.forge = new global::mimevel.modules.Forge();
			this.tokens = new global::mimevel.modules.Tokens();
			this.inviteGifts = new global::mimevel.modules.InviteGifts();
			this.map = new global::mimevel.modules.Map();
			this.player = new global::mimevel.modules.Player();
		}
		
		
		public global::mimevel.core.DataStorage storage;
		
		public global::mimevel.DefGenerator defs;
		
		public global::SharedLogic.IEnvironment env;
		
		/// <summary>
		/// The time of the command being run, in seconds; checks within one command all read it.
		/// </summary>
		public double execution_time;
		
		public global::mimevel.modules.Map map;
		
		public global::mimevel.modules.Player player;
		
		public global::mimevel.modules.Market market;
		
		public global::mimevel.modules.Forge forge;
		
		public global::mimevel.modules.Tokens tokens;
		
		public global::mimevel.modules.InviteGifts inviteGifts;
		
		public global::mimevel.modules.Quest quest;
		
		public global::mimevel.modules.Tracker tracker;
		
		public global::mimevel.modules.Random random;
		
		public global::mimevel.modules.events.EventManager event_manager;
		
		public global::mimevel.modules.ActionEffects actionEffects;
		
		public global::mimevel.modules.VisualEffect visualEffect;
		
	}
}
