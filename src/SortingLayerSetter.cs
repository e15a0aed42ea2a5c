/*
 * Component with no behaviour beyond an empty constructor.
 */
using UnityEngine;

public class SortingLayerSetter : MonoBehaviour
{
    public SortingLayerSetter()
    {

    }

}
