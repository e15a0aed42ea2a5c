/*
 * Component with no behaviour.
 */
using UnityEngine;

public class SortingLayerSetter : MonoBehaviour
{
}
