// Stand-in for the Unity engine: Animator. No controller asset is shipped, so, as an Animator
// without a controller does, it has no layers and no parameters: setting one does nothing and
// reading one gives 0.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public int layerCount { get { return 0; } }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }

        public void SetInteger(string name, int value)
        {
            Debug.LogWarning("Animator is not playing an AnimatorController");
        }

        public int GetInteger(string name) { return 0; }

        // CRC-32 of the name, as the engine hashes state and parameter names.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return (int)~crc;
        }
    }
}
