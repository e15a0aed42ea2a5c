/*
 * A UnityEvent passing one GaldetroEventParameter; Serializable lets Unity store it on components.
 */
using System;
using UnityEngine.Events;

namespace GALDETRO
{
    [Serializable]
    public class GaldetroEvent : UnityEvent<GaldetroEventParameter>
    {
    }
}
