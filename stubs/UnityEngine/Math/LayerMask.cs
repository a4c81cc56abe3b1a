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

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        // Registers (or renames) a layer, as the project's Tags and Layers settings would. Null or "" clears it.
        public static void SetLayerName(int layer, string name)
        {
            if (layer < 0 || layer > 31) throw new ArgumentOutOfRangeException("layer", "Layer numbers must be between 0 and 31");
            lock (s_LayerNames) s_LayerNames[layer] = name ?? "";
        }

        public static string LayerToName(int layer)
        {
            if (layer < 0 || layer > 31) return "";
            lock (s_LayerNames) return s_LayerNames[layer];
        }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            lock (s_LayerNames)
            {
                for (int i = 0; i < 32; i++)
                    if (s_LayerNames[i] == layerName) return i;
            }
            return -1;
        }

        public static int GetMask(params string[] layerNames)
        {
            if (layerNames == null) throw new ArgumentNullException("layerNames");
            int mask = 0;
            foreach (string name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer != -1) mask |= 1 << layer;
            }
            return mask;
        }
    }
}
