// PromoRewardElementViewModel: one reward of a finished cross-promotion task (name, amount, icon).
using UnityEngine;

namespace Assets.Scripts.GameData.ViewModels
{
    public class PromoRewardElementViewModel : ViewModelBase
    {
        /// <summary>
        /// A fixed icon size, exposed through Size.
        /// </summary>
        private const int IconSize = 100;

        public PromoRewardElementViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
        {
        }

        public RecievedReward RecievedReward { get; private set; }

        public string TitleText { get { return Helper.GetName(RecievedReward); } }
        public string AmmountText { get { return RecievedReward.Ammount.ToString(); } }
        public string IconId { get { return Helper.GetIconId(RecievedReward); } }
        public int Size { get { return IconSize; } }
        public Vector3 IconPosition { get { return Vector3.zero; } }

        /// <summary>A random egg glows.</summary>
        public bool EnableGlow { get { return RecievedReward.IsRandomEgg; } }

        public void Init(RecievedReward reward)
        {
            // Every text, icon and glow getter reads this reward, so Init must run before they are
            // read.
            RecievedReward = reward;
            // Size and IconPosition are constants and are never announced.
            PropertyChanged(() => TitleText);
            PropertyChanged(() => AmmountText);
            PropertyChanged(() => IconId);
            PropertyChanged(() => EnableGlow);
        }
    }
}
