// Stand-in for the shared logic's missing Guild module: the player's guild, kept at player.guild, and the
// guild service results that change it.
namespace mimevel.modules
{
	public class Guild : global::haxe.lang.HxObject
	{
		public Guild(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public Guild()
		{
		}
		
		
		public virtual bool isInGuild()
		{
			return global::haxe.root.globals.context.storage.has_property("player.guild");
		}
		
		
		public virtual string currentGuildId()
		{
			object id = global::haxe.root.globals.context.storage.getProperty("player.guild.guild_id", false);
			return ( (id == null) ? null : global::haxe.lang.Runtime.toString(id) );
		}
		
		
		/// <summary>
		/// 0 outside a guild.
		/// </summary>
		public virtual int currentGuildLevel()
		{
			return ((int) (global::mimevel.modules.Player.amountAt("player.guild.level")) );
		}
		
		
		public virtual int currentGuildType()
		{
			return ((int) (global::mimevel.modules.Player.amountAt("player.guild.type")) );
		}
		
		
		/// <summary>
		/// The service result describes the guild joined: {guild_id, level, type}.
		/// </summary>
		public virtual void receiveCreateGuild(object result, object client_params, double time)
		{
			this.join(result);
		}
		
		
		public virtual void receiveJoinOpenGuild(object result, object client_params, double time)
		{
			this.join(result);
		}
		
		
		/// <summary>
		/// An accepted invite comes back with the guild joined; a declined one has no guild_id.
		/// </summary>
		public virtual void receiveRespondInvite(object result, object client_params, double time)
		{
			if (global::haxe.root.Reflect.hasField(result, "guild_id"))
			{
				this.join(result);
			}
		}
		
		
		/// <summary>
		/// The answer to someone else's entry request does not change the player's own guild.
		/// </summary>
		public virtual void receiveRespondRequestEntry(object result, object client_params, double time)
		{
		}
		
		
		/// <summary>
		/// The kicked member leaves; the player who kicks stays in the guild.
		/// </summary>
		public virtual void receiveKick(object result, object client_params, double time)
		{
		}
		
		
		public virtual void receiveLeaveGuild(object result, object client_params, double time)
		{
			global::haxe.root.globals.context.storage.set_property("player.guild", null);
		}
		
		
		public virtual void receiveRemoveGuild(object result, object client_params, double time)
		{
			global::haxe.root.globals.context.storage.set_property("player.guild", null);
		}
		
		
		public virtual void join(object result)
		{
			if (( ( result == null ) || ! (global::haxe.root.Reflect.hasField(result, "guild_id")) ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("No guild in the service result", "guild_not_found"));
			}
			
			global::haxe.root.globals.context.storage.set_property("player.guild", global::CopyObject.copyObject<object>(result));
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 1133052916:
				{
					return new global::haxe.lang.Closure(this, "receiveCreateGuild", 1133052916);
				}
				
				case 1655852124:
				{
					return new global::haxe.lang.Closure(this, "receiveJoinOpenGuild", 1655852124);
				}
				
				case 1959352603:
				{
					return new global::haxe.lang.Closure(this, "receiveRespondInvite", 1959352603);
				}
				
				case 1168956277:
				{
					return new global::haxe.lang.Closure(this, "receiveRespondRequestEntry", 1168956277);
				}
				
				case 2054525769:
				{
					return new global::haxe.lang.Closure(this, "receiveKick", 2054525769);
				}
				
				case 1270177023:
				{
					return new global::haxe.lang.Closure(this, "receiveLeaveGuild", 1270177023);
				}
				
				case 406956460:
				{
					return new global::haxe.lang.Closure(this, "receiveRemoveGuild", 406956460);
				}
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}
		
		
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
		{
			switch (hash)
			{
				case 1133052916:
				{
					this.receiveCreateGuild(dynargs[0], dynargs[1], global::haxe.lang.Runtime.toDouble(dynargs[2]));
					break;
				}
				
				case 1655852124:
				{
					this.receiveJoinOpenGuild(dynargs[0], dynargs[1], global::haxe.lang.Runtime.toDouble(dynargs[2]));
					break;
				}
				
				case 1959352603:
				{
					this.receiveRespondInvite(dynargs[0], dynargs[1], global::haxe.lang.Runtime.toDouble(dynargs[2]));
					break;
				}
				
				case 1168956277:
				{
					this.receiveRespondRequestEntry(dynargs[0], dynargs[1], global::haxe.lang.Runtime.toDouble(dynargs[2]));
					break;
				}
				
				case 2054525769:
				{
					this.receiveKick(dynargs[0], dynargs[1], global::haxe.lang.Runtime.toDouble(dynargs[2]));
					break;
				}
				
				case 1270177023:
				{
					this.receiveLeaveGuild(dynargs[0], dynargs[1], global::haxe.lang.Runtime.toDouble(dynargs[2]));
					break;
				}
				
				case 406956460:
				{
					this.receiveRemoveGuild(dynargs[0], dynargs[1], global::haxe.lang.Runtime.toDouble(dynargs[2]));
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
