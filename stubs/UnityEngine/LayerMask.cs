// Stand-in for the Unity engine: LayerMask, layer names. The engine's built-in layers hold their
// numbers; a project layer gets the next free user slot (8..31) the first time it is named.
namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly string[] sNames = new string[32];

        static LayerMask()
        {
            sNames[0] = "Default";
            sNames[1] = "TransparentFX";
            sNames[2] = "Ignore Raycast";
            sNames[4] = "Water";
            sNames[5] = "UI";
        }

        public static int NameToLayer(string layerName)
        {
            lock (sNames)
            {
                int index = System.Array.IndexOf(sNames, layerName);
                if (index >= 0 || string.IsNullOrEmpty(layerName)) return index;
                for (int i = 8; i < 32; i++)
                {
                    if (sNames[i] == null)
                    {
                        sNames[i] = layerName;
                        return i;
                    }
                }
                return -1;
            }
        }
    }
}
