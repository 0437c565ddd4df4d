/*
 * Builds the data for a dialog that shows one dragon's tokens and the blocker that appears when
 * the player cannot use that dragon. Init looks up the DragonDefinition, and almost every property
 * and GetItems read it afterwards, so Init must run before any of them. DragonsID and DragonID
 * drive the left and right paging buttons, and TryFlipToNextDragonID moves DragonID along that
 * list. Whenever the definition or DragonID changes, UpdateBindings re-announces the derived
 * properties so that bound views read them again.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Assets.Scripts.GameData.ViewModels
{
    public class DialogDragonTokenInfoViewModel : ViewModelBase
    {
        /// <summary>
        /// Null until Init runs; every property that dereferences it throws before then.
        /// </summary>
        private DragonDefinition mDragonDefinition;

        private String dragonID;

        public DialogDragonTokenInfoViewModel(Container container, IViewModelFactory factory) : base(container, factory)
        {
        }

        /// <summary>
        /// The ordered list the dialog pages through; the paging properties and GetNextDragonId
        /// read it directly without a null check.
        /// </summary>
        public List<String> DragonsID { get; set; }


        public String DragonID {
            get
            {
                return dragonID;
            }
            set
            {
                // Notifications fire only on a real change, so setting the same id twice causes no
                // refresh. This setter does not reload mDragonDefinition; that happens only in
                // Init.
                if (dragonID != value)
                {
                    dragonID = value;
                    UpdateBindings();
                }
            }
        }

        public void Init(String _dragon_type_id)
        {
            // Replaces the definition outright; the data center returns it by type id.
            mDragonDefinition =  this.Use<IDataCenter>().Definitions.GetDragonDefinition(_dragon_type_id);
              UpdateBindings();

        }

        /// <summary>
        /// Works in three passes: it finds the dragon groups containing this dragon's TypeId, then
        /// the tokens the player already holds for that TypeId, then every token definition aimed
        /// at one of those groups. With _only_map_items_token true, only tokens whose first
        /// condition is MapItem are returned; with false, only tokens without that condition are
        /// returned, so the two calls split the group's tokens between them.
        /// </summary>
        public List<TokenItemData> GetItems(bool _only_map_items_token = false)
        {
            List<TokenItemData> result = new List<TokenItemData>();
            List<string> dragon_groups_ids = new List<string>();
            List<string> dragon_tokens = new List<string>();
            //Собираем список групп драконов, в которые входит текущий дракон
            foreach (string group_id in this.Use<IDataCenter>().Definitions.DragonGroups.Keys)
            {
                if (this.Use<IDataCenter>().Definitions.DragonGroups[group_id].dragonsID.Contains(mDragonDefinition.TypeId))
                    dragon_groups_ids.Add(group_id);
            }

            //Собираем токены текущего дракона
            if (this.Use<IDataCenter>().Tokens.Tokens.ContainsKey(mDragonDefinition.TypeId))
                dragon_tokens.AddRange(this.Use<IDataCenter>().Tokens.Tokens[mDragonDefinition.TypeId]);

            //Собираем токены, которые распространяются на текущего дракона

            foreach (string token_id in this.Use<IDataCenter>().Definitions.Tokens.Keys)
            {
                TokenDefinition td = this.Use<IDataCenter>().Definitions.Tokens[token_id];
                // A token reaches this dragon only through its group, so a token whose group does
                // not contain the dragon is skipped.
                if (dragon_groups_ids.Contains(td.dragonGroupID))
                {
                    if(_only_map_items_token)
                    {
                        TokenConditionDefinition tcd = HasMapItemCondition(td);
                        if (tcd != null)
                        {
                            ObjectDefinition od = this.Use<IDataCenter>().Definitions.GetDefinition<ObjectDefinition>(tcd.targetID);
                            // Arguments in order: how many items of the target type are on the map
                            // now, how many the condition requires, the item's icon, the target
                            // type id, and whether the player already owns this token. For
                            // example, 2 placed against a required 5 gives (2, 5, ...).
                            result.Add(new TokenItemData(GetMapItemsCount(tcd.targetID),tcd.count, od.IconId,tcd.targetID, dragon_tokens.Contains(token_id), TokenInfoElementState.MapItemToken,false));
                        }
                    }
                    else
                    {
                        if (HasMapItemCondition(td) == null)
                            result.Add(new TokenItemData(td.description,GetTokenBonusDescription(td), dragon_tokens.Contains(token_id), (td.description!=null && td.description[0] == '0'), TokenInfoElementState.SimpleToken,false));
                    }
                }
            }

            return result;
        }


        private int GetMapItemsCount(string _item_type)
        {
            // Counts placed instances of the given type through the game objects proxy.
            return this.Use<IDataCenter>().GameObjectsProxy.GetItemsIdByType(_item_type).Count;
        }

        private string GetTokenBonusDescription(TokenDefinition _token)
        {
            TokenBonusDefinition tbd = null;
            // A token whose bonus id has no TokenBonuses entry gets string.Empty rather than an
            // exception.
            this.Use<IDataCenter>().Definitions.TokenBonuses.TryGetValue(_token.BonuseID, out tbd);
            return (tbd == null) ? string.Empty : tbd.description;
        }

        private TokenConditionDefinition HasMapItemCondition(TokenDefinition _token)
        {
            // Only the first condition id is examined; later conditions never make a token count
            // as a map-item token.
            string token_cond_id = (_token.conditionsID.Count>0)?_token.conditionsID[0]:string.Empty;
            TokenConditionDefinition result = null;
          
                //Есть ли у данного токена кондишн MapItem
                Dictionary<string, TokenConditionDefinition> token_conditions = this.Use<IDataCenter>().Definitions.TokenConditions;
                foreach (string id in token_conditions.Keys)
                {
                    TokenConditionDefinition tcd = token_conditions[id];
                    // The key must match and the type must be MapItem, so a matching condition of
                    // another type still yields null.
                    if (id.Equals(token_cond_id) && tcd.type == TokenConditionTypes.MapItem)
                    {
                        result = tcd;
                        break;
                    }
                }
            
            return result;
        }


        private bool HasDragon
        {
            get
            {
                // True when the player has at least one placed object of this dragon's type.
                return this.Use<IDataCenter>().GameObjectsProxy.HasItemOfType(mDragonDefinition.TypeId);
            }
        }

        public bool ShowLeftListButton
        {
            get
            {
                 // IndexOf finds the first occurrence; an absent id gives -1, so the left button
                 // is hidden, and it is also hidden for index 0.
                 return (DragonsID.IndexOf(DragonID) > 0);
            }
        }

        public bool ShowRightListButton
        {
            get
            {
                // For a list of 3 with DragonID at index 2, 3 > 3 is false and the right button is
                // hidden. An absent id gives -1 + 1 = 0, so the button shows on any non-empty
                // list.
                return (DragonsID.Count > DragonsID.IndexOf(DragonID) + 1);
            }
        }


        public DragonDefinition Definition { get { return mDragonDefinition; } }

        public String DialogTitleText{ get { return Locale.Instance.GetString("dialog_dragons_book_title"); } }

        public Boolean IsBlockerVisible {
            // The blocker appears either when the dragon is not owned (buy button) or when it is
            // owned but the player's level is too low (reason text).
            get { return IsBlockerButtonBuyVisible || IsBlockReasonVisible; }
        }

        public Boolean IsBlockerButtonBuyVisible {
            get { return !HasDragon; }
        }


        public Boolean IsBlockReasonVisible {
            get {
                int? dragon_req_level = mDragonDefinition.Restrictions.MinAvailableLevel;
                // Requires ownership as well, so a dragon that is both unowned and level-locked
                // shows only the buy button. For example, with MinAvailableLevel 10, player level
                // 7, and the dragon owned, this is true. A null level never blocks.
                return (dragon_req_level.HasValue && this.Use<IDataCenter>().PlayerModel.Level < dragon_req_level.Value && HasDragon);
            }
        }

        public String BlockerTitleText
        {
            get
            {
                return Locale.Instance.GetString("no_such_dragon_title");
            }
        }

        public String BlockerReasonText
        {
            get
            {
                // When MinAvailableLevel is null, string.Format inserts an empty string in its
                // place.
                return string.Format(Locale.Instance.GetString("level_need"), mDragonDefinition.Restrictions.MinAvailableLevel);
            }
        }

        public String BlockerButtonBuyText {
            get
            {
                string result = string.Empty;
                var cost_def = mDragonDefinition.BuyCost;
                // A price that includes resources produces an empty label. Otherwise the real
                // balance is shown when it is positive and the game balance is shown in all other
                // cases.
                if(cost_def.Resources.IsEmpty())
                {
                    if(cost_def.RealBalance>0)
                    {
                        result = ToolHelper.StringifyValue (cost_def.RealBalance);
                    }
                    else
                    {
                        result = ToolHelper.StringifyValue(cost_def.GameBalance);
                    }
                }
                return result;
            }
        }

        public String BlockerButtonBuyCurrencySprite
        {
            get
            {
                // Picks the icon by the same RealBalance > 0 test, independently of whether
                // BlockerButtonBuyText produced any text.
                return (mDragonDefinition.BuyCost.RealBalance > 0) ? "icon_donate_mini" : "icon_money_mini";
            }
        }

        public String DragonTitle{ get { return mDragonDefinition.Name; } }

        public String TokenCount
        {
            get
            {
                return this.Use<IDataCenter>().Tokens.TokensCount.ToString();
            }
        }

        public String GetPreviewUrl()
        {
            return DragonObjectView.GetPreviewId(mDragonDefinition);
        }

        public void BuyDragon()
        {
            MarketController.I.BuyItem(mDragonDefinition);
        }


        /// <summary>
        /// Covers every property derived from mDragonDefinition or DragonID; a new derived property
        /// needs a line here, or views keep its stale value. Definition and GetItems are not
        /// notified.
        /// </summary>
        private void UpdateBindings()
        {
            PropertyChanged(() => DialogTitleText);
            PropertyChanged(() => BlockerTitleText);
            PropertyChanged(() => BlockerReasonText);
            PropertyChanged(() => TokenCount);
            PropertyChanged(() => DragonTitle);
            PropertyChanged(() => IsBlockerVisible);
            PropertyChanged(() => IsBlockReasonVisible);
            PropertyChanged(() => IsBlockerButtonBuyVisible);
            PropertyChanged(() => BlockerButtonBuyText);
            PropertyChanged(() => BlockerButtonBuyCurrencySprite);
            PropertyChanged(() => ShowLeftListButton);
            PropertyChanged(() => ShowRightListButton);
        }

        /// <summary>
        /// flipDirection true moves forward. When the move would leave either end of the list,
        /// DragonID stays unchanged and false is returned.
        /// </summary>
        public bool TryFlipToNextDragonID(String id, bool flipDirection)
        {
            string newDragonId = GetNextDragonId(id, flipDirection);
            bool success = !String.IsNullOrEmpty(newDragonId);
            if (success)
            {
                DragonID = newDragonId;
            }
            return success;
        }

        private String GetNextDragonId(String id, bool forward)
        {
            int dragonIdIndex = -1;
            for (int i = 0; i < DragonsID.Count; i++)
            {
                // No break, so if an id occurs more than once the index of its last occurrence is
                // used.
                if (DragonsID[i] == id)
                    dragonIdIndex = i;
            }
            // With [a, b, c], id a going backward or id c going forward returns String.Empty,
            // which TryFlipToNextDragonID treats as failure.
            if (dragonIdIndex == 0 && !forward)
            {
                return String.Empty;
            }
            if (dragonIdIndex == DragonsID.Count - 1 && forward)
            {
                return String.Empty;
            }
            
            // With [a, b, c], id b gives c going forward and a going backward.
            return forward
                ? DragonsID[dragonIdIndex + 1]
                : DragonsID[dragonIdIndex - 1];
        }

    }

}
