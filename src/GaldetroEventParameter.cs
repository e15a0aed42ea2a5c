using System;

namespace GALDETRO
{
    /// <summary>
    /// The value an item or event hands on to its listeners (coin value in Float).
    /// </summary>
    [Serializable]
    public class GaldetroEventParameter
    {
        public float Float;
        public int Int;
        public string Name;
    }
}
