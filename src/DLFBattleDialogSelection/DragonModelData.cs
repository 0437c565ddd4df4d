/*
 * Read-only adapter that exposes a battle dragon through IBattleDragonElementData. Id, level,
 * name, HP and rank are read from the battle model on every access. Type name, elements and icon
 * come from the definition captured at construction.
 */
using System;

namespace DLFBattleDialogSelection {
	public class DragonModelData: DLFBattleDragonElementMediator.IBattleDragonElementData
	{
		private readonly DLFBattleDragonModel mBattleDragon;
		private readonly DragonDefinition mDef;
		private readonly string mTeamId;
		
		public DragonModelData(DLFBattleDragonModel _bDragon, string _TeamId)
		{
			mBattleDragon = _bDragon;
			mTeamId = _TeamId;
			// The definition reference is copied once, so reassigning mDragonDef on the battle
			// model later does not change Def, Type, Elements or Icon.
			mDef = _bDragon.mDragonDef;
		}
		
		public DragonDefinition Def
		{
			get { return mDef; }
		}
		
		public string TeamId
		{
			get { return mTeamId; }
		}
		
		public string Id
		{
			get { return mBattleDragon.id; }
		}
		
		public int Level
		{
			get { return mBattleDragon.level; }
		}
		
		public string Name
		{
			get { return mBattleDragon.Dragonname; }
		}
		
		public string Type
		{
			get { return mDef.Name; }
		}
		public int CurHP
		{
			get { return mBattleDragon.CurHP; }
		}
		public int Rank
		{
			get { return mBattleDragon.rang; }
		} 
		public int MaxHP
		{
			get{ return mBattleDragon.max_hp;}
		} 
		public int Elements
		{
			get { return mDef.ElementTypes; }
		}
		
		public string Icon
		{
			get { return mDef.IconId; }
		}

	}
}
