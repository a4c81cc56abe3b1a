// Part of the engine stand-in: UnityEngine.LayerMask. The layer names come from a static table: Unity's
// built-in layers, plus the project's own layers, which the host program registers with SetLayerName.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        private int m_Mask;

        static readonly string[] s_LayerNames = CreateDefaultNames();

        static string[] CreateDefaultNames()
        {
            string[] names = new string[32];
            for (int i = 0; i < 32; i++) names[i] = "";
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            return names;
        }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }

        // Registers (or renames) a layer, as the project's Tags and Layers settings would. Null or "" clears it.
        public static void SetLayerName(int layer, string name)
        {
            if (layer < 0 || layer > 31) throw new ArgumentOutOfRangeException("layer", "Layer numbers must be between 0 and 31");
            lock (s_LayerNames) s_LayerNames[layer] = name ?? "";
        }
    }
}
