/*
 * Lets the player pick a crop for a farm. Init stores the farm and an optional preselected crop
 * type, and cost lookups read the farm definition's CropsCost by type id. TryBuyCrop checks
 * affordability before sending a "plant_crop" action with the farm and type ids and logging a user
 * event.
 */
using System.Collections.Generic;

namespace Assets.Scripts.GameData.ViewModels
{
    public class DialogCropSelectionViewModel : ViewModelBase
    {
        public FarmMapObjectModel Farm { get; private set; }
        public string CropTypeId { get; private set; }

        public DialogCropSelectionViewModel(Container container, IViewModelFactory factory) : base(container, factory)
        {
        }

        private bool CanBayCrop(string typeId)
        {
            // The cast throws if the farm's definition is not a FarmDefinition, and the indexer
            // throws KeyNotFoundException for an unknown type id.
            return this.Use<IDataCenter>().PlayerModel.CanBuy(((FarmDefinition)Farm.Definition).CropsCost[typeId]);
        }

        public string GetEventId(string typeId)
        {
            return string.Format("plant_crop_{0}", typeId);
        }

        public bool TryBuyCrop(string typeId)
        {
            if (CanBayCrop(typeId))
            {
                var actionParams = new Dictionary<string, object> {{"farm_id", Farm.ItemId}, {"type_id", typeId}};
                UnityEngine.Debug.Log("We can and try cropping: " + typeId + " farm id: " + Farm.ItemId);
                // This runs only after the cost check passes; when the player cannot pay, the
                // method only logs and returns false.
                this.Use<ISharedController>().OnAction("plant_crop", actionParams, false);
                UserEventLog.LogEvent(UserEventType.plant_crop, null, typeId);
                UnityEngine.Debug.Log("Cropped into farm: " + typeId + " farm id: " + Farm.ItemId);
                return true;
            }

            UnityEngine.Debug.Log("We CANT crop: " + typeId + " farm id: " + Farm.ItemId);
            
            return false;
        }

        public string CropCostValueType(string typeId)
        {
            // A crop with any positive real-balance amount is reported as costing real balance;
            // otherwise it costs game balance.
            return CropCost(typeId).Get("real_balance") > 0 ? "real_balance" : "game_balance";
        }

        public global::Common.Models.GameCurrency CropCost(string typeId)
        {
            return (Farm.Definition as FarmDefinition).CropsCost[typeId];
        }

        public void Init(FarmMapObjectModel _farm, string _cropTypeId = null)
        {
            Farm = _farm;
            CropTypeId = _cropTypeId;
        }
    }
}
