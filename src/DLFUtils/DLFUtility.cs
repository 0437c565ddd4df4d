// DLFUtility: helpers of the dragon screens and battles (parenting, layers, ranks, essence costs).
using System;
using System.Linq;
using Common.Models;
using UnityEngine;

namespace DLFUtils
{
    public static class DLFUtility
    {
        [Flags]
        public enum EResetTransformFlags
        {
            NONE = 0,
            LOCAL_POSITION = 1,
            LOCAL_ROTATION = 2,
            LOCAL_SCALE = 4
        }

        /// <summary>Puts child under parent, then resets the local values the flags name.</summary>
        public static void SetGOParent(Transform parent, Transform child, EResetTransformFlags flags)
        {
            child.SetParent(parent, false);
            if ((flags & EResetTransformFlags.LOCAL_POSITION) != 0)
                child.localPosition = Vector3.zero;
            if ((flags & EResetTransformFlags.LOCAL_ROTATION) != 0)
                child.localRotation = Quaternion.identity;
            if ((flags & EResetTransformFlags.LOCAL_SCALE) != 0)
                child.localScale = Vector3.one;
        }

        /// <summary>Sets the layer of the object and of all its descendants.</summary>
        public static void SetGOLayer(Transform root, int layer)
        {
            root.gameObject.layer = layer;
            for (int i = 0; i < root.childCount; i++)
                SetGOLayer(root.GetChild(i), layer);
        }

        /// <summary>The highest rank whose required_victories the count reaches; 0 when none.</summary>
        public static int CalcRang(int victoryCount)
        {
            int rang = 0;
            int required = -1;
            foreach (var pair in Definitions.DragonRangsTableDefinition.DragonRangs)
            {
                if (pair.Value.required_victories <= victoryCount && pair.Value.required_victories > required)
                {
                    rang = pair.Key;
                    required = pair.Value.required_victories;
                }
            }
            return rang;
        }

        /// <summary>The definition of the rank CalcRang gives; null when no rank is reached.</summary>
        public static DLFDragonRanksDefinition GetRangDef(int victoryCount)
        {
            DLFDragonRanksDefinition def;
            Definitions.DragonRangsTableDefinition.DragonRangs.TryGetValue(CalcRang(victoryCount), out def);
            return def;
        }

        /// <summary>A cost of count of each essence whose element is in the elements mask.</summary>
        public static GameCurrency calculateElementalEssences(IDataCenter dataCenter, int elementTypes, int count)
        {
            var cost = new GameCurrency();
            foreach (var essence in dataCenter.Definitions.Resources.EnumerateEssences().Where(e => (e.Elements & elementTypes) != 0))
                cost.Resources[essence.TypeId] = cost.Get(essence.TypeId) + count;
            return cost;
        }
    }
}
