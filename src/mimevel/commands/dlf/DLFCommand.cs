// DLF commands' common part: a command run with the client's arguments object.
namespace mimevel.commands.dlf
{
	public abstract class DLFCommand : global::haxe.lang.HxObject, global::mimevel.core.ICommand<object>
	{
		public virtual object mimevel_core_ICommand_cast<T_c>()
		{
			return this;
		}

		public abstract void execute(object args);

		protected static string Arg(object args, string name)
		{
			object value = global::haxe.root.Reflect.field(args, name);
			if (value == null)
				global::mimevel.modules.DLFBattles.Fail("missing_field", "args." + name + ": missing required field");
			return global::haxe.lang.Runtime.toString(value);
		}
	}
}
