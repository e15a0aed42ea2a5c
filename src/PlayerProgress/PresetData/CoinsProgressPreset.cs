/*
 * Empty asset type that can be created from the Progress preset menu; it holds no data.
 */
using UnityEngine;

namespace GALDETRO.PlayerProgress.PresetData
{
    [CreateAssetMenu(menuName = "Progress preset/CoinsProgressPreset")]
    public class CoinsProgressPreset : ScriptableObject
    {

    }
}
