/*
 * A component that holds a private MyHandles reference and no behaviour.
 */
using UnityEngine;


public class HandlesInspector : MonoBehaviour {
    MyHandles myhandles;
}
